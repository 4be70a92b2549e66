/*
 * Interstitial listener that keeps a static count of loaded ads: a load adds one, and showing or a
 * show error takes one away. IsInterstitionalReady reports whether the count is above zero.
 * Closing or failing to show also calls Core.GetInstance().AdCallback().
 */
using CyraTo.Common;   

public class NotifierInterstitial : Notifier {

    private static int adsCountLoaded = 0;//Interstitial counts loaded

    /// <summary>
    /// Resets the shared counter, so creating a new instance forgets loads counted by earlier ones.
    /// </summary>
    public NotifierInterstitial() {
        isReady = false;
        adsCountLoaded = 0;
    }

    private static bool isReady = false;

    public static bool IsInterstitionalReady() {
        return adsCountLoaded > 0;
    }

    #region Functions

    public override void OnAdLoaded(object _sender, EventParamsAd _paramsAd) {
        UnityEngine.Debug.LogError("_Interstitial___OnAdLoaded___" + _paramsAd.s_adUnitNetwork + "___" + _paramsAd.s_adUnitIndex);
        // A count pushed below zero restarts at zero before adding, so the next load gives 1. For
        // example, a load, then showing, then a show error on the same ad goes 1, 0, -1.
        if (adsCountLoaded < 0) {
            adsCountLoaded = 0;
        }
        adsCountLoaded++;
    }

    public override void OnAdFailedToLoad(object _sender, EventParamsAd _paramsAd) {
        UnityEngine.Debug.LogError("_Interstitial___OnAdFailedToLoad___" + _paramsAd.s_adUnitNetwork + "___" + _paramsAd.s_adUnitIndex);
    }

    public override void OnAdShowing(object _sender, EventParamsAd _paramsAd) {
      UnityEngine.Debug.LogError("_Interstitial___OnAdShowing___" + _paramsAd.s_adUnitNetwork + "___" + _paramsAd.s_adUnitIndex);

      adsCountLoaded--;
    }

    public override void OnAdLeavingApp(object _sender, EventParamsAd _paramsAd) {
        UnityEngine.Debug.LogError("_Interstitial___OnAdLeavingApp___" + _paramsAd.s_adUnitNetwork + "___" + _paramsAd.s_adUnitIndex);
    }

    public override void OnAdClosed(object _sender, EventParamsAd _paramsAd) {
        UnityEngine.Debug.LogError("_Interstitial___OnAdClosed___" + _paramsAd.s_adUnitNetwork + "___" + _paramsAd.s_adUnitIndex);

        Core.GetInstance().AdCallback();

    }

    public override void OnAdShowError(object _sender, EventParamsAd _paramsAd) {
      UnityEngine.Debug.LogError("_Interstitial___OnAdShowError___" + _paramsAd.s_adUnitNetwork + "___" + _paramsAd.s_adUnitIndex);
      adsCountLoaded--;

      Core.GetInstance().AdCallback();
    }

    #endregion
}
