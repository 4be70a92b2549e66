/*
 * Custom native ad event data, carrying the CustomNativeTemplateAd the event refers to.
 */
using System;

namespace GoogleMobileAds.Api
{
    public class CustomNativeEventArgs : EventArgs
    {
        public CustomNativeEventArgs()
        {
        }

        public CustomNativeTemplateAd nativeAd
        {
            get;
            set;
        }
    }
}
