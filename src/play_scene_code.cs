/*
 * Runs one level of the play scene. Start reads level_num and selectedCar from PlayerPrefs, turns
 * on that car and level, moves the car to the level's starting point and loads its time limit.
 * Update counts that time down and can fail the level when it runs out. LevelClear, LevelFailed
 * and LevelPause show their panels, ask for an ad, then freeze time; Resume and the scene loads
 * undo the freeze. The static instance lets other scripts such as DeathPoint end the level.
 */
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;


public class play_scene_code : MonoBehaviour {
    public static play_scene_code instance;
    RCC_CarControllerV3 carController;

    public GameObject[] levels_objects;
    public GameObject[] cars ;
    public GameObject ControllerCanvas;
    public GameObject ControllerCanvas1;
    public GameObject gameIn_canvas;
    public GameObject LevelClearPanel;
    public GameObject LevelFailedPanel;
    public GameObject PausePanel;
    public GameObject no_ads_panel;
    public GameObject ads_panel;
    public GameObject next_btn;
    public Text RemainingTime;
	public Text complete_misions_num_text;
    public Text reward_text;
	public Text fail_misions_num_text;
    public Text coin_win_panel_text;
    public Text coin_lose_panel_text;      
    public Text curnt_misoin_text;
    /// <summary>
    /// Time limit in seconds for each level, indexed by level_num; it needs one entry per level.
    /// </summary>
    public  float[] time;
    private float remainingtime;
	public GameObject skip_btn;
	/// <summary>
	/// One object per level, indexed by level_num; Skip turns off the entry for the current level.
	/// </summary>
	public GameObject[] CameraFollow;
	public bool skip_btn_bool;
		public Image time_img;
		public GameObject Maincanvas;
	public  int displayMinutes;
    public  int displaySeconds;
    public  int displayFractionSeconds;
    public  string Timer_text;
    public bool lightbool;
    public bool ads_bool;
   
    private int showads;
    void Start ()
    {      
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		instance = this;
        gameIn_canvas.SetActive(true);

        Time.timeScale = 1;

        int  level = PlayerPrefs.GetInt("level_num");           

        // level_num counts from 0, so level 0 is labelled 1.
        curnt_misoin_text.text = (level + 1).ToString();

        // Every pass turns on the same car, the one at the saved selectedCar index; the other cars
        // keep their scene state.
        for (int i = 0; i < cars.Length; i++)
        {
            cars[PlayerPrefs.GetInt("selectedCar")].SetActive(true);
        }

        for (int i = 0; i < levels_objects.Length; i++)
        {
            print(level + "getvalue");
            // Only the entry equal to level_num is switched on. Its start point is found by name
            // after the level object is enabled, so level 3 needs an active object named
            // startingPoint3.
            if (i == level)
            {
                levels_objects[level].SetActive(true);
                cars[PlayerPrefs.GetInt("selectedCar")].transform.position = GameObject.Find("startingPoint" + level).transform.position;
                cars[PlayerPrefs.GetInt("selectedCar")].transform.rotation = GameObject.Find("startingPoint" + level).transform.rotation;
                remainingtime = time[i];
            }

        }
	}

    void Update()
    {
        remainingtime -= Time.deltaTime;
        RemainingTime.text = timer_label(remainingtime);
	// The countdown runs from the start but only fails the level once skip_btn_bool is set by
	// Skip, and only once.
	if (skip_btn_bool)
		{
		if(remainingtime <= 0)
		{
			skip_btn_bool = false;
			LevelFailed();
		}
	}

       if (PlayerPrefs.GetInt ("audio") == 0) {
			AudioListener.volume = 1f;
		}
		if (PlayerPrefs.GetInt ("audio") == 1) {
			AudioListener.volume = 0f;
		}


        coin_win_panel_text.text = PlayerPrefs.GetInt("coins").ToString();
        coin_lose_panel_text.text = PlayerPrefs.GetInt("coins").ToString();
    }
	
	public void Skip ()
	{
		CameraFollow[PlayerPrefs.GetInt("level_num")].SetActive(false);
		skip_btn.SetActive (false);
		// Restarts the countdown from the saved level's time.
		remainingtime = time [PlayerPrefs.GetInt("level_num")];
		skip_btn_bool = true;
			time_img.gameObject.SetActive (true);
			Maincanvas.SetActive(true);
		gameIn_canvas.SetActive(false);
	}
    public void ads()
    {

       AdsPlugin.Instance.ShowAd();

    }


