/*
 * Runs the in-level IMGUI for a driving level. It draws the driving control buttons, a countdown
 * and a chances label, and full-screen dialogs for level complete, failure and pause. Each OnGUI
 * pass first derives the remaining time, then draws the controls, then the dialogs, so any dialog
 * is drawn over the controls. The static flags levelCompleted and isCrashed pick the dialog,
 * together with the instance field isPaused. These flags are set by the level-complete trigger, by
 * Crashed() from other scripts, or by the timer running out. Progress and coins go to PlayerPrefs,
 * and the dialog buttons reload the scene or load scene 0.
 */
using UnityEngine;
using System;

public class GameGUI : MonoBehaviour {

    /// <summary>
    /// Start overwrites this with 5 on every level load, so the 3 here is only seen before the
    /// first Start runs.
    /// </summary>
    public static int Chances = 3;
    /// <summary>
    /// Level time limit in seconds; DialogGUI treats reaching it as a crash.
    /// </summary>
    public static double timeDuration = 300;
    public static bool woodcrashed = true;
    /// <summary>
    /// Set in Start to the newest GameGUI, so it refers to the instance of the scene loaded last.
    /// </summary>
    public static GameGUI instance;

    
    
    public GUIStyle Race;
    public GUIStyle Revers;
    public GUIStyle Handbreake;
    public GUIStyle Left;
    public GUIStyle Right;
    public GUIStyle Horn;

    public GUIStyle PausedButtonStyle;
    public GUIStyle labels;
    Texture2D timer_bg;
    /// <summary>
    /// Static, so the value outlives a scene reload; Awake clears it, together with isCrashed, for
    /// each new load.
    /// </summary>
    public static bool levelCompleted;
    public static bool isCrashed;
    public static bool UnityOnGS = true;
    public static bool UnityOnGO = true;

