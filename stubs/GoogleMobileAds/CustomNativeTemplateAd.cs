// Stand-in for Google Mobile Ads' CustomNativeTemplateAd; the project only names the type.
namespace GoogleMobileAds.Api
{
    public class CustomNativeTemplateAd { }
}
