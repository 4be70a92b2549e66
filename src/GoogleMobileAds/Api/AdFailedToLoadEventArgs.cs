/*
 * Ad-failed-to-load event data, carrying a settable Message text describing the failure.
 */
using System;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public AdFailedToLoadEventArgs()
        {
        }

        public string Message
        {
            get;
            set;
        }
    }
}
