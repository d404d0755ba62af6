// Stand-in for the AdBuddiz ad SDK's Unity binding: it shows no ad, it prints that one was asked for.
using System;

public class AdBuddizBinding
{
    public static void ShowAd()
    {
        Console.WriteLine("AdBuddiz: an ad is shown");
    }
}
