/*
 * Singleton, set in Awake, that plays the level-up or death clip once on this object's
 * AudioSource; any other Sounds value replays the last clip.
 */
using UnityEngine;

public class SoundManager2 : MonoBehaviour {

	public static SoundManager2 Instance;

	public AudioClip levelUp;
	public AudioClip death;

	Sounds soundsEnum;
	
	void Awake()
	{
		Instance = this;
	}
	
	public void PlaySound(Sounds s){
	
		switch (s) {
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
