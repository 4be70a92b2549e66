/*
 * Rewarded-ad listener that delivers one result per request to a caller-chosen method. SetParams
 * stores the target GameObject, method name, key and value in static fields. The first of closed,
 * show error or rewarded then sends them with a success flag and clears the fields. Because the
 * state is static, all instances share one pending request, and a new SetParams replaces any
 * request that was waiting.
 */
using UnityEngine;
using CyraTo.Common;

namespace CyraTo.Core
{
    public class NotifierReward : Notifier
    {

        private static GameObject m_parentObj;
        private static string m_methodCallback;
        private static string m_rewardKey;
        private static string m_rewardValue;

        public NotifierReward()
        {

        }

        /// <summary>
        /// Runs only while a target and method name are stored, and clearing them afterwards makes
        /// the first outcome win. If rewarded fires before closed, the caller gets true once and
        /// the later false is dropped; if closed comes first, the caller gets false and a later
        /// reward is ignored.
        /// </summary>
        private void Callback(bool _isOK)
        {
            if (m_parentObj != null && m_methodCallback != string.Empty)
            {
                // The receiver takes one object[] argument: the flag, then the key and value.
                m_parentObj.SendMessage(m_methodCallback, new object[] { _isOK, m_rewardKey, m_rewardValue });
                m_parentObj = null;
                m_methodCallback = string.Empty;
                m_rewardKey = string.Empty;
                m_rewardValue = string.Empty;
            }
        }

        public static void SetParams(GameObject _parentObj, string _methodCallback, string _rewardKey, string _rewardValue)
        {
            m_parentObj = _parentObj;
            m_methodCallback = _methodCallback;
            m_rewardKey = _rewardKey;
            m_rewardValue = _rewardValue;
        }

        public override void OnAdLoaded(object _sender, EventParamsAd _paramsAd)
        {
            UnityEngine.Debug.LogError("_Reward___OnAdLoaded___" + _paramsAd.s_adUnitNetwork + "___" + _paramsAd.s_adUnitIndex);
        }

        public override void OnAdFailedToLoad(object _sender, EventParamsAd _paramsAd)
        {
            UnityEngine.Debug.LogError("_Reward___OnAdFailedToLoad___" + _paramsAd.s_adUnitNetwork + "___" + _paramsAd.s_adUnitIndex);
        }

        public override void OnAdStarted(object _sender, EventParamsAd _paramsAd)
        {
            UnityEngine.Debug.LogError("_Reward___OnAdStarted___" + _paramsAd.s_adUnitNetwork + "___" + _paramsAd.s_adUnitIndex);
        }

        public override void OnAdLeavingApp(object _sender, EventParamsAd _paramsAd)
        {
            UnityEngine.Debug.LogError("_Reward___OnAdLeavingApp___" + _paramsAd.s_adUnitNetwork + "___" + _paramsAd.s_adUnitIndex);
        }

        public override void OnAdClosed(object _sender, EventParamsAd _paramsAd)
        {
            UnityEngine.Debug.LogError("_Reward___OnAdClosed___" + _paramsAd.s_adUnitNetwork + "___" + _paramsAd.s_adUnitIndex);
            Callback(false);
        }

        public override void OnAdShowError(object _sender, EventParamsAd _paramsAd)
        {
            UnityEngine.Debug.LogError("_Reward___OnAdShowError___" + _paramsAd.s_adUnitNetwork + "___" + _paramsAd.s_adUnitIndex);
            Callback(false);
        }

        public override void OnAdRewarded(object _sender, EventParamsAd _paramsAd)
        {
            UnityEngine.Debug.LogError("_Reward___OnAdRewarded___" + _paramsAd.s_adUnitNetwork + "___" + _paramsAd.s_adUnitIndex);
            Callback(true);
        }
    }

}
