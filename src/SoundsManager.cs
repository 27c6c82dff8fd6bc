/*
 * Singleton, set in Awake, that maps each Sounds value to a clip and plays it once on this
 * object's AudioSource.
 */
using UnityEngine;

public class SoundsManager : MonoBehaviour {

	public static SoundsManager Instance;

	public AudioClip button;
	public AudioClip startGame;
	public AudioClip tap;
	public AudioClip slowMotion;
	public AudioClip levelUp;
	public AudioClip death;
	public AudioClip[] taps;
	int counter;
	
	Sounds soundsEnum;
	
	void Awake()
	{
		Instance = this;
	}
	
	public void PlaySound(Sounds s){
	
		switch (s) {
			case Sounds.button:
				audio.clip = button;
				break;
			case Sounds.startGame:
				audio.clip = startGame;
				break;
			case Sounds.tap:
				audio.clip = taps[counter];
				counter++;
				// Round robin: with three clips, taps play 0, 1, 2, 0.
				if(counter >= taps.Length )
					counter =0;
				break;
			case Sounds.slowMotion:
				audio.clip = slowMotion;
				break;
			case Sounds.levelUp:
				audio.clip = levelUp;
				break;
			case Sounds.death:
				audio.clip = death;
				break;
		}
		audio.PlayOneShot(audio.clip);
	}
}

/// <summary>
/// Keys the switch in both sound managers.
/// </summary>
public enum Sounds{
	button,
	startGame,
	tap,
	slowMotion,
	levelUp,
	death
}
