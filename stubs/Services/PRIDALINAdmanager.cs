// Stand-in for the PRIDALIN ad service (PRIDALIN.Ads.PRIDALINAdmanager): interstitials are counted and their events raised; nothing is drawn.
using System;
using UnityEngine;

namespace PRIDALIN.Ads
{
	public class PRIDALINAdmanager
	{
		const string AdRemovedKey = "PRIDALINAdmanager_AdRemoved";

		static PRIDALINAdmanager instance;
		public static PRIDALINAdmanager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new PRIDALINAdmanager();
				}
				return instance;
			}
		}

		public event Action onInterstitialAdWillShow;
		public event Action onInterstitialAdClosed;

		/// <summary>
		/// How many interstitials were shown (the example prints it).
		/// </summary>
		public int InterstitialsShown;

		bool isLoaded;

		/// <summary>
		/// Loads an interstitial (at once here).
		/// </summary>
		public void Init()
		{
			isLoaded = true;
		}

		/// <summary>
		/// true shows only an ad that has loaded; false forces a load and shows it.
		/// </summary>
		public void ShowAds(bool onlyIfLoaded)
		{
			if (onlyIfLoaded && !isLoaded)
			{
				return;
			}
			Show();
		}

		/// <summary>
		/// Shows the loaded interstitial; no effect before one has loaded.
		/// </summary>
		public void StartInterstitial()
		{
			if (isLoaded)
			{
				Show();
			}
		}

		/// <summary>
		/// The service is told when a level screen (pause, game over) opens and closes; here that
		/// changes nothing, since nothing is drawn.
		/// </summary>
		public void LevelScreenWillLoad()
		{
		}

		public void LevelScreenWillClose()
		{
		}

		public bool IsAdRemoved
		{
			get
			{
				return PlayerPrefs.GetInt(AdRemovedKey) == 1;
			}
		}

		public void SetAdIsRemoved()
		{
			PlayerPrefs.SetInt(AdRemovedKey, 1);
		}

		/// <summary>
		/// Never once ads are removed. The ad closes at once; the next one loads at once, so the
		/// service stays loaded.
		/// </summary>
		void Show()
		{
			if (IsAdRemoved)
			{
				return;
			}
			if (onInterstitialAdWillShow != null)
			{
				onInterstitialAdWillShow();
			}
			InterstitialsShown++;
			if (onInterstitialAdClosed != null)
			{
				onInterstitialAdClosed();
			}
		}
	}
}
