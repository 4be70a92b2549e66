/*
 * Receives ad events from Java. The class is an AndroidJavaProxy for the Java interface named by
 * Utils.IAdUnitOnMethod, so the plugin invokes these methods by name. Each On method turns its
 * call into the matching C# event, carrying an EventParamsAd. The one exception is banner height,
 * which is written to the static NotifierBanner.m_height instead.
 */
using UnityEngine;
using System;

using CyraTo.Common;

namespace CyraTo.Platforms.Android
{
	public class AdUnitNotifier : AndroidJavaProxy, IAdUnitNotifier
	{
		public AdUnitNotifier() : base(Utils.IAdUnitOnMethod) { }

		public void OnBannerHeight(int _height)				{ CyraTo.Core.NotifierBanner.m_height = _height; }

		/// <summary>
		/// The loaded, failed, showing, show-error, closed and leaving-app callbacks always tag the
		/// event as banner, whatever kind of ad the Java side reports.
		/// </summary>
		public void OnAdLoaded(int _network, int _adUnitIndex)						{ if (AdLoaded		!= null) AdLoaded(this, new EventParamsAd(_network, AdUnitType.banner, _adUnitIndex)); }
		public void OnAdFailedToLoad(int _network, int _adUnitIndex)				{ if (AdFailedToLoad != null) AdFailedToLoad(this, new EventParamsAd(_network, AdUnitType.banner, _adUnitIndex)); }
		public void OnAdShowing(int _network, int _adUnitIndex)					{ if (AdShowing		!= null) AdShowing(this, new EventParamsAd(_network, AdUnitType.banner, _adUnitIndex)); }
		public void OnAdShowError(int _network, int _adUnitIndex)					{ if (AdShowError	!= null) AdShowError(this, new EventParamsAd(_network, AdUnitType.banner, _adUnitIndex)); }
		public void OnAdClosed(int _network, int _adUnitIndex)						{ if (AdClosed		!= null) AdClosed(this, new EventParamsAd(_network, AdUnitType.banner, _adUnitIndex)); }
		public void OnAdLeavingApp(int _network, int _adUnitIndex)					{ if (AdLeavingApp	!= null) AdLeavingApp(this, new EventParamsAd(_network, AdUnitType.banner, _adUnitIndex)); }
		/// <summary>
		/// Started and rewarded callbacks are always tagged as reward.
		/// </summary>
		public void OnAdStarted(int _network, int _adUnitIndex)					{ if (AdStarted		!= null) AdStarted(this, new EventParamsAd(_network, AdUnitType.reward, _adUnitIndex)); }
		/// <summary>
		/// The key and value strings from Java are dropped and are not passed on in the event.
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
	}
}
