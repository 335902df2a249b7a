/*
 * Runs one hunting level. Start reads the saved level number to set how many deer must be killed
 * and the time limit. Update counts whole game seconds and checks for completion, and OnGUI draws
 * the deer counter and timer and switches to the passed, failed or pause screens. Touch buttons
 * reach it through EasyButton events: fire and zoom go to the player's GunHanddle, and left/right
 * presses slide the player parent along z. DeerMovement writes DeerKilled and LevelFailed, and
 * OnGUI reacts to these flags by setting Time.timeScale. runsound picks which of this object's two
 * AudioSources is enabled.
 */
using UnityEngine;
using System.Collections;

public class ButtonScript : MonoBehaviour
{
    /// <summary>
    /// Time.time at which the next whole second is counted; Update adds one to TotalSeconds and
    /// moves this one second ahead each time it is reached.
    /// </summary>
    public float gameSecond = 1;
    private GunHanddle gunHandle;
    private GameObject playerParent, player;
    public float speed;
    /// <summary>
    /// DeerKilled is raised by DeerMovement on each bullet hit and compared with TotalDeer in
    /// Update to finish the level.
    /// </summary>
    public int DeerKilled=0, bulletsFired = 0;
    public float score;
    GUIStyle myStyle = new GUIStyle();
    public Texture2D background;
    public Texture2D pauseDialogueBox,PassedDialogueBox,FailedDialogueBox,DeerPlaceHolder,TimePlaceHolder;
    /// <summary>
    /// Elapsed game seconds, the basis for the timer text, the time-limit check and the score.
    /// </summary>
    public int TotalSeconds;
    public float seconds;
    public float minutes;
    public string time,secondOne,minutesOne;
    public float secondsTwo;
    public string secondsTwoText;
    public float minutesTwo;
    public string minutesTwoText;
    public string timeTwo;
    /// <summary>
    /// LevelCompleted is set by LevelCompletedWait. LevelFailed is set by OnGUI on timeout, or by
    /// DeerMovement when a deer escapes in levels 1-5. pause is set by the Pausebtn button.
    /// </summary>
    public bool LevelFailed=false, LevelCompleted=false,pause=false;
    public Font myfont;
    public GameObject Zoom,Fire;
    public GameObject RightButton,RightDisable,LeftButton,LeftDisable;
    public GameObject Pausebtn,PauseResume,PauseManu;
    public GameObject passedMenu,passedNext,PassedRetry;
    public GameObject FailedMenu,FailedRetry;
    /// <summary>
    /// Half-width of the z range the player may slide across; Start adds and subtracts it from the
    /// starting z to get the two locks.
    /// </summary>
    public float movementposition;
    public float positionplayer;
    public float positionLeftlock,positionRightlock;
    public int currentMission=0;
    public AudioSource[] audioArray;
    public int TotalDeer,TotalTime;
    /// <summary>
    /// 1 enables the first AudioSource and 2 enables the second; any other value, such as the 6
    /// forced when the Sound preference is 2, leaves both as they last were.
    /// </summary>
    public int runsound;
    private Ads _ads;

