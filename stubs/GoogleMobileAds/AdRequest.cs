// Stand-in for Google Mobile Ads (GoogleMobileAds.Api, AdMob): an ad request and its builder; the
// request only keeps its test devices.
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        private readonly List<string> testDevices;

        private AdRequest(List<string> testDevices)
        {
            this.testDevices = testDevices;
        }

        public class Builder
        {
            private readonly List<string> testDevices = new List<string>();

            public Builder AddTestDevice(string deviceId)
            {
                testDevices.Add(deviceId);
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest(new List<string>(testDevices));
            }
        }
    }
}
