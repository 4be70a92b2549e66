/*
 * Global ad switch: AdsHide(true) clears m_isAds and hides the banner, after which
 * InterstitialShow skips interstitials; AdsHide(false) changes nothing.
 */
using UnityEngine;

public class YSupport : MonoBehaviour
{
	public static bool m_isAds = true;

	public YSupport()
	{

	}

	public static void InterstitialShow()
	{
		if (m_isAds)
		{
			YManager.InterstitialShow();
		}
	}

	public static void AdsHide(bool _isOpen)
	{
		if (_isOpen)
		{
			m_isAds = false;
			YManager.BannerHide();
		}
	}
}
