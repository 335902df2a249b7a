// The start: `dotnet run --project example -- MISSION [DEER]` builds the level and runs it on
// commands read from standard input, one a line, printing the frame after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

class Program
{
    static void Main(string[] args)
    {
        // With the invariant culture, "wait 1.5" parses and the 0.00 formats print with a dot on
        // any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // The deer count defaults to 3; a missing or non-numeric mission argument throws before
        // any input is read.
        Level.Build(int.Parse(args[0]), args.Length > 1 ? int.Parse(args[1]) : 3);
        Print();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // "hold Left Button 1" splits into four words: the last is the seconds, and the middle
            // two are joined again as "Left Button".
            string[] words = line.Trim().Split(' ');
            // This is everything after the command word, so press takes button names with spaces,
            // such as "press Fire Button".
            string rest = string.Join(" ", words.Skip(1));
            float number;
            int n;
            Console.WriteLine("> " + line);
            if (words[0] == "wait" && float.TryParse(rest, out number))
                Level.Wait(number);
            else if (words[0] == "press" && rest != "")
                Level.Press(rest);
            else if (words[0] == "hold" && words.Length > 2 && float.TryParse(words.Last(), out number))
                Level.Hold(string.Join(" ", words.Skip(1).Take(words.Length - 2)), number);
            else if (words[0] == "hit" && int.TryParse(rest, out n) && n >= 1 && n <= Level.deer.Count)
            {
                // The range check above keeps n within the deer list, so Hit cannot index past it.
                if (!Level.Hit(n)) Console.WriteLine("no bullet to hit with");
            }
            else if (words[0] == "escape")
                Level.Escape();
            else if (words[0] == "pref" && words.Length == 3 && int.TryParse(words[2], out n))
                PlayerPrefs.SetInt(words[1], n);
            else if (words[0] == "ads")
                Level.general.ShowInterstitialAds();
            else if (words[0] == "share")
                Level.sharing.ShareScoreOnFB();
            else
            {
                Console.WriteLine("unknown command: " + line);
                // An unknown or malformed command prints no frame state.
                continue;
            }
            Print();
        }
    }

    /// <summary>
    /// Reports the state after the last frame; the drawn line comes from the latest OnGUI pass
    /// only, since each frame clears the GUI records before OnGUI.
    /// </summary>
    static void Print()
    {
        ButtonScript g = Level.general;
        Console.WriteLine("time " + Time.time.ToString("0.00") + ", timeScale " + Time.timeScale + ", seconds counted " + g.TotalSeconds);
        // Texture names are shown in brackets after the labels, and tabs in the labels become
        // spaces.
        Console.WriteLine("drawn: " + string.Join(" | ", GUI.labels.Concat(GUI.textures.Select(t => "[" + t + "]"))).Replace("\t", " "));
        Console.WriteLine("player z " + g.positionplayer.ToString("0.00") + ", field of view " + Camera.main.fieldOfView
            + ", buttons: " + string.Join(", ", Level.buttons.Where(b => b.activeSelf).Select(b => b.name)));
        for (int i = 0; i < Level.deer.Count; i++)
        {
            DeerMovement d = Level.deer[i];
            Vector3 p = d.transform.position;
            // !d uses the Object bool conversion, so a destroyed deer shows as removed before its
            // dead flag is read.
            Console.WriteLine("deer " + (i + 1) + " at " + p.x.ToString("0.0") + ", " + p.z.ToString("0.0") + ", " + d.animation.playing
                + ", " + (!d ? "removed" : d.dead ? "dead" : "alive"));
        }
        // The track shows 1, 2, 12 or nothing, depending on which sources are enabled.
        Console.WriteLine("sound: track " + (g.audioArray[0].enabled ? "1" : "") + (g.audioArray[1].enabled ? "2" : "")
            + ", level loaded " + Application.loadedLevelName + ", URL " + Application.openedURL);
        // Only load calls count as display ads; init calls are left out.
        Console.WriteLine("display ads " + AdController.calls.Count(c => c == "load") + ", interstitials " + HZInterstitialAd.shown.Count
            + ", screens " + string.Join(", ", GoogleAnalytics.instance.screens));
        Console.WriteLine("prefs " + string.Join(", ", PlayerPrefs.values.Select(p => p.Key + "=" + p.Value)));
    }
}
