// Stand-in for the Flurry analytics plug-in: no analytics service here; each call is printed.
using System.Collections.Generic;
using UnityEngine;

namespace KHD
{
    public class FlurryAnalytics
    {
        public static FlurryAnalytics Instance { get; } = new FlurryAnalytics();

        public void SetAppVersion(string appVersion) => Debug.Log("[Flurry] App version: " + appVersion);

        public void StartSession(string iOSApiKey, string androidApiKey, bool sendErrorsToFlurry)
        {
            Debug.Log("[Flurry] Session: iOS key " + iOSApiKey + ", Android key " + androidApiKey);
        }
    }

    public static class FlurryAnalyticsAndroid
    {
        public static void LogPayment(string productName, string productId, int quantity, double price, string currency,
            string transactionId, Dictionary<string, string> parameters)
        {
            Debug.Log("[Flurry] Payment: " + productName + " (" + productId + ") x" + quantity + " " + price + " " + currency
                + " transaction " + transactionId);
        }
    }
}
