// Stand-in for Google Mobile Ads (GoogleMobileAds.Api, AdMob): start-up of the SDK; nothing to set up.
namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
        }
    }
}
