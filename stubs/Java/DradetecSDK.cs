// Stand-in for the Java ad plugin com.yovoads.yovoplugin.DradetecSDK. There is no ad network behind
// it: each call is printed as "plugin: <Call> <args>", and the ad events it reports reach the
// project through the notifier proxies: after Start an interstitial and a rewarded ad are loaded.
using System.Collections.Generic;
using UnityEngine;

namespace com.yovoads.yovoplugin
{
    public class DradetecSDK
    {
        private AndroidJavaProxy m_banner;
        private AndroidJavaProxy m_interstitial;
        private AndroidJavaProxy m_reward;
        private int m_network = -1;

        private static void Print(string _call, params object[] _args)
        {
            List<string> parts = new List<string> { "plugin: " + _call };
            foreach (object a in _args)
                parts.Add(a == null ? "null" : a is string[] arr ? "[" + string.Join(",", arr) + "]" : a is AndroidJavaProxy ? "notifier" : a.ToString());
            Engine.Print(string.Join(" ", parts));
        }

        private void Report(AndroidJavaProxy _notifier, string _event, params object[] _args)
        {
            if (_notifier == null) return;
            List<object> args = new List<object> { m_network < 0 ? 0 : m_network, 0 };
            args.AddRange(_args);
            _notifier.CallFromJava(_event, args.ToArray());
        }

        public static DradetecSDK getInstance(object _activity, string _accountId, bool _isTest)
        {
            Print("getInstance", _accountId, _isTest);
            return new DradetecSDK();
        }

        public void AddNetwork(int _network, string _appId, string[] _banner, string[] _interstitial, string[] _rewarded, string[] _native)
        {
            Print("AddNetwork", _network, _appId, _banner, _interstitial, _rewarded, _native);
            if (m_network < 0) m_network = _network;
        }

        public void SetNotifiers(AndroidJavaProxy _banner, AndroidJavaProxy _interstitial, AndroidJavaProxy _reward, AndroidJavaProxy _native)
        {
            Print("SetNotifiers", _banner, _interstitial, _reward, _native);
            m_banner = _banner;
            m_interstitial = _interstitial;
            m_reward = _reward;
        }

        public void Start()
        {
            Print("Start");
            Report(m_interstitial, "OnAdLoaded");
            Report(m_reward, "OnAdLoaded");
        }

        public void Stop() { Print("Stop"); }

        public void OnApplicationPause(bool _isPause) { Print("OnApplicationPause", _isPause); }

        public void SetGravity(int _gravity) { Print("SetGravity", _gravity); }

        public void SetBackground(bool _isShow) { Print("SetBackground", _isShow); }

        public void SetBackgroundColor(string _color) { Print("SetBackgroundColor", _color); }

        public void SetInterstitialPeriod(int _period) { Print("SetInterstitialPeriod", _period); }

        public void ShowBanner()
        {
            Print("ShowBanner");
            Report(m_banner, "OnAdShowing");
        }

        public void HideBanner() { Print("HideBanner"); }

        /// <summary>Shows the loaded interstitial, closes it and loads the next.</summary>
        public void ShowInterstitial()
        {
            Print("ShowInterstitial");
            Report(m_interstitial, "OnAdShowing");
            Report(m_interstitial, "OnAdClosed");
            Report(m_interstitial, "OnAdLoaded");
        }

        public void ShowRewarded()
        {
            Print("ShowRewarded");
            Report(m_reward, "OnAdStarted");
            Report(m_reward, "OnAdRewarded", string.Empty, string.Empty);
            Report(m_reward, "OnAdClosed");
        }
    }
}