    void Awake()
    {
        // Awake runs before any Start, so the Ads component is in place before ShowInterstitialAds
        // can be called.
        _ads = GameObject.FindGameObjectWithTag("AdsGameObject").GetComponent<Ads>();
    }
    void Start()
    {
        if (GoogleAnalytics.instance)
        {
            GoogleAnalytics.instance.LogScreen("Game Play");
        }
        currentMission = 0;
        runsound = 1;
        // Update indexes elements 0 and 1, so this object needs at least two AudioSources, in that
        // component order.
        audioArray = this.gameObject.GetComponents<AudioSource>();
        DeerKilled = 0;
        score = 0;
        bulletsFired = 0;
        playerParent = GameObject.FindGameObjectWithTag("PlayerParent");
        gunHandle = playerParent.transform.FindChild("Player").gameObject.GetComponent<GunHanddle>();
        // Example: start z 100 and movementposition 20 give a left lock of 120 and a right lock of
        // 80; the left button moves +z and the right button moves -z.
        positionLeftlock = playerParent.transform.position.z + movementposition;
        positionRightlock = playerParent.transform.position.z - movementposition;
        // Levels 1-5 get a 2000 s limit and no timer on screen, because OnGUI draws the timer only
        // for missions above 5. Levels 6-10 have real limits. Any other saved value leaves
        // TotalDeer and TotalTime at their inspector values.
        currentMission = PlayerPrefs.GetInt("level");
        switch (currentMission)
        {
            case 1:
                TotalDeer = 1;
                TotalTime = 2000;
                break;
            case 2:
                TotalDeer = 1;
                TotalTime = 2000;
                break;
            case 3:
                TotalDeer = 2;
                TotalTime = 2000;
                break;
            case 4:
                TotalDeer = 3;
                TotalTime = 2000;
                break;
            case 5:
                TotalDeer = 4;
                TotalTime = 2000;
                break;
            case 6:
                TotalDeer = 1;
                TotalTime = 60;
                break;
            case 7:
                TotalDeer = 2;
                TotalTime = 90;
                break;
            case 8:
                TotalDeer = 3;
                TotalTime = 120;
                break;
            case 9:
                TotalDeer = 7;
                TotalTime = 240;
                break;
            case 10:
                TotalDeer = 10;
                TotalTime = 300;
                break;
        }
    }
    #region EventHandlers
    void OnEnable()
    {
        // EasyButton's events are static, so the handlers are added here and removed in both
        // OnDisable and OnDestroy; otherwise they would keep calling a disabled or destroyed
        // instance.
        EasyButton.On_ButtonDown += On_ButtonDown;
        EasyButton.On_ButtonPress += On_ButtonPress;
    }
    void onModuleFailedEvent()
    {

        loadDisplayAd();
    }

    /// <summary>
    /// Initialises AdController with a section id and the display type, then loads an ad. It is
    /// used by the Escape key, pause and menu buttons.
    /// </summary>
    private void loadDisplayAd()
    {
        AdController.initAdWithSectionId("YOUR_SECTION_ID", AdController.TYPE_DISPLAY);
        AdController.loadAd();
    }
    #endregion
    /*Update*/
   
    void Update()
    {
        // Escape is the Android back key in Unity. It loads a display ad and returns to the
        // LevelSelection scene.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            loadDisplayAd();
            Application.LoadLevel("LevelSelection");
        }
       

        if (runsound == 1)
        {
            audioArray[0].enabled = true;
            audioArray[1].enabled = false;
        }
        if (runsound == 2)
        {
            audioArray[0].enabled = false;
            audioArray[1].enabled = true;
        }

