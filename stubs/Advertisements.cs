// Stand-in for the ad service (UnityEngine.Advertisements): no ad network here. Initialize sets it
// up, it is ready from then on, and Show prints that an ad was shown.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool initialized;

        public static void Initialize(string gameId)
        {
            initialized = true;
        }

        public static bool IsReady()
        {
            return initialized;
        }

        public static void Show()
        {
            Console.WriteLine("ad shown");
        }
    }
}
