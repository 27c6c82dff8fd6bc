/*
 * Animates the title. Start fires the "play" trigger on animators 4, 5 and 0 together, then on 1,
 * 2 and 3, each after another timeBetweenCharacters wait. PlayBackAnimations, called when play
 * begins, fires "back" on all six at once. The array needs at least six animators.
 */
using UnityEngine;
using System.Collections;

public class TitleAnimation : MonoBehaviour {

	public float timeBetweenCharacters;
	public Animator[] animators;

	void Start () {
		StartCoroutine(DelayBetweenCharacters());
	}
	
	IEnumerator DelayBetweenCharacters() {
		animators[4].SetTrigger("play");
		animators[5].SetTrigger("play");
		animators[0].SetTrigger("play");
		
		yield return new WaitForSeconds(timeBetweenCharacters);
		animators[1].SetTrigger("play");

		yield return new WaitForSeconds(timeBetweenCharacters);
		animators[2].SetTrigger("play");

		yield return new WaitForSeconds(timeBetweenCharacters);
		animators[3].SetTrigger("play");
	}

	public void PlayBackAnimations(){
		animators[5].SetTrigger("back");
		animators[4].SetTrigger("back");
		animators[0].SetTrigger("back");
		animators[1].SetTrigger("back");
		animators[2].SetTrigger("back");
		animators[3].SetTrigger("back");

	}
}
