/*
 * Android store data for the ad components. The stored identifier is kept in line with the app's
 * own package id, and rate and site URLs are built from it.
 */
using UnityEngine;

using CyraTo.Common;
using CyraTo.Core;

namespace CyraTo.Platforms.Android
{
	public class AndroidExtra : AdUnitData
	{
		public static bool				m_isAdmobBanner				= false;
		public static bool				m_isAdmobInterstitial		= false;
		public static bool				m_isfacebookBanner			= false;
		public static bool				m_isfacebookInterstitial	= false;

		private void Start()
		{
			// Runs once when the component starts so the stored identifier is synced before any
			// URL is built.
			if(Application.platform == RuntimePlatform.Android)
				GetStoreIdentifier();
		}

		public override string GetStoreIdentifier()
		{
			// Resets the stored value whenever it is empty or differs from Application.identifier,
			// so the result always equals the app id.
			if(base.GetStoreIdentifier() == string.Empty || base.GetStoreIdentifier() != Application.identifier)
				SetStoreIdentifier(Application.identifier);

			return base.GetStoreIdentifier();
		}

		public override string GetUrlSite()
		{
			return "http://yovogames.com/game/" + GetStoreIdentifier();
		}

		public override string GetUrlRate()
		{
			// The market scheme opens the store page for that package id.
			return "market://details?id=" + GetStoreIdentifier();
		}

		public override string GetUrlMoreGames()
		{
			return "market://search?q=pub:Games from DradetecGames !";
		}
	}
}
