/*
 * Handles screen-size setup and the level-change effect. Start enlarges the backgrounds on wide
 * screens and picks the camera's orthographic size. ChangeScene, called by LevelManager each
 * level, advances a 0 to 3 theme index and fades a full-screen image to that theme's colour. It
 * also replaces each active Parallax child with a planet of the new theme at the same spot. Half a
 * second later the background is swapped and the image hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneTransition : MonoBehaviour {

	public GameObject bgHolder;
	public Parallax parallax;
	public Image transitionImage;
	public SpriteRenderer[] backgrounds;
	public SpriteRenderer[] bg1_plannet;
	public SpriteRenderer[] bg2_plannet;
	public SpriteRenderer[] bg3_plannet;
	public SpriteRenderer[] bg4_plannet;
	public Color[] colors;
	int _level;
	public Animator[] _menuAnimator;
	// Use this for initialization
	void Start () {
		if(Screen.width >= 800)
		{
			for (int i=0; i<backgrounds.Length; i++) {
				
				Vector3 scale =  backgrounds[i].transform.localScale;
				// Adds 0.2 to the x and y scale; z also grows by 1.
				scale +=  new Vector3(0.2f,0.2f,1);
				backgrounds[i].transform.localScale = scale;

			}
		}

		// Example: 768×1024 gets 6.3, while 640×1136 gets 5.7.
		if(Screen.width >= 768 && Screen.height != 1136)
		{
			Camera.main.orthographicSize = 6.3f;
		}else{
			Camera.main.orthographicSize = 5.7f;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ChangeScene()
	{
		// _level starts at 0, so the first level-up selects theme 1, and after 3 it wraps to 0.
		if(_level == 3){
			_level = 0;
		}else{
			_level ++;
		}

		transitionImage.gameObject.SetActive(true);
		// Fades over 0.5 s ignoring timeScale, alpha included.
		transitionImage.CrossFadeColor (colors [_level], 0.5f, true, true);

		int count = 0;
		for (int i = 0; i < parallax._children.Count; i++) {
			if(parallax._children[i].gameObject.activeInHierarchy){
				if (_level == 0) {
					bg1_plannet [count].transform.position = parallax._children [i].position;
					parallax._children [i].gameObject.SetActive (false);
					bg1_plannet [count].gameObject.SetActive (true);
				}
				else if (_level == 1) {
					bg2_plannet [count].transform.position = parallax._children [i].position;
					parallax._children [i].gameObject.SetActive (false);
					bg2_plannet [count].gameObject.SetActive (true);					
				}
				
				else if (_level == 2) {
					bg3_plannet [count].transform.position = parallax._children [i].position;
					parallax._children [i].gameObject.SetActive (false);
					bg3_plannet [count].gameObject.SetActive (true);
				}
				
				else if (_level == 3) {
					bg4_plannet [count].transform.position = parallax._children [i].position;
					parallax._children [i].gameObject.SetActive (false);
					bg4_plannet [count].gameObject.SetActive (true);
				}
				count++;
				// count cycles 0, 1, 2, so each planet array needs three entries, and every fourth
				// active child reuses the first.
				if (count >= 3) {
					count = 0;
				}
			}				
			
		}
	
		// Invoke runs on scaled time, so the swap waits while the game is paused.
		Invoke ("changeBackground",0.5f);
	}

 
	void changeBackground(){

		for (int i=0; i<backgrounds.Length; i++) {
		
			if(backgrounds[i].gameObject.activeInHierarchy)
			{
				backgrounds[i].gameObject.SetActive(false);
			}
			// Leaves only backgrounds[_level] active, so backgrounds needs an entry for each theme
			// index.
			if(i==_level)
			{
				backgrounds[i].gameObject.SetActive(true);
			}

		}

		transitionImage.CrossFadeColor (Color.clear, 0.1f, true, true);
		transitionImage.gameObject.SetActive(false);
	}
}
