/*
 * Loops an Image through its sprites, sorted by name at Start, at framesPerSecond frames per
 * second of level time.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class SpriteAnimation : MonoBehaviour{
	public Sprite[] sprites;
	public float framesPerSecond;
	Image spriteRender;
	void Start(){
		spriteRender = GetComponent<Image>();
		sprites = sprites.OrderBy(n => n.name).ToArray();
	}
	void Update()
	{
		int index = (int) (Time.timeSinceLevelLoad*framesPerSecond);
		// Example: 12 fps at 2.5 s gives frame 30, which wraps to 6 with 8 sprites.
		index = index % sprites.Length;
		spriteRender.sprite = sprites[index];
	}
}
