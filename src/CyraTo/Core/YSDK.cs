/*
 * Static front end for an Android ad plugin and a native dialog helper. Init fetches the current
 * Unity activity, hands it to the plugin's Java getInstance, and keeps the returned object in
 * m_sdkA. Start, Stop, pause, network, notifier, banner, interstitial and reward calls forward to
 * that object by Java method name. Each of these returns silently while m_isInit is false, so Init
 * must run first. Toasts, popups and the exit prompt go through mc_support instead, and they do
 * nothing until SupportCreate has run.
 */
using UnityEngine;
using CyraTo.Platforms.Android;
using CyraTo.Common;

namespace CyraTo.Core
{
	public static class YSDK
	{
		/// <summary>
		/// Java-side plugin instance returned by getInstance; every ad call below is sent to it by
		/// name.
		/// </summary>
		public static AndroidJavaObject		m_sdkA				 = null;
		public static IosBridgeTemp			m_sdkI				 = null;
		public static Dummy					m_dummy				 = null;
		public static Support				mc_support			 = null;

		/// <summary>
		/// Set only after both Java calls in Init return, so it guards every use of m_sdkA.
		/// </summary>
		public static bool					m_isInit			 = false;

		/// <summary>Инициализация плагина DradetecAds</summary>
		/// <param name="_dradetecAdsAccountId">Аккаунт DradetecAds</param>
		/// <param name="_isTest">Включить режим теста</param>
		public static bool Init(string _dradetecAdsAccountId, bool _isTest)
		{
			// A repeated call returns true without asking Java for a new instance. If either Java
			// call below throws, the flag stays false and a later call tries again.
			if (m_isInit == true)
				return m_isInit;
			
			AndroidJavaObject unityInstanse = new AndroidJavaClass(Utils.unityPlayer).GetStatic<AndroidJavaObject>("currentActivity");
			m_sdkA = new AndroidJavaClass(Utils.dradetecPluginClassName).CallStatic<AndroidJavaObject>("getInstance", unityInstanse, _dradetecAdsAccountId, _isTest);

			m_isInit = true;

			return m_isInit;
		}

		/// <summary>Пуск</summary>
		public static void Start()
		{
			if (m_isInit == false)
				return;

			m_sdkA.Call("Start");
		}

		/// <summary>Стоп</summary>
		public static void Stop()
		{
			if (m_isInit == false)
				return;

			m_sdkA.Call("Stop");
		}

		public static void OnApplicationPause(bool _isPause)
		{
			if (m_isInit == false)
				return;
			m_sdkA.Call("OnApplicationPause", _isPause);
		}

		public static void AddNetwork(AdUnitNetwork _adNetwork, string _appId, string[] _bannerAdUnit, string[] _interstitialAdUnit, string[] _rewardedAdUnit, string[] _nativeAdUnit)
		{
			// The enum is cast to int because the Java method takes an int network id.
			int network = (int)_adNetwork;

			if (m_isInit == false)
				return;

			m_sdkA.Call("AddNetwork", network, _appId, _bannerAdUnit, _interstitialAdUnit, _rewardedAdUnit, _nativeAdUnit);
		}

		public static void SetNotifiers(IAdUnitNotifier _notifierBanner, IAdUnitNotifier _notifierInterstitial, IAdUnitNotifier _notifierReward)
		{
			if (m_isInit == false)
				return;
			// Only three notifiers are taken here, so the fourth (native) slot on the Java side is
			// always passed null.
			m_sdkA.Call("SetNotifiers", _notifierBanner, _notifierInterstitial, _notifierReward, null);
		}

		public static IAdUnitNotifier GetNotifiers()
		{
			// Returns a fresh Android AdUnitNotifier proxy on each call, not one that was handed
			// to SetNotifiers.
			if (m_isInit == true)
				return new AdUnitNotifier();
			return null;
		}

