using System;

namespace CyraTo.Common {

	/// <summary>
	/// The events of one kind of ad unit, raised by the platform notifier; Notifier subscribes to
	/// all of them.
	/// </summary>
	public interface IAdUnitNotifier {
		event EventHandler<EventParamsAd> AdLoaded;
		event EventHandler<EventParamsAd> AdFailedToLoad;
		event EventHandler<EventParamsAd> AdShowing;
		event EventHandler<EventParamsAd> AdShowError;
		event EventHandler<EventParamsAd> AdClosed;
		event EventHandler<EventParamsAd> AdLeavingApp;
		event EventHandler<EventParamsAd> AdStarted;
		event EventHandler<EventParamsAd> AdRewarded;
	}

}
