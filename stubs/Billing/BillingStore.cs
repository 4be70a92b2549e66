// Stand-in for the app store's billing service (in-app purchases). It answers every purchase unpaid:
// the purchase is refused. Only the tests (through InternalsVisibleTo) can make it answer paid.
using System;

namespace Billing
{
    public static class BillingStore
    {
        internal static bool s_isPaid;

        public static void Purchase(string _productId, Action<string> _onPurchased, Action<string, string> _onFailed)
        {
            if (s_isPaid)
                _onPurchased(_productId);
            else
                _onFailed(_productId, "PaymentDeclined");
        }
    }
}
