// The host's part that Unity plays: builds the level as its scene holds it and delivers touches,
// keys and contacts. Scenes are not written; textures and the font are blank placeholders.
using System.Collections.Generic;
using UnityEngine;

public static class Level
{
    /// <summary>
    /// Seconds per frame at timeScale 1; Wait, Hold and the tests advance time in multiples of it,
    /// so one second is 50 frames.
    /// </summary>
    public const float Step = 0.02f;
    public static ButtonScript general;
    public static FacebookSharing sharing;
    /// <summary>
    /// Every button object in the order Button made it; Print lists the active ones and the tests
    /// look them up by name.
    /// </summary>
    public static List<GameObject> buttons = new List<GameObject>();
    /// <summary>
    /// Deer in creation order, so deer n, counted from 1, is at index n - 1 for Hit and the
    /// commands.
    /// </summary>
    public static List<DeerMovement> deer = new List<DeerMovement>();

    /// <summary>Sets the "level" preference to the mission, builds the scene and runs one frame.</summary>
    public static void Build(int mission, int deerCount)
    {
        Engine.NewScene();
        // These records are static and NewScene leaves them alone, so they are cleared here by
        // hand.
        AdController.calls.Clear();
        HZInterstitialAd.shown.Clear();
        buttons.Clear();
        deer.Clear();
        // This is set after NewScene, which clears all prefs, so the scripts see the mission when
        // the frame at the end runs their Start.
        PlayerPrefs.SetInt("level", mission);
        Tagged("AdsGameObject", "AdsGameObject").AddComponent<Ads>();
        new GameObject("GoogleAnalytics").AddComponent<GoogleAnalytics>();
        // Camera.main finds the camera through the MainCamera tag.
        Tagged("Main Camera", "MainCamera").AddComponent<Camera>();
        GameObject player = new GameObject("Player");
        player.transform.parent = Tagged("PlayerParent", "PlayerParent").transform;
        player.AddComponent<GunHanddle>();
        new GameObject("M24_Gun").AddComponent<Gun>();
        new GameObject("DeerSpawner").AddComponent<SpawnerStartLevel>();
        // These are marker points on the ground plane at y 0, given as x and z.
        At("DeerSpawnermMid", 300, 450);
        At("SurvivalPointOne", 200, 500);
        At("SurvivalPointTwo", 350, 250);

        GameObject script = Tagged("GeneralScript", "GeneralScript");
        // There are two audio sources; Print reports audioArray[0] and [1] as tracks 1 and 2.
        script.AddComponent<AudioSource>();
        script.AddComponent<AudioSource>();
        sharing = script.AddComponent<FacebookSharing>();
        general = script.AddComponent<ButtonScript>();
        // These are starting values; mission setup may replace them, as mission 3 ends with
        // TotalDeer 2 and TotalTime 2000.
        general.speed = 5;
        general.movementposition = 3;
        general.TotalDeer = 5;
        general.TotalTime = 600;
        // Only the names matter, since GUI.DrawTexture records a texture by its name.
        general.myfont = new Font();
        general.background = new Texture2D { name = "background" };
        general.pauseDialogueBox = new Texture2D { name = "pauseDialogueBox" };
        general.PassedDialogueBox = new Texture2D { name = "PassedDialogueBox" };
        general.FailedDialogueBox = new Texture2D { name = "FailedDialogueBox" };
        general.DeerPlaceHolder = new Texture2D { name = "DeerPlaceHolder" };
        general.TimePlaceHolder = new Texture2D { name = "TimePlaceHolder" };
        // Besides making the object, Button adds it to buttons for the active-button listing.
        general.Zoom = Button("Zoom Button");
        general.Fire = Button("Fire Button");
        general.RightButton = Button("Right Button");
        general.RightDisable = Button("Right Disable");
        general.LeftButton = Button("Left Button");
        general.LeftDisable = Button("Left Disable");
        general.Pausebtn = Button("Pausebtn");
        general.PauseResume = Button("PauseResume");
        general.PauseManu = Button("PauseMenu");
        general.passedMenu = Button("PassedMenu");
        general.passedNext = Button("PassedNext");
        general.PassedRetry = Button("PassedRetry");
        general.FailedMenu = Button("FailedMenu");
        general.FailedRetry = Button("FailedRetry");

        // The deer are staggered 10 units apart on both axes, so deer 2 stands at 260, 340.
        for (int i = 1; i <= deerCount; i++)
        {
            GameObject d = At("Deer" + i, 240 + 10 * i, 320 + 10 * i);
            d.AddComponent<Animation>();
            d.AddComponent<Rigidbody>();
            DeerMovement m = d.AddComponent<DeerMovement>();
            // Myself is set after AddComponent has already sent Awake, so it is ready only from
            // Start on, which the closing frame runs.
            m.Myself = d.transform;
            deer.Add(m);
        }
        // This one frame runs every Start, so the level is set up when Build returns.
        Engine.Frame(Step);
    }

    /// <summary>Frames of Step seconds for that long.</summary>
    public static void Wait(float seconds)
    {
        // Taking off half a step absorbs float drift: Wait(1) runs t from 0 to 0.98, which is 50
        // frames, and stops when t is about 1.0, even if that lands just under 1.
        for (float t = 0; t < seconds - Step / 2; t += Step) Engine.Frame(Step);
    }
    /// <summary>The button goes down, then one frame.</summary>
    public static void Press(string buttonName)
    {
        // Down raises On_ButtonDown at once, before the frame, and the frame then lets Update and
        // OnGUI show the result.
        EasyButton.Down(buttonName);
        Engine.Frame(Step);
    }
    /// <summary>The button is held every frame for that long.</summary>
    public static void Hold(string buttonName, float seconds)
    {
        for (float t = 0; t < seconds - Step / 2; t += Step)
        {
            // The press is raised once per frame, ahead of that frame's Update.
            EasyButton.Press(buttonName);
            Engine.Frame(Step);
        }
    }
    /// <summary>The newest bullet touches deer n, as the physics would report; false with no bullet.</summary>
    public static bool Hit(int n)
    {
        // objects is in creation order and removed objects leave it, so FindLast gives the newest
        // bullet still in the scene.
        GameObject bullet = Engine.objects.FindLast(o => o.tag == "Bullet");
        if (bullet == null) return false;
        // The deer's own handler decides what the hit does; a deer already removed gets nothing,
        // because SendMessage skips destroyed objects.
        deer[n - 1].gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = bullet });
        return true;
    }
    /// <summary>The Escape key, down for one frame.</summary>
    public static void Escape()
    {
        // The frame step clears keyDown at its end, so the key counts as down for exactly this
        // frame.
        Input.keyDown = KeyCode.Escape;
        Engine.Frame(Step);
    }

    static GameObject Tagged(string name, string tag)
    {
        GameObject o = new GameObject(name);
        o.tag = tag;
        return o;
    }
    static GameObject At(string name, float x, float z)
    {
        GameObject o = new GameObject(name);
        o.transform.position = new Vector3(x, 0, z);
        return o;
    }
    static GameObject Button(string name)
    {
        GameObject o = new GameObject(name);
        buttons.Add(o);
        return o;
    }
}