    private enum eDialogs
    {
        Success,
        Crashed,
        TimeOver,
        Paused,
        Resapawn
    }
	bool isPaused;
    double elapsedTime;
    double remainingTime;
    /// <summary>
    /// Set when the level completes and when Next leaves for scene 0; Next clears it again when it
    /// reloads the level. Awake does not reset it.
    /// </summary>
    public static bool unlevel = false;
    Texture2D levelCompleted_texture; 
    Texture2D levelFailedTexture;   
    Texture2D LevelPausedTexture;    
    Texture2D RespawnDialogTexture;
    public GUIStyle LevelsButtonStyle;
    public GUIStyle RestartButtonStyle;
    public GUIStyle NextButtonStyle;
    public GUIStyle ResumeButtonStyle;
    public GUIStyle RespawnButtonStyle;
    public GUIStyle WatchVedioButtonStyle;
    /// <summary>
    /// Lets the pause ads fire only on the first pause of each scene load; a reload builds a new
    /// instance, which starts it at true again.
    /// </summary>
    bool isPausedads = true;
   public AudioClip horn;
   public AudioClip breaksound;
   /// <summary>
   /// Guards the one-time progress unlock and coin award on completion; the crash branch also
   /// clears it.
   /// </summary>
   bool isads=true;
    // Awake is called when the script instance is being loaded.
    void Awake()
    {
        // This only seeds elapsedTime. DialogGUI overwrites it every GUI pass while play is running.
        elapsedTime = Time.time;
        levelCompleted=false;
        isPaused=false;
        isCrashed=false;
        AudioListener.pause=false;
    }
	void Start()
	{

       
        AdsManager.Instance.ShowBannerAtTop();
        instance = this;
        RCCCarControllerV2.showMobileControllerChangerButtons = true;
        // Time.timeScale is global and the dialogs set it to 0, so it must be restored here, or a
        // level reloaded from a dialog would stay frozen.
        Time.timeScale=1;
        isads = true;
        Chances = 5;
        // Label font scales with screen width: at 1920 pixels wide, (int)(1920 × 0.018) = 34.
        labels.fontSize = (int)(Screen.width * 0.018f);
        labels.normal.textColor = Color.white;        
        // Resources.Load with an as cast gives null when the asset is missing or of another type,
        // so a wrong path leaves the field or style background null without an error.
        horn = Resources.Load("sound/horn") as AudioClip;
        breaksound = Resources.Load("sound/breaksound") as AudioClip;


        PausedButtonStyle.normal.background = Resources.Load("gameplay/pause-off") as Texture2D;
        PausedButtonStyle.hover.background = Resources.Load("gameplay/pause-off") as Texture2D;
        PausedButtonStyle.active.background = Resources.Load("gameplay/pause-off") as Texture2D;

        timer_bg = Resources.Load("gameplay/time") as Texture2D;





        // Each control style shows its off texture normally and the on texture when hovered or
        // pressed.
        Race.normal.background = Resources.Load("gameplay/accel-off") as Texture2D;
        Race.hover.background = Resources.Load("gameplay/accel-on") as Texture2D;
        Race.active.background = Resources.Load("gameplay/accel-on") as Texture2D;

        
        Revers.normal.background = Resources.Load("gameplay/reverse-off") as Texture2D;
        Revers.hover.background = Resources.Load("gameplay/reverse-on") as Texture2D;
        Revers.active.background = Resources.Load("gameplay/reverse-on") as Texture2D;

        Handbreake.normal.background = Resources.Load("gameplay/hdn") as Texture2D;
        Handbreake.hover.background = Resources.Load("gameplay/hdh") as Texture2D;
        Handbreake.active.background = Resources.Load("gameplay/hdh") as Texture2D;

        Left.normal.background = Resources.Load("gameplay/left-off") as Texture2D;
        Left.hover.background = Resources.Load("gameplay/left-on") as Texture2D;
        Left.active.background = Resources.Load("gameplay/left-on") as Texture2D;

        Right.normal.background = Resources.Load("gameplay/Right-off") as Texture2D;
        Right.hover.background = Resources.Load("gameplay/Right-on") as Texture2D;
        Right.active.background = Resources.Load("gameplay/Right-on") as Texture2D;

        Horn.normal.background = Resources.Load("gameplay/horn") as Texture2D;
        Horn.hover.background = Resources.Load("gameplay/Horn-Hover") as Texture2D;
        Horn.active.background = Resources.Load("gameplay/Horn-Hover") as Texture2D;

       // Frames drawn full screen behind the dialog buttons in ShowDialog.
       levelCompleted_texture = Resources.Load("gameplay/level-cmplted-frame") as Texture2D;  
       levelFailedTexture = Resources.Load("gameplay/failed-frame") as Texture2D;
		LevelPausedTexture = Resources.Load("gameplay/pause-menu-frame") as Texture2D;
        RespawnDialogTexture = Resources.Load("gameplay/Respawn-frame") as Texture2D;


        LevelsButtonStyle.normal.background = Resources.Load("gameplay/main-menu-btn-off") as Texture2D;
        LevelsButtonStyle.hover.background = Resources.Load("gameplay/main-menu-btn-on") as Texture2D;
        LevelsButtonStyle.active.background = Resources.Load("gameplay/main-menu-btn-on") as Texture2D;

        RestartButtonStyle.normal.background = Resources.Load("gameplay/restart-btn-off") as Texture2D;
        RestartButtonStyle.hover.background = Resources.Load("gameplay/restart-btn-on") as Texture2D;
        RestartButtonStyle.active.background = Resources.Load("gameplay/restart-btn-on") as Texture2D;

        NextButtonStyle.normal.background = Resources.Load("gameplay/next-btn-off") as Texture2D;
        NextButtonStyle.hover.background = Resources.Load("gameplay/next-btn-on") as Texture2D;
        NextButtonStyle.active.background = Resources.Load("gameplay/next-btn-on") as Texture2D;

        ResumeButtonStyle.normal.background = Resources.Load("gameplay/resume-btn-off") as Texture2D;
        ResumeButtonStyle.hover.background = Resources.Load("gameplay/resume-btn-on") as Texture2D;
        ResumeButtonStyle.active.background = Resources.Load("gameplay/resume-btn-on") as Texture2D;

        RespawnButtonStyle.normal.background = Resources.Load("gameplay/Respawn-btn-off") as Texture2D;
        RespawnButtonStyle.hover.background = Resources.Load("gameplay/Respawn-btn-on") as Texture2D;
        RespawnButtonStyle.active.background = Resources.Load("gameplay/Respawn-btn-on") as Texture2D;

        WatchVedioButtonStyle.normal.background = Resources.Load("gameplay/Vedio-btn-off") as Texture2D;
        WatchVedioButtonStyle.hover.background = Resources.Load("gameplay/Vedio-btn-on") as Texture2D;
        WatchVedioButtonStyle.active.background = Resources.Load("gameplay/Vedio-btn-on") as Texture2D;


	}
	
