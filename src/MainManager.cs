/*
 * Backs the main menu. It copies saved coins into the coin labels and keeps the mute state and
 * sound buttons in step with the audio key every frame. It also handles the settings, quit, share
 * and link buttons. The controls key picks the steering mode: 0 accelerometer, 1 on-screen
 * buttons, 2 steering wheel. Start only colours the matching button, while the three mode methods
 * also set the RCC_Settings steering flags.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainManager : MonoBehaviour {
	public Text coins_text_Car_Panel;
	public Text coins_text_Level_Panel;
	public GameObject loadingPanel;
	public GameObject SettingsPanel;
	public GameObject QuitPanel;
	public GameObject no_ads_panel;
	public GameObject ads_panel;
	public Color oncolor;
	public Color offcolor;
	public GameObject soundon_btn;
	public GameObject soundoff_btn;
	public Button steering_btn;
	public Button accelerometer_btn;
	public Button control_btn;
	void Start () {
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Time.timeScale = 1;
		// Start fills both coin labels, but Update refreshes only the car panel label.
		coins_text_Car_Panel.text = PlayerPrefs.GetInt("coins").ToString();     
		coins_text_Level_Panel.text=PlayerPrefs.GetInt("coins").ToString();  

						// An unsaved controls key reads 0, so accelerometer shows as chosen. A
						// value outside 0 to 2 leaves all three colours as set in the scene.
						if (PlayerPrefs.GetInt ("controls", 0) == 0) {
								accelerometer_btn.image.color = oncolor;
								steering_btn.image.color = offcolor;
								control_btn.image.color = offcolor;
						}
						if (PlayerPrefs.GetInt ("controls", 0) == 1) {
								accelerometer_btn.image.color = offcolor;
								steering_btn.image.color = offcolor;
								control_btn.image.color = oncolor;
						}
						if (PlayerPrefs.GetInt ("controls", 0) == 2) {
								accelerometer_btn.image.color = offcolor;
								steering_btn.image.color = oncolor;
								control_btn.image.color = offcolor;
						}
		// Asks for one ad 8.4 seconds in when a play_scene_code instance is reachable with
		// ads_bool set, then clears the flag so a later Start skips it.
		if(play_scene_code.instance != null && play_scene_code.instance.ads_bool) {
			Invoke("ads", 8.4f);
			play_scene_code.instance.ads_bool =false;
		}
	}

	public void PLoicyLINK ()
	{
		Application.OpenURL("https://privacy.example/policy");

	}
	public void PolicyDecline ()
	{
		Application.Quit ();
	}

	void Update()
	{
		
		coins_text_Car_Panel.text=PlayerPrefs.GetInt("coins").ToString();     
			 // coin update

		if (PlayerPrefs.GetInt ("audio") == 0) {
			// The sound buttons are set from the audio key each frame, so a change made anywhere
			// shows here.
			AudioListener.volume = 1f;
			soundon_btn.SetActive (true);
			soundoff_btn.SetActive (false);

		}
		if (PlayerPrefs.GetInt ("audio") == 1) {
			AudioListener.volume = 0f;
			soundon_btn.SetActive (false);
			soundoff_btn.SetActive (true);
		}


		}

	public void Quit ()
	{
		QuitPanel.SetActive(true);
	}

	public void QuitYes ()
	{
		Application.Quit ();
	}

	public void QuitNo ()
	{
		QuitPanel.SetActive(false);
	}

	/// <summary>
	/// Stores 1, which Update reads as muted. From the next frame the volume is 0 and soundoff_btn
	/// shows instead, so the SetActive calls here last only until then.
	/// </summary>
	public void soundon ()
	{

		soundon_btn.SetActive (true);
		soundoff_btn.SetActive (false);
		PlayerPrefs.SetInt ("audio", 1);
	}

	/// <summary>
	/// Stores 0, the unmuted state; next frame Update restores full volume and swaps the buttons
	/// back.
	/// </summary>
	public void soundoff ()
	{
		soundon_btn.SetActive (false);
		soundoff_btn.SetActive (true);
		PlayerPrefs.SetInt ("audio", 0);
	}
						
	public void Settings ()
	{
		SettingsPanel.SetActive(true);
		Invoke("ads",0.3f);
	}

	public void SettingsClosed ()
	{
		SettingsPanel.SetActive(false);
	}


	public void ads ()
	{
		AdsPlugin.Instance.ShowAd();
	}

	public void share ()
	{
		SocialNetworks.ShareURL (" 4x4 Extreme Offroad Racing Legend ","https://store.example/apps/offroad-racing-legend");
	}

	public void more ()
	{
		Application.OpenURL ("https://store.example/developer/studio");
	}

	public void rate ()
	{
		Application.OpenURL ("https://store.example/apps/offroad-racing-legend");
	}


	/// <summary>
	/// Saves the mode for the next Start and also sets RCC_Settings now, so the choice applies at
	/// once.
	/// </summary>
	public void Accelerometer ()
	{
		PlayerPrefs.SetInt ("controls", 0);
		RCC_Settings.Instance.useAccelerometerForSteering = true;
		RCC_Settings.Instance.useSteeringWheelForSteering = false;

		accelerometer_btn.image.color = oncolor;
		steering_btn.image.color = offcolor;
		control_btn.image.color = offcolor;

	}
	public void ControlButtons()
	{
		PlayerPrefs.SetInt ("controls", 1);
		RCC_Settings.Instance.useAccelerometerForSteering = false;
		RCC_Settings.Instance.useSteeringWheelForSteering = false;	
		accelerometer_btn.image.color = offcolor;
		steering_btn.image.color = offcolor;
		control_btn.image.color = oncolor;
	}
	public void Steering ()
	{
		PlayerPrefs.SetInt ("controls", 2);
		RCC_Settings.Instance.useAccelerometerForSteering = false;
		RCC_Settings.Instance.useSteeringWheelForSteering = true;	
		accelerometer_btn.image.color = offcolor;
		steering_btn.image.color = oncolor;
		control_btn.image.color = offcolor;
	}

	public void no_ads_avail_close()
	{
		no_ads_panel.SetActive(false);
		
	}
	public void ads_avail_close()
	{
		ads_panel.SetActive(false);
	}
		}
