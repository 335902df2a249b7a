// Stand-in for the display-ad network's plug-in: it keeps a record of its calls and shows nothing.
using System.Collections.Generic;

public static class AdController
{
    public const string TYPE_DISPLAY = "display";
    public static List<string> calls = new List<string>();

    public static void initAdWithSectionId(string sectionId, string type)
    {
        calls.Add("init " + sectionId + " " + type);
    }
    public static void loadAd()
    {
        calls.Add("load");
    }
}