    void Update()
    {
	}
	/// <summary>
	/// Fires only with a collider on this object. Completion waits one second through Invoke, which
	/// looks up levelcomplete by name, so renaming that method stops completion without a compile
	/// error. Invoke counts scaled time.
	/// </summary>
	void OnTriggerEnter(Collider other)
		{
			if (other.gameObject.tag == "levelcomplete") {
            Invoke("levelcomplete", 1.0F);
			}
		}
        void levelcomplete()

        {
            levelCompleted = true;
            unlevel = true;
        }
        

	/// <summary>
	/// Called by other scripts; the failure dialog appears on the next GUI pass unless the level is
	/// already complete, since completion takes priority.
	/// </summary>
	public void Crashed()
    {
        isCrashed=true;
    }
	void OnGUI()        
	{
        // remainingTime is only written here, so the countdown shown lags elapsedTime by one
        // OnGUI pass. With timeDuration 300 and elapsedTime 42.5, the label shows (int)257.5 =
        // 257 seconds.
        remainingTime = timeDuration - elapsedTime;
        GameplayGui();
        DialogGUI();

        
	}
    public void delay()
    {
        Rewarded.show = true;
    }
	public void GameplayGui()
	{
		// Rects are fractions of the screen, so the layout scales: on 1920×1080 this button sits
		// at x 1728, y 680.4 and is 134.4 by 280.8.
		if (GUI.Button (new Rect (Screen.width * 0.9f, Screen.height * 0.63f, Screen.width * 0.07f, Screen.height*0.26f), string.Empty, Race)) {
				}

		if (GUI.Button (new Rect (Screen.width * 0.75f, Screen.height * 0.68f, Screen.width * 0.08f, Screen.height * 0.2f), string.Empty, Revers)) {
			
				}

        // GetString returns an empty string for a missing key, so the steering buttons only appear
        // once Steering has been stored as "button".
        if (PlayerPrefs.GetString("Steering").Equals("button"))
        {
            if (GUI.Button(new Rect(Screen.width * 0.01f, Screen.height * 0.69f, Screen.width * 0.09f, Screen.height * 0.16f), string.Empty, Left))
            {
                    }
            if (GUI.Button(new Rect(Screen.width * 0.12f, Screen.height * 0.69f, Screen.width * 0.09f, Screen.height * 0.16f), string.Empty, Right))
            {

                    }

        }

        if (GUI.Button(new Rect(Screen.width * 0.01f, Screen.height * 0.4f, Screen.width * 0.07f, Screen.height * 0.12f), string.Empty, Horn))
        {
   		}

            if (GUI.Button(new Rect(Screen.width * 0.89f, Screen.height * 0.4f, Screen.width * 0.08f, Screen.height * 0.14f), string.Empty, Handbreake))
            {
   			}
        // The two frames sit behind the labels DialogGUI draws later: the time label at 0.19 of
        // the height over the first, the chances label at 0.275 over the second.
        GUI.DrawTexture(new Rect(0.01f * Screen.width, 0.175f * Screen.height, 0.16f * Screen.width, 0.07f * Screen.height), timer_bg);
        GUI.DrawTexture(new Rect(0.01f * Screen.width, 0.26f * Screen.height, 0.16f * Screen.width, 0.07f * Screen.height), timer_bg);

		// Setting isPaused makes DialogGUI stop the clock and show the pause dialog in this same
		// pass, since it runs right after.
		if (GUI.Button (new Rect (0.01f * Screen.width, 0.01f * Screen.height, 0.08f * Screen.width, 0.125f * Screen.height), string.Empty, PausedButtonStyle)) {
				isPaused = true;    
		}
		
	}

