/*
 * Runs the level list. Start hides the lock over every level whose index is at most the saved
 * unlocked_levels, and labels the levels below it as passed. Picking a level saves level_num,
 * shows the loading panel and an ad, and four seconds later loads the level1 scene, where
 * play_scene_code reads level_num.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
public class LevelSelect : MonoBehaviour {
public  int level_num;
	public GameObject loadingPanel;
public static LevelSelect instace;
public GameObject[] levlock;
public Text[] rewarded_text;
public Text coins_text_Level_Panel;
	void Start () {
		Time.timeScale = 1;

		for (int i = 0; i < levlock.Length; i++) {
			// Example with unlocked_levels at 3: levels 0 to 3 are open and levels 4 and up stay
			// locked. An unsaved key reads 0, so only level 0 opens.
			if (i <= PlayerPrefs.GetInt("unlocked_levels")) {
				levlock[i].SetActive(false);
			}
			else if (i > PlayerPrefs.GetInt("unlocked_levels")) {
				levlock[i].SetActive(true);
			}
		}

		for (int i = 0; i < rewarded_text.Length; i++)
		{
			// With unlocked_levels at 3, levels 0 to 2 show pass and level 3 shows 500, the reward
			// that LevelClear pays on a first clear.
			if (i < PlayerPrefs.GetInt("unlocked_levels")) {
				rewarded_text[i].text = "pass";
			}
			else
			{
			rewarded_text[i].text = 500.ToString();
			}
		}
		
		print(PlayerPrefs.GetInt("level_num")+"     "+PlayerPrefs.GetInt("unlocked_levels"));

	}
	
	
	void Update () 
	{
		coins_text_Level_Panel.text=PlayerPrefs.GetInt("coins").ToString();  

		if (PlayerPrefs.GetInt ("audio") == 0) {
			AudioListener.volume = 1f;
		}
		if (PlayerPrefs.GetInt ("audio") == 1) {
			AudioListener.volume = 0f;
		}
	
		}
	
	public void LevelSelection(int level)
	{
		AudioScript.instanceOfAudioScript.playButtonClickSound();
		loadingPanel.SetActive(true);
		PlayerPrefs.SetInt("level_num",level);  
		


		// Shows one ad right away; the one asked for at 4.3 seconds never shows, as the scene load
		// at 4 seconds drops this object first.
		AdsPlugin.Instance.ShowAd();
		Invoke("ads", 4.3f);

		Debug.Log("ads 0.2f Level Selection");
		Invoke("LevelSelectionMain", 4f);
	
	}

	public void LevelSelectionMain()
	{
		SceneManager.LoadScene("level1");
	}
	public void ads()
	{
		AdsPlugin.Instance.ShowAd();
	}

	public void BackBtn ()
	{
		SceneManager.LoadScene("Car Selection");	               // wapis Car_Selection may
	}

	public void game1 ()
	{
		Application.OpenURL("https://store.example/apps/more-game-1");
	}

	public void game2 ()
	{
		Application.OpenURL("https://store.example/apps/more-game-2");
	}

	public void game3 ()
	{
		Application.OpenURL("https://store.example/apps/more-game-3");
	}

}
