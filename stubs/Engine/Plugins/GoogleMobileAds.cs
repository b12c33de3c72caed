// Stand-in for the Google Mobile Ads Unity plug-in: no ad ever fills; a load answers OnAdFailedToLoad on the next frame.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		readonly Dictionary<string, string> extras;

		AdRequest(Dictionary<string, string> extras)
		{
			this.extras = extras;
		}

		public class Builder
		{
			readonly Dictionary<string, string> extras = new Dictionary<string, string>();

			public Builder AddExtra(string key, string value)
			{
				extras[key] = value;
				return this;
			}

			public AdRequest Build()
			{
				return new AdRequest(new Dictionary<string, string>(extras));
			}
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class Reward : EventArgs
	{
	}

	public class RewardBasedVideoAd
	{
		// Only OnAdFailedToLoad is ever raised: nothing loads, so nothing opens, rewards or closes.
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;
		public event EventHandler<EventArgs> OnAdCompleted;
		public event EventHandler<Reward> OnAdRewarded;

		public bool IsLoaded()
		{
			return false;
		}

		public void LoadAd(AdRequest request, string adUnitId)
		{
			UnityEngine.PlayerLoop.Post(() =>
			{
				EventHandler<AdFailedToLoadEventArgs> handler = OnAdFailedToLoad;
				if (handler != null)
					handler(this, new AdFailedToLoadEventArgs { Message = "No fill" });
			});
		}

		public void Show()
		{
		}

		public string MediationAdapterClassName()
		{
			return null;
		}
	}

	public enum AdPosition
	{
		Top,
		Bottom
	}

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	// Like the rewarded video: no interstitial ever fills, so only OnAdFailedToLoad is raised.
	public class InterstitialAd
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;

		public InterstitialAd(string adUnitId)
		{
		}

		public void LoadAd(AdRequest request)
		{
			UnityEngine.PlayerLoop.Post(() =>
			{
				EventHandler<AdFailedToLoadEventArgs> handler = OnAdFailedToLoad;
				if (handler != null)
					handler(this, new AdFailedToLoadEventArgs { Message = "No fill" });
			});
		}

		public void Show()
		{
		}

		public void Destroy()
		{
		}
	}

	// No banner ever fills either; an empty banner takes no height.
	public class BannerView
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public BannerView(string adUnitId, AdSize size, AdPosition position)
		{
		}

		public void LoadAd(AdRequest request)
		{
			UnityEngine.PlayerLoop.Post(() =>
			{
				EventHandler<AdFailedToLoadEventArgs> handler = OnAdFailedToLoad;
				if (handler != null)
					handler(this, new AdFailedToLoadEventArgs { Message = "No fill" });
			});
		}

		public float GetHeightInPixels()
		{
			return 0f;
		}

		public void Show()
		{
		}

		public void Hide()
		{
		}

		public void Destroy()
		{
		}
	}
}