    private void DialogGUI()
    {
        if (!levelCompleted && !isCrashed && !isPaused)
        {
            // elapsedTime holds the seconds since level load plus one. It freezes once
            // the level ends, the car crashes or the game pauses, so the shown time stops too.
            elapsedTime = Time.timeSinceLevelLoad+1.0F;
               
        }

       // Reaching the limit is handled as a crash, so running out of time shows the crash dialog
       // and hides both labels. With timeDuration 300, a level that has run 299 seconds gives
       // elapsedTime 300, which is not below 300.
       if (elapsedTime < timeDuration)
       {
          
            GUI.Box(new Rect(0.025f * Screen.width,0.275f * Screen.height, 0.2f * Screen.width, 0.022f * Screen.height), "Chances:  " + Chances, labels);
            GUI.Box(new Rect(0.025f * Screen.width, 0.19f * Screen.height, 0.2f * Screen.width, 0.022f * Screen.height), "Time:  " + TimerFormat.FormatTime((int)remainingTime), labels);

       }
       else
       {
           isCrashed = true;  
	   
       }
	   
        // This block runs on every OnGUI call while the level is complete, even after a crash,
        // because completion takes priority. The unlock and the coin award are guarded by isads.
        if (levelCompleted)
               {   
                Time.timeScale = 0;
                AudioListener.pause=true;
                
                // Unlocking only moves forward, and only while UnlockedLevel is below 8. With
                // level 3 and UnlockedLevel 2, UnlockedLevel becomes 4. Replaying level 1 leaves
                // it unchanged. isads holds it to once per scene load, before Next raises "level".
                if (isads && PlayerPrefs.GetInt("UnlockedLevel") < PlayerPrefs.GetInt("level") + 1 && PlayerPrefs.GetInt("UnlockedLevel") <8)
                {
                    PlayerPrefs.SetInt("UnlockedLevel", PlayerPrefs.GetInt("level") + 1);
                    PlayerPrefs.Save();
                }
                if (isads)
                {
                    // The award is Controller2.woodfall added to the stored TOTALCOINS, which
                    // GetInt reads as 0 while the key is missing.
                    PlayerPrefs.SetInt("TOTALCOINS", PlayerPrefs.GetInt("TOTALCOINS") + Controller2.woodfall);
                    PlayerPrefs.Save();
                    isads = false;
                }
                ShowDialog(eDialogs.Success);
              }   
		    
         
        // Crash is checked only without completion, so the success and crash dialogs never draw
        // together.
        if (!levelCompleted && isCrashed)
        {       
            Time.timeScale = 0;
            AudioListener.pause=true;
            // Clearing isads here also blocks the unlock and coin award should completion be set
            // after a crash.
            if (isads)
            {
                
                isads = false;
            }
            ShowDialog(eDialogs.Crashed);
        }
        
        
        // Pause only shows with no other dialog up. Because isPaused stays set across passes,
        // isPausedads limits the ad calls to the first such pass.
        if((isPaused && !levelCompleted && !isCrashed))
        {
            Time.timeScale = 0;
            AudioListener.pause = true;
            if (isPausedads)
            {
                AdsManager.Instance.HideBanner();
                AdsManager.Instance.ShowUnityAdd();
                isPausedads = false;
            }
			ShowDialog(eDialogs.Paused);
        }


				
       

    }
    /// <summary>
    /// Called on each OnGUI pass while its state holds, so it redraws the frame and buttons every
    /// pass; a button returns true only on the pass it is clicked.
    /// </summary>
    private void ShowDialog(eDialogs dialog)
    {
        
        if (dialog == eDialogs.Success)
		{
            AdsManager.Instance.ShowUnityAddAndAdmob();
            AdsManager.Instance.HideBanner();
            RCCCarControllerV2.showMobileControllerChangerButtons = false;
            // The button rects below use the same screen fractions as this full-screen frame, so
            // they stay lined up with it at any resolution.
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), levelCompleted_texture);
            if (GUI.Button(new Rect(Screen.width * 0.625f, Screen.height * 0.48f, Screen.width * 0.19f, Screen.height * 0.15f), string.Empty, LevelsButtonStyle))
            {
                Application.LoadLevel(0);
            }

