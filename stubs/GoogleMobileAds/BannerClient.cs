/// Stand-in for the ad plugin's platform banner client: it reaches no network. A load is answered
/// on a later frame, from the client's own object in the scene, and each step is written out.
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Common {

	public class BannerClient : MonoBehaviour, IGoogleMobileAdsBannerClient {

		/// <summary>
		/// How many of the next loads fail; only a test sets it.
		/// </summary>
		public static int failingLoads;
		/// <summary>
		/// How many banner views the platform holds: made and not yet destroyed. They outlive a scene.
		/// </summary>
		public static int views;
		public bool shown;
		IAdListener listener;
		bool loading;

		internal static BannerClient Create(IAdListener listener) {
			BannerClient client = new GameObject("Banner").AddComponent<BannerClient>();
			client.listener = listener;
			views++;
			return client;
		}

		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position) {
		}

		public void LoadAd(AdRequest request) {
			loading = true;
		}

		/// <summary>
		/// A loaded banner shows until it is hidden.
		/// </summary>
		void Update() {
			if (loading) {
				loading = false;
				if (failingLoads > 0) {
					failingLoads--;
					Debug.Log("banner failed to load");
					listener.FireAdFailedToLoad("no fill");
				} else {
					shown = true;
					Debug.Log("banner loaded");
					listener.FireAdLoaded();
				}
			}
		}

		public void ShowBannerView() {
			shown = true;
			Debug.Log("banner shown");
		}

		public void HideBannerView() {
			shown = false;
			Debug.Log("banner hidden");
		}

		public void DestroyBannerView() {
			shown = false;
			views--;
			Debug.Log("banner destroyed");
		}
	}
}
