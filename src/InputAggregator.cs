/*
 * Turns player input into PlayerMovement calls and starts the round. Before play, it waits for the
 * StartGame flag, clears it and runs a coroutine. That coroutine reveals the game objects, plays
 * the title's exit animations, waits timeBeforeGameStart, then sets isPlaying and calls
 * Player.StartMoveObjects and GameManager.StartGame. During play, and only while not paused,
 * isMouse selects mouse input: a left click changes track and holding the right button slows.
 * Otherwise touch input is used: one finger changes track and two fingers slow.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class InputAggregator : MonoBehaviour {

	public PlayerMovement playerMovement;
	public GameManager gameManager;
	public Player player;
	[HideInInspector]
	public bool isPlaying;
	public bool isMouse;
	public float timeBeforeGameStart;
	public TitleAnimation titleAnimations;

	private Touch myTouch;
	private bool wasItTwoFingers;
	public Image m_pause;
	
	private void Tapped() {
	}

	private bool m_startGame;

	public bool StartGame{
		get{ return m_startGame;}
		set{ m_startGame = value;}
	}

	void Update () {
		if (isPlaying) {
			if (!gameManager.paused) {

				if(isMouse){

					if(Input.GetMouseButtonDown(0)){
						Vector3 pos = m_pause.rectTransform.position;
						Vector3 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
						Debug.Log("pause "+pos);
						Debug.Log("mouse" + mouse);
						
						playerMovement.ChangeTrack ();
					}
					if(Input.GetMouseButtonDown(1)){
						playerMovement.SlowBegin();
					}else if(Input.GetMouseButtonUp(1)){
						playerMovement.SlowEnd();
					}

				}else if (Input.touchCount > 0) {
					if (Input.touchCount == 1) {
						if (Input.GetTouch (0).phase == TouchPhase.Began) {
							playerMovement.ChangeTrack ();
						}

						if (Input.GetTouch (0).phase == TouchPhase.Ended) {
							if (wasItTwoFingers) {
								wasItTwoFingers = false;
								
								playerMovement.SlowEnd ();
							}
						}
					}

					// Slow motion begins when the first touch starts while two are down;
					// wasItTwoFingers lets a later one-finger release end it when the two-finger
					// ending was not seen.
					if (Input.touchCount == 2) {
						if (Input.GetTouch (0).phase == TouchPhase.Began) {
							
							wasItTwoFingers = true;
							playerMovement.SlowBegin ();
						}
						if (Input.GetTouch (0).phase == TouchPhase.Ended) {
							playerMovement.SlowEnd ();
						}
					}
				}

			}
		} else {
			if(StartGame){
				// Cleared before starting so the coroutine runs once even though Update polls
				// every frame.
				StartGame = false;
				StartCoroutine(DelayBeforeGameStart());
			}
		}
	}

	IEnumerator DelayBeforeGameStart() {
		gameManager.showObjects(true);
		SoundsManager.Instance.PlaySound(Sounds.button);
		titleAnimations.PlayBackAnimations();
		gameManager.TitleDissapearToPlay();
		yield return new WaitForSeconds(timeBeforeGameStart);
		isPlaying = true;
		player.StartMoveObjects();
		gameManager.StartGame();
		
	}
}
