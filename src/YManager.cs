/*
 * Keeps a single ad and UI manager alive across scene loads and forwards calls to YSDK. Create
 * loads the "_YManager" prefab once and runs Init. When YSDK.Init succeeds, Init reads the ad unit
 * data and registers each network turned on in the inspector. It then attaches notifiers and
 * applies the banner and interstitial settings before it calls YSDK.Start. The static wrappers
 * pass their arguments straight to YSDK. The rate, site and more-games links do nothing until
 * Init has read the ad unit data.
 */
using UnityEngine;
using CyraTo.Core;
using CyraTo.Common;

public class YManager : MonoBehaviour
{
	[SerializeField] private string m_dradetecAdsAccountId;
	[SerializeField] private string m_facebookAppId;

	[SerializeField] private bool m_isAdmob;
	[SerializeField] private bool m_isFacebook;
	[SerializeField] private bool m_isUnityAds;
	[SerializeField] private bool m_isChartboost;

	[SerializeField] private bool m_bannerStartAwake;
	[SerializeField] private bool m_bannerIsBackgraund;
	[SerializeField] private Color m_bannerBackgraungColor;
	[SerializeField] private BannerGravity m_bannerGravity = BannerGravity.Bottom;

	[SerializeField] private int m_interstitialPeriodShow;

	[SerializeField] private bool m_isBannerCallback;
	[SerializeField] private bool m_isInterstitialCallback;
	[SerializeField] private bool m_isRewardCallback;
	[SerializeField] private bool m_isNativeCallback;

	/// <summary>
	/// Set only by Create and never cleared, so later Create calls return false.
	/// </summary>
	private static YManager mc_this; // Only one manager
	/// <summary>
	/// Static so the static URL methods can read it; assigned in Init only when YSDK.Init returns
	/// true, and they do nothing while it is null.
	/// </summary>
	private static AdUnitData m_adUnitData;

	public enum BannerGravity
	{
		Top,
		Bottom,
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight,
		ApplyFromSite
	}

	/// <summary>
	/// Returns true only on the first call, which instantiates the prefab and keeps it with
	/// DontDestroyOnLoad; the prefab must carry a YManager component or Init is called on null.
	/// </summary>
	public static bool Create()
	{
		if (mc_this == null)
		{
			GameObject go = Instantiate(Resources.Load<GameObject>("_YManager"));
			go.name = "_YManager";
			DontDestroyOnLoad(go);
			mc_this = go.GetComponent<YManager>();
			mc_this.Init();
			Debug.LogWarning("Create _YManager ...");
			return true;
		}
		return false;
	}

	private void Init()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		if (YSDK.Init(m_dradetecAdsAccountId, false))
		{
			m_adUnitData = YSDK.GetAdUnitPlatform(gameObject);

			if (m_isAdmob)
			{
				// Every network takes arguments in the same order: network, app id, then banner,
				// interstitial, reward and native units.
				YSDK.AddNetwork(AdUnitNetwork.admob, null,
					m_adUnitData.GetAdmobBanner(),
					m_adUnitData.GetAdmobInterstitial(),
					m_adUnitData.GetAdmobReward(),
					m_adUnitData.GetAdmobNative());
			}

			if (m_isFacebook)
			{
				YSDK.AddNetwork(AdUnitNetwork.facebook, m_facebookAppId,
					m_adUnitData.GetFacebookBanner(),
					m_adUnitData.GetFacebookInterstitial(), null, null);
			}

			if (m_isUnityAds)
			{
				YSDK.AddNetwork(AdUnitNetwork.unity, m_adUnitData.GetUnityAdsStore(), null, null, null, null);
			}

			if (m_isChartboost)
			{
				// Chartboost gets its app id and signature joined by "|" as one id string, and the
				// "Default" placement for interstitial and reward.
				YSDK.AddNetwork(AdUnitNetwork.chartboost, m_adUnitData.GetChartboostIdApp() + "|" + m_adUnitData.GetChartboostSignature(), null, new[] { "Default" }, new[] { "Default" }, null);
			}

			// Each notifier is created only when its inspector flag is set; otherwise null is
			// passed in its place.
			YSDK.SetNotifiers(m_isBannerCallback ? new NotifierBanner().mc_notifier : null,
				m_isInterstitialCallback ? new NotifierInterstitial().mc_notifier : null,
				m_isRewardCallback ? new NotifierReward().mc_notifier : null
				);

			// With ApplyFromSite no gravity call is made here.
			if (m_bannerGravity != BannerGravity.ApplyFromSite)
			{
				BannerSetGravity(m_bannerGravity);
			}

			YSDK.InterstitialSetPeriod(m_interstitialPeriodShow);

			// The background is always switched on or off, but the colour is only sent when it is
			// on.
			BannerSetBackground(m_bannerIsBackgraund);
			if (m_bannerIsBackgraund)
			{
				BannerSetBackgroundColor(m_bannerBackgraungColor);
			}

			// Start comes after every network and setting is configured, and the optional first
			// banner is shown after it.
			YSDK.Start();

			if (m_bannerStartAwake)
			{
				BannerShow();
			}
		}

