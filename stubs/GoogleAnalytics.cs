// Stand-in for the analytics plug-in: a component that keeps the screen names logged, sends nothing.
using UnityEngine;
using System.Collections.Generic;

public class GoogleAnalytics : MonoBehaviour
{
    public static GoogleAnalytics instance;
    public List<string> screens = new List<string>();

    void Awake()
    {
        instance = this;
    }
    public void LogScreen(string name)
    {
        screens.Add(name);
    }
}