		public static AdUnitData GetAdUnitPlatform(GameObject _obj)
		{
			// Returns null when the object has no AndroidExtra component.
			return _obj.GetComponent<AndroidExtra>();
		}

		public static void SupportCreate()
		{
			// Created once and reused. Support wraps the Android SupportExtra, whose constructor
			// makes Java calls.
			if (mc_support == null)
				mc_support = new Support(new SupportExtra());
		}

		public static void ToastShow(int _showTime, string _message)
		{
			if (mc_support != null)
				mc_support.ShowToast(_showTime, _message);
		}

		public static void PopupsShow(string _callBackParams, string _title, string _mess, string _butYes)
		{
			if (mc_support != null)
				mc_support.ShowPopups(_callBackParams, _title, _mess, _butYes);
		}

		public static void PopupsShow(string _callBackParams, string _title, string _mess, string _butYes, string _butNo)
		{
			if (mc_support != null)
				mc_support.ShowPopups(_callBackParams, _title, _mess, _butYes, _butNo);
		}

		public static void PopupsShow(string _callBackParams, string _title, string _mess, string _butYes, string _butNo, string _butLaiter)
		{
			if (mc_support != null)
				mc_support.ShowPopups(_callBackParams, _title, _mess, _butYes, _butNo, _butLaiter);
		}

		public static void ShowAppTryExit()
		{
			if (mc_support != null)
				mc_support.ShowAppTryExit();
		}

		public static void BannerSetGravity(YManager.BannerGravity _gravity)
		{
			// Maps each gravity to a fixed int for the Java SetGravity, and any other value
			// becomes 99. For example, Bottom gives 81 and BottomRight gives 85.
			int gravityand = _gravity == YManager.BannerGravity.Top				?  49 : 
							(_gravity == YManager.BannerGravity.Bottom			?  81 : 
							(_gravity == YManager.BannerGravity.TopLeft			?  51 : 
							(_gravity == YManager.BannerGravity.TopRight		?  53 : 
							(_gravity == YManager.BannerGravity.BottomLeft		?  83 : 
							(_gravity == YManager.BannerGravity.BottomRight		?  85 : 99)))));

			if (m_isInit == false)
				return;

			m_sdkA.Call("SetGravity", gravityand);
		}

		public static void BannerSetBackground(bool _isBackgraundShow)
		{
			if (m_isInit == false)
				return;

			m_sdkA.Call("SetBackground", _isBackgraundShow);
		}

		public static void BannerSetBackgroundColor(string _color)
		{
			if (m_isInit == false)
				return;

			m_sdkA.Call("SetBackgroundColor", _color);
		}

		/// <summary>Показать баннерную рекламу</summary>
		public static void BannerShow()
		{
			if (m_isInit == false)
				return;

			m_sdkA.Call("ShowBanner");
		}

		/// <summary>Скрыть баннерную рекламу</summary>
		public static void BannerHide()
		{
			if (m_isInit == false)
				return;

			m_sdkA.Call("HideBanner");
		}

		/// <summary>Показать межстраничную рекламу</summary>
		public static void InterstitialShow()
		{
			if (m_isInit == false)
				return;

			m_sdkA.Call("ShowInterstitial");
		}

		public static void InterstitialSetPeriod(int _interstitialPeriodShow)
		{
			if (m_isInit == false)
				return;

			m_sdkA.Call("SetInterstitialPeriod", _interstitialPeriodShow);
		}

		/// <summary>Показать рекламу с призом</summary>
		public static void RewardShow(GameObject _parentObj, string _methodCallback, string _rewardKey, string _rewardValue)
		{
			// Reward parameters are stored even when the SDK is not initialised, because this runs
			// before the m_isInit check.
			NotifierReward.SetParams(_parentObj, _methodCallback, _rewardKey, _rewardValue);
			if (m_isInit == false)
				return;

			m_sdkA.Call("ShowRewarded");
		}
	}
}
