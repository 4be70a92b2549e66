/*
 * Implements the ad notifier and support interfaces by writing each call to the Unity log with a
 * Dummy <> prefix, without showing ads, toasts or dialogs. Most methods log their own name, found
 * through reflection, plus their arguments. The one call with a visible effect is RewardShow,
 * which at once reports a successful reward to the caller's callback. The declared events are
 * never raised here, so Notifier and Support handlers attached to this object get no calls from
 * it.
 */
using System;
using System.Reflection;
using UnityEngine;

using CyraTo.Common;

namespace CyraTo.Core {

    public class Dummy : IAdUnitNotifier, ISupport {

        private string m_typeAdBlock;

        /// <summary>
        /// The type label is only logged; inside a constructor GetCurrentMethod().Name returns
        /// .ctor, so the line reads as the label followed by .ctor.
        /// </summary>
        public Dummy(string _typeAdBlock) {
            m_typeAdBlock = _typeAdBlock;

            DummyDebug(m_typeAdBlock + " " + MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// Every log line from this class goes through here, so searching the log for the prefix
        /// finds them all.
        /// </summary>
        private void DummyDebug(string _logText) {
            Debug.Log("Dummy <> " + _logText);
        }

        // MonoBehaviours Methods
        public void Start() {
            DummyDebug(MethodBase.GetCurrentMethod().Name);
        }
        public void Stop() {
            DummyDebug(MethodBase.GetCurrentMethod().Name);
        }
        public void OnApplicationPause(bool _isPause) {
            DummyDebug(MethodBase.GetCurrentMethod().Name);
        }

        // AdUnits Methods
        public void AddNetwork(AdUnitNetwork _adNetwork, string _appId, string[] _bannerAdUnit, string[] _interstitialAdUnit, string[] _rewardedAdUnit, string[] _nativeAdUnit) {

            DummyDebug(MethodBase.GetCurrentMethod().Name + " -> " + _adNetwork.ToString());
        }

        /// <summary>
        /// Logs one line per non-null notifier, so passing only a banner and a reward notifier
        /// gives two lines.
        /// </summary>
        public void SetNotifiers(IAdUnitNotifier _notifierBanner, IAdUnitNotifier _notifierInterstitial, IAdUnitNotifier _notifierReward, IAdUnitNotifier _notifierNative) {

            if (_notifierBanner != null)
                DummyDebug(MethodBase.GetCurrentMethod().Name + " -> Banner");
            if (_notifierInterstitial != null)
                DummyDebug(MethodBase.GetCurrentMethod().Name + " -> Interstitial");
            if (_notifierReward != null)
                DummyDebug(MethodBase.GetCurrentMethod().Name + " -> Reward");
            if (_notifierNative != null)
                DummyDebug(MethodBase.GetCurrentMethod().Name + " -> Native");
        }

        public void BannerSetGravity(YManager.BannerGravity _gravity) {
            DummyDebug("BannerSetGravity -> " + _gravity);
        }

        public void BannerSetBackground(bool _isShow) {
            DummyDebug("BannerSetBackground -> " + _isShow);
        }

        public void BannerSetBackgroundColor(string _color) {
            DummyDebug("BannerSetBackgroundColor -> " + _color);
        }

        public void BannerShow() {
            DummyDebug("BannerShow");
        }

        public void BannerHide() {
            DummyDebug("BannerHide");
        }

        public void InterstitialShow() {
            DummyDebug("InterstitialShow");
        }

        public void InterstitialSetPeriod(int _interstitialPeriodShow) {
            DummyDebug("InterstitialSetPeriod -> " + _interstitialPeriodShow);
        }

        /// <summary>
        /// Sends the same three-element array that NotifierReward sends, with the flag always true,
        /// in the same frame as the request. SendMessage calls every script on that GameObject that
        /// has a method of that name, and logs an error if none has one.
        /// </summary>
        public void RewardShow(GameObject _parentObj, string _methodCallback, string _rewardKey, string _rewardValue) {
            DummyDebug("RewardShow -> key=" + _rewardKey + ", value=" + _rewardValue);
            _parentObj.SendMessage(_methodCallback, new object[] { true, _rewardKey, _rewardValue });
        }

        /// <summary>
        /// Declared to satisfy the interface; nothing in this class invokes them.
        /// </summary>
        public event EventHandler<EventParamsAd> AdLoaded;
        public event EventHandler<EventParamsAd> AdFailedToLoad;
        public event EventHandler<EventParamsAd> AdShowing;
        public event EventHandler<EventParamsAd> AdShowError;
        public event EventHandler<EventParamsAd> AdClosed;
        public event EventHandler<EventParamsAd> AdLeavingApp;
        public event EventHandler<EventParamsAd> AdStarted;
        public event EventHandler<EventParamsAd> AdRewarded;


        /// <summary>
        /// Auto-property with no link to GetBannerHeight, which ignores it.
        /// </summary>
        public int height { get; set; }

        /// <summary>
        /// Always reports a banner height of zero.
        /// </summary>
        public int GetBannerHeight(){
            DummyDebug(MethodBase.GetCurrentMethod().Name);
            return 0;
        }

        /// <summary>
        /// These receivers only log and raise none of the events above, so a Notifier subclass sees
        /// nothing.
        /// </summary>
        public void OnAdLoaded(int _network, int adUnitIndex) {
            DummyDebug(MethodBase.GetCurrentMethod().Name);
        }

        public void OnAdFailedToLoad(int _network, int adUnitIndex) {
            DummyDebug(MethodBase.GetCurrentMethod().Name);
        }

        public void OnAdShowing(int _network, int adUnitIndex) {
            DummyDebug(MethodBase.GetCurrentMethod().Name);
        }

        public void OnAdShowError(int _network, int _adUnitIndex) {
            DummyDebug(MethodBase.GetCurrentMethod().Name);
        }

        public void OnAdClosed(int _network, int adUnitIndex) {
            DummyDebug(MethodBase.GetCurrentMethod().Name);
        }

        public void OnAdLeavingApp(int _network, int adUnitIndex) {
            DummyDebug(MethodBase.GetCurrentMethod().Name);
        }

        public void OnAdStarted(int _network, int _adUnitIndex) {
            DummyDebug(MethodBase.GetCurrentMethod().Name);
        }

        public void OnAdRewarded(int _network, int _adUnitIndex, string _keyAdmob, string _valueAdmob) {
            DummyDebug(MethodBase.GetCurrentMethod().Name);
        }

        public void OnBannerHeight(int _height) {
            DummyDebug(MethodBase.GetCurrentMethod().Name);
        }

        // ISupport Methods

        public event Action<string> DialogEscape;
        /// <summary>
        /// Like the ad events, these support events are never raised here. As a result, Support's
        /// dialog and exit handlers do not run, and its exit guard stays set after the first
        /// request.
        /// </summary>
        public event Action<int, string> DialogClickBut;
        public event Action<int> TryQuitApp;

        public void ShowToast(int _showTime, string _message) {
            DummyDebug(MethodBase.GetCurrentMethod().Name + " -> " + _showTime + ", " + _message);
        }

        /// <summary>
        /// The three overloads differ only in how many button labels they log.
        /// </summary>
        public void ShowPopups(string _callBackParams, string _title, string _mess, string _butYes) {
            DummyDebug(MethodBase.GetCurrentMethod().Name + " -> " + _callBackParams + ", " + _title + ", " + _mess + ", " + _butYes);
        }

        public void ShowPopups(string _callBackParams, string _title, string _mess, string _butYes, string _butNo) {
            DummyDebug(MethodBase.GetCurrentMethod().Name + " -> " + _callBackParams + ", " + _title + ", " + _mess + ", " + _butYes + ", " + _butNo);
        }

        public void ShowPopups(string _callBackParams, string _title, string _mess, string _butYes, string _butNo, string _butLaiter) {
            DummyDebug(MethodBase.GetCurrentMethod().Name + " -> " + _callBackParams + ", " + _title + ", " + _mess + ", " + _butYes + ", " + _butNo + ", " + _butLaiter);
        }

        /// <summary>
        /// The int is cast back to SystemLanguage only so the log shows the language name, such as
        /// English.
        /// </summary>
        public void ShowAppTryExit(int _language) {
            DummyDebug(MethodBase.GetCurrentMethod().Name + " -> " + (SystemLanguage)_language);
        }

        /// <summary>
        /// Only logs; Support's own OnAppTryExit, not this method, is where a result of 0 leads to
        /// exit.
        /// </summary>
        public void OnAppTryExit(int _result) {
            DummyDebug(MethodBase.GetCurrentMethod().Name);
        }

        public void OnDialogEscape(string _callBackParams) {
            DummyDebug("Show Popups " + MethodBase.GetCurrentMethod().Name);
        }

        public void OnDialogClickBut(int _butIndex, string _callBackParams) {
            DummyDebug("Show Popups " + MethodBase.GetCurrentMethod().Name);
        }
    }

}
