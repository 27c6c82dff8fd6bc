/*
 * Drives one round of the scene. Awake shows the title and hides the play objects. StartGame,
 * called by InputAggregator after the intro delay, reveals them and starts level timing.
 * FinishGame, called by Player on a crash, shows the game-over screen after a delay. Pausing and
 * game over both stop the Parallax scroll through its _isMoving flag, and pausing also sets
 * Time.timeScale to 0. A bottom banner ad is requested at start, hidden if it loads before game
 * over and shown at game over; Replay destroys it and reloads the Main scene.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

	public GameObject pauseGO;
	public Sprite pauseSprite;
	public Sprite playSprite;
	public Image pauseImage;
	public GameObject introductionGO;

	public GameObject[] objectsForHiddenOnStart;

	[HideInInspector]
	public bool paused;

	public Animator backDieAnim;
	public GameObject[] objectsForHidden;
	public float timeWaitingDieShow;
	public Animator scoreFinishTextAnim;
	public Animator highFinishTextAnim;
	public Animator replayFinishButton;
	public Animator gameOverTextAnim;
	public Animator titleAnim;
	public Animator gamoverTitle;
	bool isFinish;
	public Parallax parallax;
	public EnemyWaypoints enemy1;
	public EnemyWaypoints enemy2;
	public GameObject GamoverBG;
	public ChartboostExample cb;
	
	public GameObject[] m_objects;
	
	public LevelManager levelManager;

	private BannerView _bannerView;

	void Start () {
		Application.targetFrameRate = 60;

		// Random.Range with ints excludes the maximum, so enemy1 gets 4 to 6 and enemy2 gets 8 to
		// 15.
		int rand1 =  Random.Range(4,7);
		int rand2 = Random.Range(8,16);
		
		enemy1.SetRandomPos(rand1);
		enemy2.SetRandomPos(rand2);

		RequestBannerAd();
	}
	
	void RequestBannerAd() {

		string adUnitID = "YOUR_AD_UNIT_ID";

		_bannerView= new BannerView(adUnitID,AdSize.SmartBanner, AdPosition.Bottom);
		AdRequest adRequest = new AdRequest
			.Builder().Build();
		_bannerView.LoadAd(adRequest);
		
		// These handlers are attached after LoadAd has been called. Replay hides and destroys this
		// banner before the scene reloads.
		_bannerView.AdLoaded += HandleAdLoaded;
		_bannerView.AdFailedToLoad += HandleAdFailedToLoad;
	}
	
	private void HandleAdLoaded(object sender, System.EventArgs e)
	{
		// A banner that finishes loading during play is hidden at once; after game over GamoverBG
		// is active and the banner stays visible.
		if (!GamoverBG.activeSelf)
			_bannerView.Hide();
	}
	
	private void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
	{
		// Handle the ad failed to load event.		
		AdRequest request = new AdRequest.Builder()
			.Build();
		
		// Each failure requests again straight away, with no delay and no limit on attempts.
		_bannerView.LoadAd(request);
	}
	
	void Awake() {
		titleAnim.GetComponent <SpriteAnimation> ().enabled = true;
		gamoverTitle.GetComponent <SpriteAnimation> ().enabled = false;

		showObjects(false);
		titleAnim.SetTrigger("start");
	}

	void Update () {
	}

	public void SetPause(){
		SoundsManager.Instance.PlaySound (Sounds.button);
		if(!paused)
		{
			parallax._isMoving = false;
			paused = true;
			pauseGO.SetActive(true);
			pauseImage.sprite = playSprite;
			showObjects(false);
			// With timeScale at 0, FixedUpdate, deltaTime-based movement and scaled WaitForSeconds
			// waits all stall, so the level timer and the game-over delay stop while paused.
			Time.timeScale = 0f;	
		}
		else if (paused)
		{
			showObjects(true);
			parallax._isMoving = true;
			paused = false;
			pauseGO.SetActive(false);
			pauseImage.sprite = pauseSprite;
			Time.timeScale = 1f;
		}
	}

	/// <summary>
	/// Sets every m_objects entry to b, skipping entries whose activeInHierarchy already matches.
	/// </summary>
	public void showObjects(bool b){

		if(b){
			foreach (GameObject obj in m_objects) {
				if(!obj.activeInHierarchy)
					obj.SetActive(b);
			}
		}else{
			foreach (GameObject obj in m_objects) {
				if(obj.activeInHierarchy)
					obj.SetActive(b);
			}
		}
	}

	public void Replay(){

		SoundsManager.Instance.PlaySound (Sounds.button);

		paused = false;
		pauseGO.SetActive (false);
		pauseImage.sprite = pauseSprite;
		// timeScale is global and survives the scene load, so it is reset here in case Replay is
		// pressed while paused.
		Time.timeScale = 1f;

		_bannerView.Hide();
		// Start in the reloaded scene requests a fresh banner.
		_bannerView.Destroy();

		Application.LoadLevel ("Main");
	}

	public void TitleDissapearToPlay(){
		titleAnim.GetComponent <SpriteAnimation> ().enabled = false;
		titleAnim.SetTrigger("start game");
	}

	public void StartGame()
	{
		introductionGO.SetActive(false);

		foreach (GameObject g in objectsForHiddenOnStart) {
			g.SetActive(true);
		}

		paused = false;
		pauseGO.SetActive (false);
		pauseImage.sprite = pauseSprite;
		Time.timeScale = 1f;
		parallax._isMoving = true;
		levelManager.StartUpdate();
	}

	public void FinishGame(){

		// Player calls this on every physics step it overlaps an enemy, so isFinish lets only the
		// first call start the game-over sequence.
		if(!isFinish){
			isFinish = true;

			StartCoroutine(DelayShowDie());
		}
	}

	IEnumerator DelayShowDie() {
		// This wait uses game time: timeWaitingDieShow seconds pass before the game-over screen
		// appears.
		yield return new WaitForSeconds(timeWaitingDieShow);
		
		backDieAnim.SetTrigger("isDie");

		foreach (GameObject g in objectsForHidden) {
			g.SetActive(false);
		}
		
		showObjects(false);
		// Once GamoverBG is active, HandleAdLoaded leaves a banner that loads later visible.
		GamoverBG.SetActive(true);
		parallax._isMoving = false;

		gamoverTitle.GetComponent <SpriteAnimation> ().enabled = true;

		gameOverTextAnim.SetTrigger("isGameOver");
		scoreFinishTextAnim.SetTrigger("isDied");
		highFinishTextAnim.SetTrigger("isDied");
		replayFinishButton.SetTrigger("isDead");
		cb.showInterstitial ();
		
		
		_bannerView.Show();
	}
}
