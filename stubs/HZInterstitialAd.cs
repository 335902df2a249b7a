// Stand-in for the interstitial-ad network's plug-in: it keeps the tags shown and shows nothing.
using System.Collections.Generic;

public static class HZInterstitialAd
{
    public static List<string> shown = new List<string>();

    public static void show(string tag)
    {
        shown.Add(tag);
    }
}
