/*
 * Banner listener that overrides six of the base handlers (loaded, failed, showing, leaving app,
 * closed, show error) to log the network and unit index. Started and rewarded stay as the base
 * no-ops.
 */
using CyraTo.Common;

namespace CyraTo.Core
{

    public class NotifierBanner : Notifier {

        public static int m_height;
        
        public NotifierBanner() {
        }

        /// <summary>
        /// Uses LogError, so these lines appear as errors in the console even though they report
        /// normal events. The text is _Banner___OnAdLoaded___ followed by the network enum name and
        /// the index.
        /// </summary>
        public override void OnAdLoaded(object _sender, EventParamsAd _paramsAd) {
            UnityEngine.Debug.LogError("_Banner___OnAdLoaded___" + _paramsAd.s_adUnitNetwork + "___" + _paramsAd.s_adUnitIndex);
        }

        public override void OnAdFailedToLoad(object _sender, EventParamsAd _paramsAd) {
            UnityEngine.Debug.LogError("_Banner___OnAdFailedToLoad___" + _paramsAd.s_adUnitNetwork + "___" + _paramsAd.s_adUnitIndex);
        }

        public override void OnAdShowing(object _sender, EventParamsAd _paramsAd) {
           UnityEngine.Debug.LogError("_Banner___OnAdShowing___" + _paramsAd.s_adUnitNetwork + "___" + _paramsAd.s_adUnitIndex);
        }

        public override void OnAdLeavingApp(object _sender, EventParamsAd _paramsAd) {
            UnityEngine.Debug.LogError("_Banner___OnAdLeavingApp___" + _paramsAd.s_adUnitNetwork + "___" + _paramsAd.s_adUnitIndex);
        }

        public override void OnAdClosed(object _sender, EventParamsAd _paramsAd) {
            UnityEngine.Debug.LogError("_Banner___OnAdClosed___" + _paramsAd.s_adUnitNetwork + "___" + _paramsAd.s_adUnitIndex);
        }

        public override void OnAdShowError(object _sender, EventParamsAd _paramsAd) {
            UnityEngine.Debug.LogError("_Banner___OnAdShowError___" + _paramsAd.s_adUnitNetwork + "___" + _paramsAd.s_adUnitIndex);
        }
    }

}
