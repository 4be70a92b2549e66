using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A value of 1 in the "Ads" PlayerPref turns off interstitials and banners. Rewarded ads still
/// show regardless.
/// </summary>
public class GoogleAdMobManager : MonoBehaviour {

    static GoogleAdMobManager instance;

    public static GoogleAdMobManager GetInstance()
    {
        return instance;
    }
    void Awake()
    {
        instance = this;       
    }

	public void ShowInterstitialAd()
    {
        if(PlayerPrefs.GetInt("Ads", 0) == 1)
        {
            return;
        }
        YManager.InterstitialShow();
    }
    /// <summary>
    /// скрытие баннера
    /// </summary>
    public void BannerHide()
    {
        YManager.BannerHide();
    }
    /// <summary>
    /// отображение баннера
    /// </summary>
    public void BannerShow()
    {
        if (PlayerPrefs.GetInt("Ads", 0) != 1)
            YManager.BannerShow();
    }
    public void ShowRewardAds()
    {
            YManager.RewardShow(gameObject, "RewardCallback", "rotate", "2");
    }

    /// <summary>
    /// _data[0] holds the reward result as text and _data[2] the reward's value. A true result adds
    /// that many rotations, as a bought pack does.
    /// </summary>
    public void RewardCallback(object[] _data)
    {
        if (bool.Parse(_data[0].ToString()))
        {
            StaticUserData.rotation += int.Parse(_data[2].ToString());
            Core.GetInstance().plus.gameObject.SetActive(false);
            Core.GetInstance().UpdateRotationGUI();
        }
            
    }
    
}
