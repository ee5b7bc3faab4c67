// Stand-in for the ConsoliAds ad SDK: it shows no ad; it writes one line naming each call and its placement.
using System;

public class ConsoliAds
{
    public static ConsoliAds Instance { get; } = new ConsoliAds();

    public void ShowBanner(int placement) => Console.WriteLine("ConsoliAds ShowBanner " + placement);

    public void HideBanner() => Console.WriteLine("ConsoliAds HideBanner");

    public void ShowInterstitial(int placement) => Console.WriteLine("ConsoliAds ShowInterstitial " + placement);
}

namespace ConsoliDLL
{
}
