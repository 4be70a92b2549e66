/*
 * Reward event data holding the reward's Type name and numeric Amount, both settable after
 * construction.
 */
namespace GoogleMobileAds.Api
{
    public class Reward : System.EventArgs
    {
        public Reward()
        {
        }

        public string Type
        {
            get;
            set; 
        }

        public double Amount
        {
            get;
            set;
        }
    }
}