            if (GUI.Button(new Rect(Screen.width * 0.4f, Screen.height * 0.48f, Screen.width * 0.19f, Screen.height * 0.15f), string.Empty, RestartButtonStyle))
            {
                // delay is called before the reload, as the new scene destroys this component
                // and would drop a pending Invoke on it.
                delay();
                Application.LoadLevel(Application.loadedLevelName);
            }

                // The stored level rises to at most 8: from 7 it becomes 8 and the same scene
                // index reloads; at 8 the game loads scene 0 and unlevel stays true.
                if (GUI.Button(new Rect(Screen.width * 0.175f, Screen.height * 0.48f, Screen.width * 0.19f, Screen.height * 0.15f), string.Empty, NextButtonStyle))
                {
                        unlevel = true;
                        if (PlayerPrefs.GetInt("level") < 8)
                        {
                            PlayerPrefs.SetInt("level", PlayerPrefs.GetInt("level") + 1);
                            PlayerPrefs.Save();
                            unlevel = false;
                            Application.LoadLevel(Application.loadedLevel);
                        }
                        else
                        {
                            Application.LoadLevel(0);
                        }
                   
                }
		}
        else if (dialog == eDialogs.Crashed)
        {
            AdsManager.Instance.HideBanner();
            AdsManager.Instance.ShowInterstitial();
            RCCCarControllerV2.showMobileControllerChangerButtons = false;
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), levelFailedTexture);
            if (GUI.Button(new Rect(Screen.width * 0.275f, Screen.height * 0.48f, Screen.width * 0.19f, Screen.height * 0.15f), string.Empty, RestartButtonStyle))
            {
                delay();
                Application.LoadLevel(Application.loadedLevelName);
            }
            if (GUI.Button(new Rect(Screen.width * 0.525f, Screen.height * 0.48f, Screen.width * 0.19f, Screen.height * 0.15f), string.Empty, LevelsButtonStyle))
            {
                Application.LoadLevel(0);
            }

        }
		
		 else if (dialog == eDialogs.TimeOver)
		{
            AdsManager.Instance.HideBanner();
            AdsManager.Instance.ShowInterstitial();
            RCCCarControllerV2.showMobileControllerChangerButtons = false;
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), levelFailedTexture);
            if (GUI.Button(new Rect(Screen.width * 0.275f, Screen.height * 0.48f, Screen.width * 0.19f, Screen.height * 0.15f), string.Empty, RestartButtonStyle))
            {
                delay();
                Application.LoadLevel(Application.loadedLevelName);
            }

            if (GUI.Button(new Rect(Screen.width * 0.525f, Screen.height * 0.48f, Screen.width * 0.19f, Screen.height * 0.15f), string.Empty, LevelsButtonStyle))
            {
                Application.LoadLevel(0);
            }

		}
		else if (dialog == eDialogs.Paused)
		{
            RCCCarControllerV2.showMobileControllerChangerButtons = false;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), LevelPausedTexture);
            if (GUI.Button(new Rect(Screen.width * 0.175f, Screen.height * 0.48f, Screen.width * 0.19f, Screen.height * 0.15f), string.Empty, ResumeButtonStyle))
            {
                    // Resume undoes what the pause branch set: with isPaused false, DialogGUI
                    // updates elapsedTime again and stops drawing this dialog.
                    isPaused = false;
                    isPausedads = false;
                    Time.timeScale = 1;
                    RCCCarControllerV2.showMobileControllerChangerButtons = true;
                    AudioListener.pause = false;

              }
            if (GUI.Button(new Rect(Screen.width * 0.4f, Screen.height * 0.48f, Screen.width * 0.19f, Screen.height * 0.15f), string.Empty, RestartButtonStyle))
                {
					
                    // Reloading runs Awake and Start again, which reset the flags, the time scale
                    // and the audio pause.
                    Application.LoadLevel(Application.loadedLevelName);              
                }
               
                if (GUI.Button(new Rect(Screen.width * 0.625f, Screen.height * 0.48f, Screen.width * 0.19f, Screen.height * 0.15f), string.Empty, LevelsButtonStyle))
                {
                    Application.LoadLevel(0);
                }

		}
    }
    

}