        // When the Sound preference is 2, runsound is forced to 6, which matches neither branch
        // above. A value set elsewhere since the last frame is still applied once, because those
        // branches run first.
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
        }
        if (PlayerPrefs.GetInt("Sound") == 2)
        {
            runsound = 6;
        }
        positionplayer = playerParent.transform.position.z;
        // Time.time is scaled time, so while timeScale is 0 (pause or an end screen) TotalSeconds
        // stops growing.
        if (gameSecond <= Time.time)
        {
            TotalSeconds++;
            gameSecond = Time.time + 1;
        }

        // Swaps each arrow button for its disabled image at the locks. At exactly a lock both
        // tests pass and the later one wins, so at z equal to positionLeftlock the left button
        // stays enabled.
        if (!LevelFailed && !LevelCompleted && !pause)
        {
            if (playerParent.transform.position.z >= positionLeftlock)
            {
                LeftButton.SetActive(false);
                LeftDisable.SetActive(true);
            }
            if (playerParent.transform.position.z <= positionLeftlock)
            {
                LeftButton.SetActive(true);
                LeftDisable.SetActive(false);
            }
            if (playerParent.transform.position.z <= positionRightlock)
            {
                RightButton.SetActive(false);
                RightDisable.SetActive(true);
            }
            if (playerParent.transform.position.z >= positionRightlock)
            {
                RightButton.SetActive(true);
                RightDisable.SetActive(false);
            }
        }

        // This stays true once the quota is met, so a LevelCompletedWait is started on every later
        // frame. Each one sets LevelCompleted two seconds later.
        if (TotalDeer <= DeerKilled)
        {
            runsound = 1;
            StartCoroutine(LevelCompletedWait());
        }
    }

    IEnumerator LevelCompletedWait()
    {
        // WaitForSeconds counts scaled time, so it does not finish while timeScale is 0.
        yield return new WaitForSeconds(2);
        LevelCompleted = true;
    }
    void OnDisable()
    {
        EasyButton.On_ButtonDown -= On_ButtonDown;
        EasyButton.On_ButtonPress -= On_ButtonPress;
    }

    void OnDestroy()
    {
        EasyButton.On_ButtonDown -= On_ButtonDown;
        EasyButton.On_ButtonPress -= On_ButtonPress;

    }

    /*Buttons CallBacks*/
    void On_ButtonDown(string buttonName)
    {
        // Button names must match the names of the EasyButton objects exactly. The checks are
        // independent ifs, and a name matches at most one of them.
        if (buttonName == "Fire Button")
        {
            // Switches the audio to the second source on the next Update.
            runsound = 2;
           gunHandle.Shoot();

        }
        if (buttonName == "Zoom Button")
        {
           gunHandle.Zoom();

        }
        if (buttonName == "Pausebtn")
        {
            // Only sets the flag; OnGUI then freezes time, hides the controls and shows the pause
            // dialog.
            loadDisplayAd();
            pause = true;
        }
        if (buttonName == "PauseResume")
        {
            // Both the enabled and disabled arrow images are turned on here, and Update's lock
            // checks pick one per side on the next frame.
            HZInterstitialAd.show("default");
            pause = false;
            Time.timeScale = 1;
            Zoom.SetActive(true);
            Fire.SetActive(true);
            RightButton.SetActive(true);
            RightDisable.SetActive(true);
            LeftButton.SetActive(true);
            LeftDisable.SetActive(true);
            Pausebtn.SetActive(true);
        }
        if (buttonName == "PauseMenu")
        {
            HZInterstitialAd.show("default");
            Time.timeScale = 1;
            pause = false;
            Zoom.SetActive(true);
            Fire.SetActive(true);
            RightButton.SetActive(true);
            RightDisable.SetActive(true);
            LeftButton.SetActive(true);
            LeftDisable.SetActive(true);
            Pausebtn.SetActive(true);
            // timeScale persists across scene loads, so it is restored to 1 before leaving a
            // paused game.
            Application.LoadLevel("MainManu");
        }
        if (buttonName == "PassedMenu")
        {
            loadDisplayAd();
            Application.LoadLevel("MainManu");
        }
        if (buttonName == "PassedNext")
        {
                HZInterstitialAd.show("default");
                Application.LoadLevel("LevelSelection");
        }
        if (buttonName == "PassedRetry")
        {
            HZInterstitialAd.show("default");
            // Reloads the Level1 scene; the mission number still saved in PlayerPrefs decides the
            // rules again in Start.
            Application.LoadLevel("Level1");

        }
        if (buttonName == "FailedMenu")
        { 
            loadDisplayAd();
            Application.LoadLevel("MainManu");
        }
        if (buttonName == "FailedRetry")
        {
            HZInterstitialAd.show("default");
            Application.LoadLevel("Level1");
        }
    }

    void On_ButtonPress(string buttonName)
    {
        if (buttonName == "Right Button")
        {
            // On_ButtonPress fires on every frame the button is held. Scaling by deltaTime makes
            // speed units per second, and at timeScale 0 the player does not move.
            playerParent.transform.Translate(0, 0, -speed * Time.deltaTime);
        }
        if (buttonName == "Left Button")
        {
            playerParent.transform.Translate(0, 0, speed * Time.deltaTime);
        }
    }

    public void ShowInterstitialAds()
    {
        // Requests an interstitial only when Ads reports the free version.
        if (_ads.IsFreeVersion)
            _ads.RequestInterstitialAd();
    }
    void OnGUI()
    {
        myStyle.font = myfont;
        myStyle.fontSize = 20;
            myStyle.normal.textColor = new Color(255, 255, 255,255);

            // Example: TotalSeconds 125 gives seconds 5 ("05") and, by integer division, minutes 2
            // ("02"), so time is "02:05". A TotalTime of 90 gives timeTwo "01:30".
            seconds = TotalSeconds % 60;
            if (seconds <= 9)
            {
                secondOne = "0"+seconds.ToString();
            }
            else
            {
                secondOne = seconds.ToString();
            }
            minutes = TotalSeconds / 60;
            if (minutes <= 9)
            {
                minutesOne = "0" + minutes.ToString();
            }
            else
            {
                minutesOne = minutes.ToString();
            }
            time = minutesOne + ":" + secondOne;
            secondsTwo = TotalTime % 60;
            if (secondsTwo <= 9)
            {
                secondsTwoText = "0" + secondsTwo.ToString();
            }
            else
            {
                secondsTwoText = secondsTwo.ToString();
            }
            minutesTwo = TotalTime / 60;
            if (minutesTwo <= 9)
            {
                minutesTwoText = "0" + minutesTwo.ToString();
            }
            else
            {
                minutesTwoText = minutesTwo.ToString();
            }
            timeTwo = minutesTwoText + ":" + secondsTwoText;
            // The timeout is checked in OnGUI, on every GUI event, rather than in Update. Missions
            // 1-5 only fail this way after 2000 seconds.
            if(TotalSeconds>TotalTime)
            {
                runsound = 1;
                LevelFailed=true;
            }
            if (currentMission > 5)
            {
                GUI.DrawTexture(new Rect(Screen.width * 0f, Screen.height * .19f, Screen.width * 0.22f, Screen.height * 0.08f), TimePlaceHolder);
                GUI.Label(new Rect(Screen.width * 0.062f, Screen.height * 0.21f, Screen.width * 0.3f, Screen.height * 0.2f), time, myStyle);
                GUI.Label(new Rect(Screen.width * 0.14f, Screen.height * 0.21f, Screen.width * 0.3f, Screen.height * 0.2f), timeTwo, myStyle);
            }
            // The deer counter shows kills and quota side by side and is drawn in every state,
            // under any overlay drawn later.
            GUI.DrawTexture(new Rect(Screen.width * 0f, Screen.height * .1f, Screen.width * 0.22f, Screen.height * 0.08f), DeerPlaceHolder);
            GUI.Label(new Rect(Screen.width * 0.085f, Screen.height * 0.12f, Screen.width * 0.3f, Screen.height * 0.2f), "" + DeerKilled, myStyle);
            GUI.Label(new Rect(Screen.width * 0.165f, Screen.height * 0.12f, Screen.width * 0.3f, Screen.height * 0.2f), TotalDeer.ToString(), myStyle);
            if (LevelCompleted)
            {
                // Unlocks the next mission: mission 3 writes 1 to the key "level4". This repeats
                // on every OnGUI call while the level is complete.
                PlayerPrefs.SetInt("level" + (currentMission + 1).ToString(), 1);
                // Integer arithmetic on the counters. Example: 3 deer, TotalSeconds 100, mission
                // 3: 100 / 6000 is 0, so the score is 150 * 25 * 3 = 11250.
                score = Mathf.Floor((DeerKilled * 50) + (100 / (TotalSeconds * 60))) * 25 * currentMission;
                // Freezes physics and scaled time; Update and OnGUI keep running, so the end
                // screen stays live.
                Time.timeScale = 0;
                Zoom.SetActive(false);
                Fire.SetActive(false);
                RightButton.SetActive(false);
                RightDisable.SetActive(false);
                LeftButton.SetActive(false);
                LeftDisable.SetActive(false);
                Pausebtn.SetActive(false);
                passedMenu.SetActive(true);
                passedNext.SetActive(true);
                PassedRetry.SetActive(true);
                // The full-screen background is drawn before the dialog so it sits behind it.
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), background);
                GUI.DrawTexture(new Rect(Screen.width * 0.3f, Screen.height * 0.18f, Screen.width * 0.43f, Screen.height * 0.7f), PassedDialogueBox);
                GUI.Label(new Rect(Screen.width * 0.37f, Screen.height * 0.50f, Screen.width * 0.3f, Screen.height * 0.2f), "Deer Killed:\t\t" + DeerKilled, myStyle);
                GUI.Label(new Rect(Screen.width * 0.37f, Screen.height * 0.55f, Screen.width * 0.3f, Screen.height * 0.2f), "Time Elapsed:\t" + time + " mins", myStyle);
                GUI.Label(new Rect(Screen.width * 0.37f, Screen.height * 0.6f, Screen.width * 0.3f, Screen.height * 0.2f), "Total Score:\t\t\t" + (int)score, myStyle);
            }
            else
            {
                passedMenu.SetActive(false);
                passedNext.SetActive(false);
                PassedRetry.SetActive(false);
            }
            if (LevelFailed)
            {
                runsound = 1;
                // The failure branch scores the same way but writes no unlock key.
                score = Mathf.Floor((DeerKilled * 50) + (100 / (TotalSeconds * 60))) * 25 * currentMission;
                Time.timeScale = 0;
                Zoom.SetActive(false);
                Fire.SetActive(false);
                RightButton.SetActive(false);
                RightDisable.SetActive(false);
                LeftButton.SetActive(false);
                LeftDisable.SetActive(false);
                Pausebtn.SetActive(false);
                FailedMenu.SetActive(true);
                FailedRetry.SetActive(true);
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), background);
                GUI.DrawTexture(new Rect(Screen.width * 0.3f, Screen.height * 0.18f, Screen.width * 0.43f, Screen.height * 0.7f), FailedDialogueBox);
                GUI.Label(new Rect(Screen.width * 0.37f, Screen.height * 0.50f, Screen.width * 0.3f, Screen.height * 0.2f), "Deer Killed:\t\t" + DeerKilled, myStyle);
                GUI.Label(new Rect(Screen.width * 0.37f, Screen.height * 0.55f, Screen.width * 0.3f, Screen.height * 0.2f), "Time Elapsed:\t" + time+ " mins" , myStyle);
                GUI.Label(new Rect(Screen.width * 0.37f, Screen.height * 0.6f, Screen.width * 0.3f, Screen.height * 0.2f), "Total Score:\t\t\t" + (int)score, myStyle);
            }
            else
            {
                FailedMenu.SetActive(false);
                FailedRetry.SetActive(false);
            }

            if (pause)
            {
                runsound = 1;
                // Pause uses the same freeze and hides the same controls as the end screens, then
                // shows the resume and menu buttons.
                Time.timeScale = 0;
                Zoom.SetActive(false);
                Fire.SetActive(false);
                RightButton.SetActive(false);
                RightDisable.SetActive(false);
                LeftButton.SetActive(false);
                LeftDisable.SetActive(false);
                Pausebtn.SetActive(false);
                PauseResume.SetActive(true);
                PauseManu.SetActive(true);
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), background);
                GUI.DrawTexture(new Rect(Screen.width * 0.35f, Screen.height * 0.3f, Screen.width * 0.3f, Screen.height * 0.43f), pauseDialogueBox);
            }
            else
            {
                PauseResume.SetActive(false);
                PauseManu.SetActive(false);
            }
            // Only when no overlay is active does OnGUI restore normal time, so the three freezing
            // branches above take effect.
            if (!LevelCompleted && !LevelFailed && !pause)
            {
                Time.timeScale = 1;
            }
    }

}
