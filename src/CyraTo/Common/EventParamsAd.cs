/*
 * Event arguments naming the ad network, ad type and unit index behind a notifier event; all three
 * are set once in the constructor.
 */
using System;

namespace CyraTo.Common {

    public class EventParamsAd : EventArgs {

        private AdUnitNetwork m_adUnitNetwork;
        private AdUnitType m_adUnitType;
        private int m_adUnitIndex;

        public EventParamsAd(int _adUnitNetwork, AdUnitType _adUnitType, int _adUnitIndex) {
            // The network arrives as an int and is cast without a range check, so an unknown
            // number is kept as an unnamed enum value.
            m_adUnitNetwork = (AdUnitNetwork)_adUnitNetwork;
            m_adUnitType = _adUnitType;
            m_adUnitIndex = _adUnitIndex;
        }

        public AdUnitNetwork s_adUnitNetwork {
            get { return m_adUnitNetwork; }
            private set { m_adUnitNetwork = value; }
        }

        public AdUnitType s_adUnitType {
            get { return m_adUnitType; }
            private set { m_adUnitType = value; }
        }

        public int s_adUnitIndex {
            get { return m_adUnitIndex; }
            private set { m_adUnitIndex = value; }
        }
    }

}
