/*
 * Counts the score from the time since the round began and saves a high score. Start loads
 * highScore from PlayerPrefs, 0 if absent, and SetZeroToScoreOnStart marks the start time. Update
 * recomputes the score while isDied is false, and ShowFinalScore fills the end texts and stores a
 * new record.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour {

	
	public Text scoreText;
	public Text scoreFinishText;
	public Text highFinishText;
	public GameObject newRecordGO;
	int highScore;
	float timer;
	int score;
	[HideInInspector]
	public bool isDied;
	[HideInInspector]
	float scoreFactor = 1;
	float timerMinus;

	void Start () {
		highScore = PlayerPrefs.GetInt("highScore");
	}

	void Update () {
		UpdateScore();
	}
	
	public void SetZeroToScoreOnStart(){
		timerMinus = Time.timeSinceLevelLoad;
	}
	
	void UpdateScore(){
		if(!isDied)
		{
			timer = Time.timeSinceLevelLoad-timerMinus;
			// Ten points per second: 12.34 s gives 123.
			score = (int)(timer*10*scoreFactor);
			scoreText.text = "SCORE: " + score.ToString();
		}
	}
	
	public void ShowFinalScore(){
		
		scoreFinishText.text = "SCORE: " + score;
		highFinishText.text = "HIGH: " + highScore;
		
		if(score > highScore){
			highFinishText.text = "HIGH: " + score;
			newRecordGO.SetActive(true);
			PlayerPrefs.SetInt("highScore", score);
		}
	}
}
