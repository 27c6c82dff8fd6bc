/// Stand-in for the Chartboost SDK's example script: no ad is shown, only said.
using UnityEngine;

public class ChartboostExample : MonoBehaviour {

	public void showInterstitial() {
		Debug.Log("interstitial shown");
	}
}
