/*
 * Base class for ad event listeners. The constructor takes the notifier from YSDK.GetNotifiers and
 * subscribes all eight ad events to virtual handlers that do nothing, so subclasses override only
 * the events they need.
 */
using CyraTo.Core;

namespace CyraTo.Common {
    public class Notifier {

        public IAdUnitNotifier mc_notifier;

        /// <summary>
        /// The delegates bind to the virtual methods, so subclass overrides receive the events.
        /// Each new instance subscribes again, and nothing here unsubscribes.
        /// </summary>
        public Notifier() {
            
            mc_notifier = YSDK.GetNotifiers();

            mc_notifier.AdLoaded += OnAdLoaded;
            mc_notifier.AdFailedToLoad += OnAdFailedToLoad;
            mc_notifier.AdShowing += OnAdShowing;
            mc_notifier.AdShowError += OnAdShowError;
            mc_notifier.AdClosed += OnAdClosed;
            mc_notifier.AdLeavingApp += OnAdLeavingApp;
            mc_notifier.AdStarted += OnAdStarted;
            mc_notifier.AdRewarded += OnAdRewarded;
        }
        
        public virtual void OnAdLoaded(object _sender, EventParamsAd _paramsAd) { }
        public virtual void OnAdFailedToLoad(object _sender, EventParamsAd _paramsAd) { }
        public virtual void OnAdShowing(object _sender, EventParamsAd _paramsAd) { }
        public virtual void OnAdShowError(object _sender, EventParamsAd _paramsAd) { }
        public virtual void OnAdClosed(object _sender, EventParamsAd _paramsAd) { }
        public virtual void OnAdLeavingApp(object _sender, EventParamsAd _paramsAd) { }
        public virtual void OnAdStarted(object _sender, EventParamsAd _paramsAd) { }
        public virtual void OnAdRewarded(object _sender, EventParamsAd _paramsAd) { }

        /// <summary>
        /// Not attached to any event by this constructor.
        /// </summary>
        public virtual void OnAdBannerHeight(int _height) { }
    }
}
