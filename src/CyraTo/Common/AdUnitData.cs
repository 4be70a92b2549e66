/*
 * Abstract MonoBehaviour that holds ad unit IDs, network app IDs and a store identifier entered in
 * the Unity inspector, and hands them out through IAdUnitData getters. Banner and interstitial IDs
 * come in three tiers per network and are returned as arrays ordered low, medium, high. Rewarded
 * and native units come back as one-element arrays. A concrete subclass must supply the site,
 * rating and more-games URLs, and may replace or override the store identifier.
 */
using UnityEngine;

namespace CyraTo.Common {

    public abstract class AdUnitData : MonoBehaviour, IAdUnitData {

        /// <summary>
        /// Serialized private fields are filled in the inspector; nothing in this class assigns
        /// them except the store identifier setter.
        /// </summary>
        [Header("---------------------AdUnitPrice")]
        #region Admob
        [SerializeField]
        private string m_admobBannerLow;
        [SerializeField]
        private string m_admobBannerMedium;
        [SerializeField]
        private string m_admobBannerHigh;
        [Header("---------------------")]
        [SerializeField]
        private string m_admobInterstitialLow;
        [SerializeField]
        private string m_admobInterstitialMedium;
        [SerializeField]
        private string m_admobInterstitialHigh;
        [Header("---------------------")]
        [SerializeField]
        private string m_admobReward;
        #endregion

        [Header("---------------------")]
        #region Facebook
        [SerializeField]
        private string m_facebookBannerLow;
        [SerializeField]
        private string m_facebookBannerMedium;
        [SerializeField]
        private string m_facebookBannerHigh;
        [Header("---------------------")]
        [SerializeField]
        private string m_facebookInterstitialLow;
        [SerializeField]
        private string m_facebookInterstitialMedium;
        [SerializeField]
        private string m_facebookInterstitialHigh;
        #endregion 

        [Header("---------------------")]
        #region UnityAds
        [SerializeField]
        private string m_unityIdAdsStore;
        #endregion

        [Header("---------------------")]
        #region Chartboost
        [SerializeField]
        private string m_chartboostIdApp;
        [SerializeField]
        private string m_chartboostSignature;
        #endregion

        [Header("---------------------")]
        #region Store
        [SerializeField]
        private string m_storeIdentifier;
        #endregion 

        #region Site
        public abstract string GetUrlSite();
        #endregion

        #region Rate
        public abstract string GetUrlRate();
        #endregion

        #region MoreGames
        public abstract string GetUrlMoreGames();
        #endregion

        /// <summary>
        /// Each call builds a new array in low, medium, high order, so index 0 is always the low
        /// tier.
        /// </summary>
        public string[] GetAdmobBanner() {
            return new string[] { m_admobBannerLow, m_admobBannerMedium, m_admobBannerHigh };
        }
        public string[] GetAdmobInterstitial() {
            return new string[] { m_admobInterstitialLow, m_admobInterstitialMedium, m_admobInterstitialHigh };
        }
        public string[] GetAdmobReward() {
            return new string[] { m_admobReward };
        }
        /// <summary>
        /// There is no native unit field, so this always returns a single empty string.
        /// </summary>
        public string[] GetAdmobNative() {
            return new string[] { string.Empty };
        }

        public string[] GetFacebookBanner() {
            return new string[] { m_facebookBannerLow, m_facebookBannerMedium, m_facebookBannerHigh };
        }
        public string[] GetFacebookInterstitial() {
            return new string[] { m_facebookInterstitialLow, m_facebookInterstitialMedium, m_facebookInterstitialHigh };
        }

        public string GetUnityAdsStore() {
            return m_unityIdAdsStore;
        }

        public string GetChartboostIdApp() {
            return m_chartboostIdApp;
        }

        public string GetChartboostSignature() {
            return m_chartboostSignature;
        }

        #region StoreIdentifier
        /// <summary>
        /// Virtual, so a subclass can compute the identifier instead of returning the serialized
        /// field.
        /// </summary>
        public virtual string GetStoreIdentifier() {
            return m_storeIdentifier;
        }

        /// <summary>
        /// Lets a subclass overwrite the inspector value at run time; GetStoreIdentifier then
        /// returns the new value unless it is overridden.
        /// </summary>
        protected void SetStoreIdentifier(string _storeIdentifier) {
            m_storeIdentifier = _storeIdentifier;
        }
        #endregion
    }

}
