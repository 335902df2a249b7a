// Stand-in for the EasyButton touch-button plug-in: its two static events, which the host raises
// with the touched button's name.
public static class EasyButton
{
    public delegate void ButtonHandler(string buttonName);
    public static event ButtonHandler On_ButtonDown;
    public static event ButtonHandler On_ButtonPress;

    /// <summary>The button went down this frame.</summary>
    public static void Down(string buttonName)
    {
        if (On_ButtonDown != null) On_ButtonDown(buttonName);
    }
    /// <summary>The button is held this frame.</summary>
    public static void Press(string buttonName)
    {
        if (On_ButtonPress != null) On_ButtonPress(buttonName);
    }
}
