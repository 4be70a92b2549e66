/*
 * iOS notifier with the same event set as the Android one, but called directly from C#. Each On
 * method raises the matching event with an EventParamsAd when something is subscribed. The first
 * six events are tagged banner, and started and rewarded are tagged reward. GetBannerHeight reads
 * back the value last stored by OnBannerHeight.
 */
using System;
using UnityEngine;


using CyraTo.Common;


namespace CyraTo.Platforms.Ios
{
	/// <summary>
	/// A plain C# notifier, as iOS has no Java bridge. It stores the banner height on the
	/// instance instead of in NotifierBanner.
	/// </summary>
	public class AdUnitNotifier : IAdUnitNotifier
	{
		public AdUnitNotifier()
		{
		}
		/// <summary>
		/// Holds 0 until OnBannerHeight is first called.
		/// </summary>
		public int height
		{
			get;
			set;
		}

		public void OnBannerHeight(int _height)				{ height = _height; }

		/// <summary>
		/// Every one of these six callbacks tags the event as banner, whatever ad kind raised it.
		/// </summary>
		public void OnAdLoaded(int _network, int _adUnitIndex)						{ if (AdLoaded		!= null) AdLoaded(this, new EventParamsAd(_network, AdUnitType.banner, _adUnitIndex)); }
		public void OnAdFailedToLoad(int _network, int _adUnitIndex)				{ if (AdFailedToLoad != null) AdFailedToLoad(this, new EventParamsAd(_network, AdUnitType.banner, _adUnitIndex)); }
		public void OnAdShowing(int _network, int _adUnitIndex)					{ if (AdShowing		!= null) AdShowing(this, new EventParamsAd(_network, AdUnitType.banner, _adUnitIndex)); }
		public void OnAdShowError(int _network, int _adUnitIndex)					{ if (AdShowError	!= null) AdShowError(this, new EventParamsAd(_network, AdUnitType.banner, _adUnitIndex)); }
		public void OnAdClosed(int _network, int _adUnitIndex)						{ if (AdClosed		!= null) AdClosed(this, new EventParamsAd(_network, AdUnitType.banner, _adUnitIndex)); }
		public void OnAdLeavingApp(int _network, int _adUnitIndex)					{ if (AdLeavingApp	!= null) AdLeavingApp(this, new EventParamsAd(_network, AdUnitType.banner, _adUnitIndex)); }
		public void OnAdStarted(int _network, int _adUnitIndex)					{ if (AdStarted		!= null) AdStarted(this, new EventParamsAd(_network, AdUnitType.reward, _adUnitIndex)); }
		/// <summary>
		/// The key and value arguments are ignored.
		/// </summary>
		public void OnAdRewarded(int _network, int _adUnitIndex, string _keyAdmob, string _valueAdmob) { if (AdRewarded	!= null) AdRewarded(this, new EventParamsAd(_network, AdUnitType.reward, _adUnitIndex)); }

		public event EventHandler<EventParamsAd> AdLoaded;
		public event EventHandler<EventParamsAd> AdFailedToLoad;
		public event EventHandler<EventParamsAd> AdShowing;
		public event EventHandler<EventParamsAd> AdShowError;
		public event EventHandler<EventParamsAd> AdClosed;
		public event EventHandler<EventParamsAd> AdLeavingApp;
		public event EventHandler<EventParamsAd> AdStarted;
		public event EventHandler<EventParamsAd> AdRewarded;

		/// <summary>
		/// Returns the height stored by OnBannerHeight, or 0 if none has arrived.
		/// </summary>
		public int GetBannerHeight()
		{
			return height;
		}
	}
}
