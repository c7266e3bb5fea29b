// Stand-in for Google Mobile Ads (GoogleMobileAds.Api, AdMob): the full-screen ad; the game only
// declares a field of this type, so it has no members.
namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
    }
}
