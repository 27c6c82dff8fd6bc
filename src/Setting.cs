/*
 * Keeps the background music mute state in PlayerPrefs as the string "true" or "false". Start
 * writes "false" when the key is missing and then applies the stored state. Mute flips the state,
 * saves it and updates the button. Sprite 0 marks sound on and sprite 1 marks muted.
 */
using UnityEngine;
using UnityEngine.UI;

public class Setting : MonoBehaviour {


	public AudioSource[] m_Sfx;
	public AudioSource m_bgm;
	bool m_mute;
	public Sprite[] m_Sprite;
	public Button m_btn;

	// Use this for initialization
	void Start () {

		if(!PlayerPrefs.HasKey("mute")){
			PlayerPrefs.SetString("mute","false");
			m_mute = false;
			m_btn.targetGraphic.GetComponent<Image>().sprite = m_Sprite[0];
		}else{
			if(PlayerPrefs.GetString("mute") == "true")
			{
				m_mute = true;
				m_btn.targetGraphic.GetComponent<Image>().sprite = m_Sprite[1];
			}else{
				m_mute = false;
				m_btn.targetGraphic.GetComponent<Image>().sprite = m_Sprite[0];
			}
		}

		m_bgm.mute = m_mute;
	}
	
	public void Mute(){

		if(m_mute){
			m_mute = false;
			m_btn.targetGraphic.GetComponent<Image>().sprite = m_Sprite[0];
			PlayerPrefs.SetString("mute","false");
		}else{
			m_mute = true;
			m_btn.targetGraphic.GetComponent<Image>().sprite = m_Sprite[1];
			PlayerPrefs.SetString("mute","true");
		}
		Debug.Log(m_mute);
		m_bgm.mute = m_mute;
	}

	void Update () {
	
	}
}
