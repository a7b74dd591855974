// Stand-in for the AdBuddiz ad SDK's binding: the ad service is not rebuilt; showing an ad prints one line.
using System;

public static class AdBuddizBinding
{
    public static void ShowAd() => Console.WriteLine("[AdBuddiz] an ad was shown");
}