		// Runs even when YSDK.Init fails and no networks were added.
		YSDK.SupportCreate();
	}

	private void OnApplicationPause(bool _isPause)
	{
		YSDK.OnApplicationPause(_isPause);
	}

	public static void BannerSetGravity(BannerGravity _gravity)
	{
		YSDK.BannerSetGravity(_gravity);
	}

	public static void BannerSetBackground(bool _isShow)
	{
		YSDK.BannerSetBackground(_isShow);
	}

	public static void BannerSetBackgroundColor(Color _color)
	{
		// The Unity Color is converted with Extra.GetColorConversion before it reaches YSDK.
		YSDK.BannerSetBackgroundColor(Extra.GetColorConversion(_color));
	}

	public static void BannerShow()
	{
		YSDK.BannerShow();
	}

	public static void BannerHide()
	{
		YSDK.BannerHide();
	}

	public static void InterstitialShow()
	{
		YSDK.InterstitialShow();
	}

	public static void InterstitialSetPeriod(int _interstitialPeriodShow)
	{
		YSDK.InterstitialSetPeriod(_interstitialPeriodShow);
	}

	public static void RewardShow(GameObject _parentObj, string _methodCallback, string _rewardKey, string _rewardValue)
	{
		YSDK.RewardShow(_parentObj, _methodCallback, _rewardKey, _rewardValue);
	}

	public static void ToastShow(int _showTime, string _message)
	{
		YSDK.ToastShow(_showTime, _message);
	}

	public static void PopupsShow(string _callBackParams, string _title, string _mess, string _butYes)
	{
		YSDK.PopupsShow(_callBackParams, _title, _mess, _butYes);
	}

	public static void PopupsShow(string _callBackParams, string _title, string _mess, string _butYes, string _butNo)
	{
		YSDK.PopupsShow(_callBackParams, _title, _mess, _butYes, _butNo);
	}

	/// <summary>
	/// The three PopupsShow overloads differ only in how many button labels they pass.
	/// </summary>
	public static void PopupsShow(string _callBackParams, string _title, string _mess, string _butYes, string _butNo, string _butLaiter)
	{
		YSDK.PopupsShow(_callBackParams, _title, _mess, _butYes, _butNo, _butLaiter);
	}

	public static void RateApp()
	{
		if (m_adUnitData != null)
		{
			Application.OpenURL(m_adUnitData.GetUrlRate());
		}
	}

	public static void OpenSite()
	{
		if (m_adUnitData != null)
		{
			Application.OpenURL(m_adUnitData.GetUrlSite());
		}
	}

	public static void MoreGames()
	{
		if (m_adUnitData != null)
		{
			Application.OpenURL(m_adUnitData.GetUrlMoreGames());
		}
	}

	public static void AppTryExit()
	{
		YSDK.ShowAppTryExit();
	}

	public static void AppExit()
	{
		// YSDK is stopped before the application quits.
		YSDK.Stop();
		Application.Quit();
	}
}
