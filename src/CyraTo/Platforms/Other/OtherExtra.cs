/*
 * Placeholder store data for platforms other than Android and iOS. The URL getters only log and
 * return empty strings, and the network id getters return arrays of empty strings.
 */
using UnityEngine;

using CyraTo.Common;
using CyraTo.Core;

namespace CyraTo.Platforms.Other
{
	public class OtherExtra : AdUnitData
	{
		void Start()
		{
			// This checks for Android, so on other platforms the identifier is only set when
			// GetStoreIdentifier is called from elsewhere.
			if (Application.platform == RuntimePlatform.Android)
				GetStoreIdentifier();
		}

		public static bool m_isAdmobBanner = false;
		public static bool m_isAdmobInterstitial = false;
		public static bool m_isfacebookBanner = false;
		public static bool m_isfacebookInterstitial = false;

		public override string GetStoreIdentifier()
		{
			// This overwrites the stored id with "com.dummy.test" whenever it is empty or differs
			// from Application.identifier. Unless the app id equals that string, every call resets
			// it.
			if (base.GetStoreIdentifier() == string.Empty || base.GetStoreIdentifier() != Application.identifier)
				SetStoreIdentifier("com.dummy.test");

			return base.GetStoreIdentifier();
		}

		public override string GetUrlSite()
		{
			// Each URL getter logs a note and returns an empty string.
			Debug.Log("Go to your site");
			return string.Empty;
		}

		public override string GetUrlRate()
		{
			Debug.Log("Go to your rate");
			return string.Empty;
		}

		public override string GetUrlMoreGames()
		{
			Debug.Log("Go to more games");
			return string.Empty;
		}

		public string[] GetAdmobBanner()
		{
			// Banner and interstitial getters return three empty entries.
			return new string[] { string.Empty, string.Empty, string.Empty };
		}

		public string[] GetAdmobInterstitial()
		{
			return new string[] { string.Empty, string.Empty, string.Empty };
		}

		public string[] GetAdmobReward()
		{
			// Reward and native getters return a single empty entry.
			return new string[] { string.Empty };
		}

		public string[] GetAdmobNative()
		{
			return new string[] { string.Empty };
		}

		public string[] GetFacebookBanner()
		{
			return new string[] { string.Empty, string.Empty, string.Empty };
		}

		public string[] GetFacebookInterstitial()
		{
			return new string[] { string.Empty, string.Empty, string.Empty };
		}

		public string[] GetVungleInterstitial()
		{
			return new string[] { string.Empty, string.Empty, string.Empty };
		}

		/// <summary>
		/// Unlike the AdMob reward getter, this returns three entries.
		/// </summary>
		public string[] GetVungleReward()
		{
			return new string[] { string.Empty, string.Empty, string.Empty };
		}

		public string GetUnityAdsStore()
		{
			// Like the Chartboost getters, this returns an empty string.
			return string.Empty;
		}

		public string GetChartboostIdApp()
		{
			return string.Empty;
		}

		public string GetChartboostSignature()
		{
			return string.Empty;
		}
	}
}
