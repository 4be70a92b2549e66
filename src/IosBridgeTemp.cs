using UnityEngine;
using System.Reflection;

using CyraTo.Common;


/// <summary>
/// Every log line starts with "IosBridgeTemp &lt;&gt; " and the calling method's name, read through
/// MethodBase.GetCurrentMethod. Some arguments follow after "  -&gt; ", joined by " | ". For
/// example, ShowToast(2, "Hi") logs "IosBridgeTemp &lt;&gt; ShowToast  -&gt; 2 | Hi".
/// </summary>
public class IosBridgeTemp
{
	public IosBridgeTemp() {}

	private void Log(string _logText)
	{
		Debug.Log("IosBridgeTemp <> " + _logText);
	}

	public void Init(string _dradetecAdsAccountId, bool _isTest)
	{
		// Neither argument is logged.
		Log(MethodBase.GetCurrentMethod().Name);
	}

	public void Start()
	{
		Log(MethodBase.GetCurrentMethod().Name);
	}

	public void Stop()
	{
		Log(MethodBase.GetCurrentMethod().Name);
	}

	public void OnApplicationPause(bool _isPause)
	{
		// The bool is appended as its string form, "True" or "False".
		Log(MethodBase.GetCurrentMethod().Name + "  -> " + _isPause);
	}

	public void AddNetwork(AdUnitNetwork _adNetwork, string _appId, string[] _bannerAdUnit, string[] _interstitialAdUnit, string[] _rewardedAdUnit, string[] _nativeAdUnit)
	{
		// Only the network enum name is logged, and the app id and ad unit arrays are ignored.
		Log(MethodBase.GetCurrentMethod().Name + "  -> " + _adNetwork.ToString());
	}

	public void SetNotifiers(IAdUnitNotifier _notifierBanner, IAdUnitNotifier _notifierInterstitial, IAdUnitNotifier _notifierReward, IAdUnitNotifier _notifierNative)
	{
		// Nothing about the four notifiers is logged.
		Log(MethodBase.GetCurrentMethod().Name + "  -> ");

	}

	public IAdUnitNotifier GetNotifiers()
	{
		// Always returns null, so callers get no notifier from this bridge.
		return null;
	}

	public void ShowToast(int _showTime, string _message)
	{
		Log(MethodBase.GetCurrentMethod().Name + "  -> " + _showTime + " | " + _message);
	}

	public void ShowPopups(string _callBackParams, string _title, string _mess, string _butYes)
	{
		// The four popup strings are logged in order: callback params, title, message, button.
		Log(MethodBase.GetCurrentMethod().Name + "  -> " + _callBackParams + " | " + _title + " | " + _mess + " | "  + _butYes);
	}

	public void ShowPopups(string _callBackParams, string _title, string _mess, string _butYes, string _butNo)
	{
		Log(MethodBase.GetCurrentMethod().Name + "  -> " + _callBackParams + " | " + _title + " | " + _mess + " | "  + _butYes + " | "  + _butNo);
	}

	public void ShowPopups(string _callBackParams, string _title, string _mess, string _butYes, string _butNo, string _butLaiter)
	{
		// The six-string form adds the no button and then the later button at the end.
		Log(MethodBase.GetCurrentMethod().Name + "  -> " + _callBackParams + " | " + _title + " | " + _mess + " | "  + _butYes + " | "  + _butNo + " | "  + _butLaiter);
	}

	public void ShowAppTryExit(int _language)
	{
		Log(MethodBase.GetCurrentMethod().Name + "  -> " + _language);
	}

	/// <summary>
	/// Receives the same int as the Android SetGravity, and only logs it.
	/// </summary>
	public void SetGravity(int _gravity)
	{
		Log(MethodBase.GetCurrentMethod().Name + "  -> " + _gravity);
	}

	public void SetBackground(bool _isBackgraundShow)
	{
		Log(MethodBase.GetCurrentMethod().Name + "  -> " + _isBackgraundShow);
	}

	public void SetBackgroundColor(string _color)
	{
		Log(MethodBase.GetCurrentMethod().Name + "  -> " + _color);
	}

	public void ShowBanner()
	{
		Log(MethodBase.GetCurrentMethod().Name);
	}

	public void HideBanner()
	{
		Log(MethodBase.GetCurrentMethod().Name);
	}

	public void ShowInterstitial()
	{
		Log(MethodBase.GetCurrentMethod().Name);
	}

	public void SetInterstitialPeriod(int _interstitialPeriodShow)
	{
		// The period value is logged but not kept.
		Log(MethodBase.GetCurrentMethod().Name + "  -> " + _interstitialPeriodShow);
	}

	public void ShowRewarded()
	{
		// Only the method name is logged, and no reward callback is raised.
		Log(MethodBase.GetCurrentMethod().Name);
	}
}
