/*
 * Builds a Facebook feed-dialog URL from the public fields and opens it with Application.OpenURL.
 * Spaces in Name, Caption and Description are written as %20, while AppID, Link and Picture are
 * inserted unchanged.
 */
using UnityEngine;

public class FacebookSharing : MonoBehaviour
{
    public string AppID = "YOUR_FACEBOOK_APP_ID";
    public string Link = "https://play.google.com/store/apps/details?id=com.example.app&" +
        "hl=en";
    public string Picture = "http://images.example/icon.png";
    public string Name = "Deer Hunting Challenge";
    public string Caption = "Adventure on its peak";
    public string Description = "Enjoy fun, free games! Challenge yourself or share with friends. Fun and easy-to-use game.";

    public void ShareScoreOnFB()
    {
        Application.OpenURL("https://www.facebook.com/dialog/feed?app_id=" + AppID + "&link=" + Link
                                          + "&picture=" + Picture + "&name=" + ReplaceSpace(Name) + "&caption=" + ReplaceSpace(Caption) 
                                          + "&description=" + ReplaceSpace(Description) + "&redirect_uri=https://facebook.com/");
    }
    private string ReplaceSpace(string val)
    {
        // Only spaces are encoded; all other characters pass through as they are.
        return val.Replace(" ", "%20");
    }
}