    public void heyzapads()
    {
        AdsPlugin.Instance.ShowAd();
    }
    public void LevelClear()
    {
        ControllerCanvas.SetActive(false);
        ControllerCanvas1.SetActive(false);
        gameIn_canvas.SetActive(true);
        LevelClearPanel.SetActive(true);
        LevelFailedPanel.SetActive(false);
        PausePanel.SetActive(false);
        // level_num 19 is the last of the 20 levels counted in the mission labels, so no next
        // button is offered there.
        if (PlayerPrefs.GetInt("level_num") >=19)
        {
            next_btn.SetActive(false);
        }
        // A level not passed before opens the next one and pays its reward of 500.
        if (PlayerPrefs.GetInt("level_num") >= PlayerPrefs.GetInt("unlocked_levels"))
        {
            // Example: with unlocked_levels at 2, clearing level 2 stores 3 and adds 500 coins,
            // while replaying level 1 changes neither.
            PlayerPrefs.SetInt("unlocked_levels", PlayerPrefs.GetInt("level_num") + 1);
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 500);
        }
        misions_complete_number();
        rewared_money();
        // Invoke follows scaled time, so the ad at 0.2 seconds runs before LevelPauseAds sets the
        // time scale to 0 at 0.5 seconds.
        Invoke("ads", 0.2f);
        Invoke("LevelPauseAds", 0.5f);
    }

    public void LevelFailed()
    {
        ControllerCanvas.SetActive(false);
        ControllerCanvas1.SetActive(false);
        gameIn_canvas.SetActive(true);
        LevelClearPanel.SetActive(false);
        LevelFailedPanel.SetActive(true);
        PausePanel.SetActive(false);
        misions_complete_no_failed_panel();
        Invoke("ads", 0.2f);
        Invoke("LevelPauseAds", 0.5f);
    }

    public void LevelPause()
    {
       
		ControllerCanvas.SetActive(false);
		ControllerCanvas1.SetActive(false);
		gameIn_canvas.SetActive(true);
		LevelClearPanel.SetActive(false);
		LevelFailedPanel.SetActive(false);
		PausePanel.SetActive(true);
		Invoke("heyzapads", 0.2f);
		Invoke("LevelPauseAds", 0.5f);
    }

    public void LevelPauseAds()
    {
        Time.timeScale = 0;
    }

    public void MainMenu()
    {
        SceneManager.LoadScene(0);
        ControllerCanvas.SetActive(false);
        ControllerCanvas1.SetActive(false);
    }
    public void level_selection()
    {
        SceneManager.LoadScene(2);
    }

    public void Resume()
    {
        ControllerCanvas.SetActive(true);
        ControllerCanvas1.SetActive(true);
        LevelClearPanel.SetActive(false);
        LevelFailedPanel.SetActive(false);
        PausePanel.SetActive(false);
        Time.timeScale = 1;
    }

    public void Restart()
    {
        // Reloads build scene 1, where Start sets up the same saved level and car again; the time
        // scale goes back to 1 so the new scene does not start frozen.
        SceneManager.LoadScene(1);                
		Time.timeScale = 1;

    }



    /// <summary>
    /// Example: 75.5 seconds gives 1 minute, 15 seconds and 50 hundredths, so the label reads
    /// 01:15:50. The int cast applies before the division, so minutes and seconds use whole seconds
    /// and only the fraction uses the full value.
    /// </summary>
    public string timer_label(float timerCounter)
    {
        displayMinutes = (int)timerCounter / 60;
        displaySeconds = (int)timerCounter % 60;
        displayFractionSeconds = (int)((timerCounter * 100) % 100);
        Timer_text = string.Format("{0:00}:{1:00}:{2:00}", displayMinutes, displaySeconds, displayFractionSeconds);
        return Timer_text;
    }

		public void misions_complete_number()
  {
    
    // unlocked_levels serves as the count of cleared levels, read after LevelClear has raised it,
    // out of a fixed 20.
    complete_misions_num_text.text=PlayerPrefs.GetInt("unlocked_levels")  + " / 20";
  }
		public void misions_complete_no_failed_panel()
		{
			fail_misions_num_text.text=PlayerPrefs.GetInt("unlocked_levels")  + " / 20";
		}
  public void rewared_money()
  {
    reward_text.text = 500 + "";
  }

    public void QuitYes()
    {
        Application.Quit();
    }

    public void more()
    {
        Application.OpenURL("https://store.example/developer/studio");
    }


    public void lights_on_off()
    {
        if (lightbool == false)
        {
            lightbool = true;

        }
        else if (lightbool == true)
        {
            lightbool = false;

        }
       
    }

    public void no_ads_avail_close()
    {
        no_ads_panel.SetActive(false);

    }
    public void ads_avail_close()
    {
        ads_panel.SetActive(false);
    }

    /// <summary>
    /// Raises level_num and reloads the current scene, whose Start builds the next level and resets
    /// the time scale that LevelClear froze.
    /// </summary>
    public void next_level()
    {
        PlayerPrefs.SetInt("level_num", PlayerPrefs.GetInt("level_num") + 1);
		Application.LoadLevel (Application.loadedLevel);
    }
}
