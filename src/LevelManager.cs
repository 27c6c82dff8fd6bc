/*
 * Raises the level every timeBetweenLevels seconds after StartUpdate. Each level bumps the camera
 * animator's levelNumber, changes the backdrop, speeds up the player and both enemies, shows a
 * "Level N" banner and changes colours. isDied, set by Player, ends the chain.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour {

	public Animator mainCameraAnimator;
	public Animator outerTrackAnimator;
	public Animator innerTrackAnimator;
	public PlayerMovement playerMovement;
	public EnemyWaypoints enemyMovementRed;
	public EnemyWaypoints enemyMovementGreen;
	public Text levelUpText;
	public Animator levelUpTextAnimator;
	public ChangeColorManager changeColorManager;
	public SceneTransition sceneTransition;

	public float timeBetweenLevels = 13f;
	int levelNumber = 1;
	[HideInInspector]
	public bool isDied;

	public void StartUpdate(){
		StartCoroutine(DelayBeforeNextLevel());
	}
	
	public void ShowLetsStartText(){
		levelUpTextAnimator.SetTrigger("isLevelUp");
	}
	
	IEnumerator DelayBeforeNextLevel() {
		yield return new WaitForSeconds(timeBetweenLevels);
		NextLevel();
		StopCoroutine(DelayBeforeNextLevel());
	}
	
	void NextLevel() {
		if(!isDied){
			levelNumber++;
			mainCameraAnimator.SetInteger("levelNumber", levelNumber);
			sceneTransition.ChangeScene();

			playerMovement.LevelUp();
			enemyMovementRed.LevelUp();
			enemyMovementGreen.LevelUp();
			levelUpText.text = "Level " + levelNumber.ToString();
			levelUpTextAnimator.SetTrigger("isLevelUp");
			changeColorManager.ChangeColor();
			// Each level starts the next timer; with 13 s the banner reads Level 2 at 13 s and
			// Level 3 at 26 s of unpaused play.
			StartCoroutine(DelayBeforeNextLevel());
		}
	}
}
