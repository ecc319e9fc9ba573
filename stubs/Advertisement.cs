// Stand-in for Unity Ads: an ad is always ready, and showing one prints "Unity ad".
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady()
        {
            return true;
        }

        public static void Show()
        {
            Console.WriteLine("Unity ad");
        }
    }
}
