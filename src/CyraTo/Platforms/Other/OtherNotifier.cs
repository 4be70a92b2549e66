/*
 * Notifier for platforms without a native bridge, with the same event set as the iOS notifier.
 * OnBannerHeight logs and stores the height, which GetBannerHeight reads back. Each other On
 * method raises its event with an EventParamsAd when subscribed. The first six are tagged banner,
 * and started and rewarded are tagged reward.
 */
using System;
using UnityEngine;

using CyraTo.Common;

namespace CyraTo.Platforms.Other
{
	public class OtherNotifier : IAdUnitNotifier
	{
		/// <summary>
		/// Holds 0 until OnBannerHeight runs.
		/// </summary>
		public int height
		{
			get;
			set;
		}

		public event EventHandler<EventParamsAd> AdLoaded;

		public event EventHandler<EventParamsAd> AdFailedToLoad;

		public event EventHandler<EventParamsAd> AdShowing;

		public event EventHandler<EventParamsAd> AdShowError;

		public event EventHandler<EventParamsAd> AdClosed;

		public event EventHandler<EventParamsAd> AdLeavingApp;

		public event EventHandler<EventParamsAd> AdStarted;

		public event EventHandler<EventParamsAd> AdRewarded;

		public int GetBannerHeight()
		{
			return height;
		}

		public void OnBannerHeight(int _height)
		{
			// The height is logged on each call before it is stored.
			Debug.Log("banner height = " + _height);
			height = _height;
		}

		public void OnAdLoaded(int _network, int _adUnitIndex)
		{
			// Loaded through leaving-app events are always tagged banner.
			if (AdLoaded != null)
				AdLoaded(this, new EventParamsAd(_network, AdUnitType.banner, _adUnitIndex));
		}

		public void OnAdFailedToLoad(int _network, int _adUnitIndex)
		{
			if (AdFailedToLoad != null)
				AdFailedToLoad(this, new EventParamsAd(_network, AdUnitType.banner, _adUnitIndex));
		}

		public void OnAdShowing(int _network, int _adUnitIndex)
		{
			if (AdShowing != null)
				AdShowing(this, new EventParamsAd(_network, AdUnitType.banner, _adUnitIndex));
		}

		public void OnAdShowError(int _network, int _adUnitIndex)
		{
			if (AdShowError != null)
				AdShowError(this, new EventParamsAd(_network, AdUnitType.banner, _adUnitIndex));
		}

		public void OnAdClosed(int _network, int _adUnitIndex)
		{
			if (AdClosed != null)
				AdClosed(this, new EventParamsAd(_network, AdUnitType.banner, _adUnitIndex));
		}

		public void OnAdLeavingApp(int _network, int _adUnitIndex)
		{
			if (AdLeavingApp != null)
				AdLeavingApp(this, new EventParamsAd(_network, AdUnitType.banner, _adUnitIndex));
		}

		public void OnAdStarted(int _network, int _adUnitIndex)
		{
			// Started and rewarded events are always tagged reward.
			if (AdStarted != null)
				AdStarted(this, new EventParamsAd(_network, AdUnitType.reward, _adUnitIndex));
		}

		public void OnAdRewarded(int _network, int _adUnitIndex, string _keyAdmob, string _valueAdmob)
		{
			// Key and value are written at error level, but they are not included in the raised
			// event.
			Debug.LogError("key=" + _keyAdmob + " value=" + _valueAdmob);
			if (AdRewarded != null)
				AdRewarded(this, new EventParamsAd(_network, AdUnitType.reward, _adUnitIndex));
		}
	}
}
