// Stands in for the licence server that Authen.IsFeatureLicensed and GetFeatureExpiryDate ask:
// no feature is licensed here, and no licence has an expiry date.
using System;

namespace LicenseServerStub
{
    public static class LicenseServer
    {
        public static bool IsFeatureLicensed(string feature)
        {
            return false;
        }

        public static DateTime? GetFeatureExpiryDate(string feature)
        {
            return null;
        }
    }
}
