/// Stand-in for the rest of the Google Mobile Ads Unity plugin's API that GameManager uses. The
/// banner is drawn by no one: BannerView hands every step to its platform client, BannerClient.
using System;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api {

	public class AdSize {
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdRequest {

		public class Builder {
			public AdRequest Build() {
				return new AdRequest();
			}
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs {
	}

	/// <summary>
	/// Delegates to an IGoogleMobileAdsBannerClient and hears back from it as its IAdListener.
	/// </summary>
	public class BannerView : IAdListener {
		readonly IGoogleMobileAdsBannerClient client;
		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) {
			client = BannerClient.Create(this);
			client.CreateBannerView(adUnitId, adSize, position);
		}

		public void LoadAd(AdRequest request) {
			client.LoadAd(request);
		}

		public void Show() {
			client.ShowBannerView();
		}

		public void Hide() {
			client.HideBannerView();
		}

		public void Destroy() {
			client.DestroyBannerView();
		}

		void IAdListener.FireAdLoaded() {
			if (AdLoaded != null) {
				AdLoaded(this, EventArgs.Empty);
			}
		}

		void IAdListener.FireAdFailedToLoad(string message) {
			if (AdFailedToLoad != null) {
				AdFailedToLoad(this, new AdFailedToLoadEventArgs());
			}
		}

		void IAdListener.FireAdOpened() {
		}

		void IAdListener.FireAdClosing() {
		}

		void IAdListener.FireAdClosed() {
		}

		void IAdListener.FireAdLeftApplication() {
		}
	}
}
