using UnityEngine;

public class ChangeColorManager : MonoBehaviour {

	public Color[] colors;
	public SpriteRenderer[] spriteRenderers;
	int currentColor;

	/// <summary>
	/// Moves to the next colour, back to the first after the last, and paints every sprite renderer
	/// with it.
	/// </summary>
	public void ChangeColor(){
		if (currentColor == colors.Length - 1){
			currentColor = 0;
		}else{
			currentColor++;
		}

		foreach (SpriteRenderer spriteRenderer in spriteRenderers) {
			spriteRenderer.color = colors[currentColor];
		}
	}
}
