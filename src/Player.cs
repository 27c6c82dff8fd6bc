/*
 * Owns the crash check and the freeze/unfreeze switch for the round. Start freezes the score,
 * level timer, player and both enemies; StartMoveObjects, called when play begins, releases them,
 * hides the title and restarts the score clock. Each physics step compares the player's renderer
 * bounds with each enemy's. Any overlap calls Die, which hides the player and trail, plays the
 * death sound and particles once, freezes everything again and asks ScoreManager and GameManager
 * to finish.
 */
using UnityEngine;

public class Player : MonoBehaviour {

	public ParticleSystem dieParticles;
	public EnemyWaypoints enemyWaypoints1;
	public EnemyWaypoints enemyWaypoints2;
	public ScoreManager scoreManager;
	public LevelManager levelManager;
	public GameManager gameManager;
	public GameObject enemy1;
	public GameObject enemy2;
	public GameObject titleGO;

	PlayerMovement playerMovement;
	SpriteRenderer mySpriteRenderer;
	TrailRenderer trailRenderer;
	bool isDied;
	
	void Start()
	{
		playerMovement = GetComponent <PlayerMovement> ();
		mySpriteRenderer = GetComponent <SpriteRenderer> ();
		trailRenderer = GetComponent <TrailRenderer> ();

		StopMoveObjectsOnStart();
	}
	
	void StopMoveObjectsOnStart() {
		scoreManager.isDied = true;
		levelManager.isDied = true;
		playerMovement.isMoving = false;
		enemyWaypoints1.isMoving = false;
		enemyWaypoints2.isMoving = false;
	}
	
	public void StartMoveObjects() {
		scoreManager.isDied = false;
		levelManager.isDied = false;
		playerMovement.isMoving = true;
		enemyWaypoints1.isMoving = true;
		enemyWaypoints2.isMoving = true;
		titleGO.SetActive(false);
		levelManager.ShowLetsStartText();
		scoreManager.SetZeroToScoreOnStart();
	}

	void FixedUpdate()
	{
		// Bounds are axis-aligned boxes, so contact near sprite corners can count as a hit.
		if(this.gameObject.renderer.bounds.Intersects(enemy1.renderer.bounds)){
			Die();
		}
	
		if(this.gameObject.renderer.bounds.Intersects(enemy2.renderer.bounds)){
			Die();
		}

	}
	
	void Die()
	{
		mySpriteRenderer.enabled = false;
		transform.GetChild(0).renderer.enabled = false;
		trailRenderer.enabled = false;


		// Die repeats on every overlapping step; this flag limits sound and particles to the first
		// call.
		if(!isDied)
		{
			isDied = true;
			SoundManager2.Instance.PlaySound(Sounds.death);
			dieParticles.Play();
		}

		scoreManager.isDied = true;
		levelManager.isDied = true;
		playerMovement.isMoving = false;
		enemyWaypoints1.isMoving = false;
		enemyWaypoints2.isMoving = false;
		scoreManager.ShowFinalScore();
		gameManager.FinishGame();
	}
}
