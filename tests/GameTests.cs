/*
 * Drives the game through Player. Each test writes saved preferences to a temporary file, starts
 * the player on it, and feeds it named actions and timed waits. It then inspects scene objects,
 * saved preferences, engine globals and the printed output. Start and Level reset the shared
 * static state before each run, and Do captures only what its own actions print, so checks on ads,
 * links or scene loads see just that slice. PlayerPrefs, Time, AudioListener and
 * play_scene_code.instance are static, so each test restarts the player before it checks anything.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Tests of what a player does in the game, each driven through the player's actions on a saved game.
public class GameTests {
	/// <summary>
	/// These are the tints of a selected (green) and unselected (grey) steering button. They are
	/// compared exactly, so any change to the game's tints breaks the steering checks.
	/// </summary>
	static readonly Color on = new Color (0, 1, 0, 1), off = new Color (0.5f, 0.5f, 0.5f, 1);

	// Starts the player afresh on the saved values given ("key=value ..."), then runs the actions.
	static string Start (string prefs, params string[] actions)
	{
		var file = Path.GetTempFileName ();
		// Spaces become newlines, so "coins=700 controls=2" is written as one key=value per line.
		// The environment variable then points the player at this file before it starts.
		File.WriteAllText (file, prefs.Replace (' ', '\n'));
		Environment.SetEnvironmentVariable ("PLAYERPREFS", file);
		Console.SetError (TextWriter.Null);
		// The level script's static instance outlives a test, so it is cleared before the player
		// starts. LightsFlipEachPress and MenuShowsOneAdAfterALevel read it later.
		play_scene_code.instance = null;
		// Output is discarded until the actions run, so nothing printed at startup reaches the
		// returned string.
		Console.SetOut (TextWriter.Null);
		Player.Start ();
		return Do (actions);
	}

	/// <summary>
	/// Picks the level from the menu and waits four seconds before running the actions. The result
	/// joins the output of both runs, so ad counts on it include the ad shown when the level is
	/// chosen.
	/// </summary>
	static string Level (string prefs, int level, params string[] actions) =>
		Start (prefs, "LevelSelect.LevelSelection " + level, "wait 4") + Do (actions);

	// Runs the actions and returns what the player printed.
	static string Do (params string[] actions)
	{
		// A fresh writer on each call means the result holds only these actions' printing, one
		// message per line, so callers can split on newlines.
		var output = new StringWriter ();
		Console.SetOut (output);
		foreach (var action in actions)
			Player.Do (action);
		return output.ToString ();
	}

	static GameObject O (string name) => Engine.objects.Find (o => o.name == name);
	static bool Shown (string name) => O (name).activeSelf;
	static string Text (string name) => O (name).GetComponent<Text> ().text;
	static Color Colour (string name) => O (name).GetComponent<Image> ().color;
	/// <summary>
	/// The order is accelerometer, buttons, wheel. A saved controls value of 2 lights the last
	/// button and 1 lights the middle one.
	/// </summary>
	static Color[] SteeringColours () => new[] { "accelerometer_btn", "control_btn", "steering_btn" }.Select (Colour).ToArray ();
	/// <summary>
	/// Counts only whole lines equal to "ad shown", so each ad the player reports counts once.
	/// </summary>
	static int Ads (string output) => output.Split ('\n').Count (l => l == "ad shown");

	[Fact]
	public void MenuOpensOnTheSavedGame ()
	{
		Start ("coins=700 controls=2");
		Assert.All (new[] { "coins_text", "coins_text_Car_Panel", "coins_text_Level_Panel" }, t => Assert.Equal ("700", Text (t)));
		Assert.True (Shown ("LoadingPanelMain") && Shown ("truck") && !Shown ("combat") && !Shown ("ArmyCar") && !Shown ("Scooter"));
		Assert.Equal (new[] { off, off, on }, SteeringColours ());
		// The menu's loading panel is still up at 7.9 seconds and gone by 8.
		Do ("wait 7.9");
		Assert.True (Shown ("LoadingPanelMain"));
		Do ("wait 0.1");
		Assert.False (Shown ("LoadingPanelMain"));
	}

	[Fact]
	public void SoundOnMutesAndSoundOffUnmutesInEveryScene ()
	{
		// The soundon action mutes: it saves audio=1, sets the volume to zero and swaps to the
		// soundoff button.
		Start ("", "MainManager.soundon", "wait 0.1");
		Assert.Equal (1, PlayerPrefs.GetInt ("audio"));
		Assert.True (AudioListener.volume == 0 && Shown ("soundoff_btn") && !Shown ("soundon_btn"));
		Do ("MainManager.soundoff", "wait 0.1");
		Assert.True (PlayerPrefs.GetInt ("audio") == 0 && AudioListener.volume == 1);
		// Inside a level a saved audio=1 keeps the volume at zero: setting it back to one is
		// undone within 0.1 seconds.
		Level ("audio=1", 0);
		AudioListener.volume = 1;
		Do ("wait 0.1");
		Assert.Equal (0, AudioListener.volume);
	}

	[Fact]
	public void SteeringModeIsSavedAndShownAgain ()
	{
		Start ("", "MainManager.Steering");
		Assert.True (PlayerPrefs.GetInt ("controls") == 2 && !RCC_Settings.Instance.useAccelerometerForSteering && RCC_Settings.Instance.useSteeringWheelForSteering);
		Do ("MainManager.Accelerometer");
		Assert.True (RCC_Settings.Instance.useAccelerometerForSteering && !RCC_Settings.Instance.useSteeringWheelForSteering);
		Assert.Equal (new[] { on, off, off }, SteeringColours ());
		// Leaving with back_btn keeps controls=1, and both steering flags stay off.
		Do ("MainManager.ControlButtons", "Car_Selection.back_btn");
		Assert.Equal (1, PlayerPrefs.GetInt ("controls"));
		Assert.False (RCC_Settings.Instance.useAccelerometerForSteering || RCC_Settings.Instance.useSteeringWheelForSteering);
		Assert.Equal (new[] { off, on, off }, SteeringColours ());
	}

	[Fact]
	public void SettingsShowAnAdAfterOpening ()
	{
		Start ("", "MainManager.Settings");
		Assert.True (Shown ("SettingsPanel"));
		// No ad appears in the first 0.2 seconds after opening, and exactly one appears within the
		// next 1.1.
		Assert.Equal (0, Ads (Do ("wait 0.2")));
		Assert.Equal (1, Ads (Do ("wait 0.1", "wait 1")));
		Do ("MainManager.SettingsClosed");
		Assert.False (Shown ("SettingsPanel"));
	}

	[Fact]
	public void LinksOpenTheirPages ()
	{
		// Every link is printed as an "open URL: " line. Cutting those ten characters leaves the
		// address, in the order the actions ran, with the level's more link last.
		var output = Start ("", "MainManager.PLoicyLINK", "MainManager.rate", "MainManager.more", "MainManager.share",
			"LevelSelect.game1", "LevelSelect.game2", "LevelSelect.game3") + Level ("", 0, "play_scene_code.more");
		Assert.Equal (new[] { "https://privacy.example/policy", "https://store.example/apps/offroad-racing-legend",
			"https://store.example/developer/studio", "https://store.example/apps/more-game-1", "https://store.example/apps/more-game-2",
			"https://store.example/apps/more-game-3", "https://store.example/developer/studio" },
			output.Split ('\n').Where (l => l.StartsWith ("open URL: ")).Select (l => l.Substring (10)));
		Assert.Contains ("share:  4x4 Extreme Offroad Racing Legend  https://store.example/apps/offroad-racing-legend\n", output);
	}

	[Fact]
	public void QuitAsksThenStopsThePlayer ()
	{
		Start ("", "MainManager.Quit");
		Assert.True (Shown ("QuitPanel"));
		Do ("MainManager.QuitNo");
		Assert.False (Shown ("QuitPanel"));
		// Each way out is fed through standard input to Player.Main. It echoes the action and
		// prints quit last, so the Quit line after it is never echoed.
		foreach (var quit in new[] { "MainManager.QuitYes", "MainManager.PolicyDecline" }) {
			var output = new StringWriter ();
			Console.SetOut (output);
			Console.SetIn (new StringReader (quit + "\nMainManager.Quit\n"));
			Player.Main ();
			Assert.EndsWith (quit + "\nquit\n", output.ToString ());
		}
		Assert.EndsWith ("quit\n", Level ("", 0, "play_scene_code.QuitYes"));
		// After the level's QuitYes the application is no longer playing.
		Assert.False (Application.isPlaying);
	}

	[Fact]
	public void AdPanelsClose ()
	{
		// The menu and level scripts close the same two panels, which are opened by hand first.
		foreach (var script in new[] { "MainManager", "play_scene_code" }) {
			if (script == "MainManager") Start (""); else Level ("", 0);
			O ("no_ads_panel").SetActive (true);
			O ("ads_panel").SetActive (true);
			Do (script + ".no_ads_avail_close", script + ".ads_avail_close");
			Assert.False (Shown ("no_ads_panel") || Shown ("ads_panel"));
		}
	}

	[Fact]
	public void BrowsingShowsEachCarAndItsLock ()
	{
		// lockedcar2=1 opens the third car, ArmyCar. The second and fourth cars stay locked at
		// prices of 1500 and 2500.
		Start ("lockedcar2=1", "wait 0.1");
		Assert.False (Shown ("prev_btn"));
		Do ("Car_Selection.next", "wait 0.1");
		Assert.True (Shown ("combat") && !Shown ("truck") && Shown ("locked_img") && Shown ("unlock_me_btn1") && !Shown ("play_btn"));
		// Browsing alone saves the car's index in selectedCar.
		Assert.Equal (("Combat", "1500", 1), (Text ("car_name_text"), Text ("car_lock"), PlayerPrefs.GetInt ("selectedCar")));
		Do ("Car_Selection.next", "wait 0.1");
		Assert.True (Shown ("ArmyCar") && !Shown ("locked_img") && Shown ("play_btn") && Shown ("next_btn"));
		Do ("Car_Selection.next", "wait 0.1");
		Assert.True (Shown ("Scooter") && Shown ("unlock_me_btn3") && !Shown ("next_btn") && Shown ("prev_btn"));
		Assert.Equal (("Scooter", "2500"), (Text ("car_name_text"), Text ("car_lock")));
		var turned = O ("Scooter").transform.rotation.eulerAngles.y;
		Do ("wait 1");
		// The car on show turns 30 degrees a second about the vertical axis.
		Assert.Equal (turned + 30, O ("Scooter").transform.rotation.eulerAngles.y);
		Do ("Car_Selection.prev", "wait 0.1");
		Assert.True (Shown ("ArmyCar") && !Shown ("Scooter") && PlayerPrefs.GetInt ("selectedCar") == 2);
	}

	[Fact]
	public void UnlockTakesThePriceOrSaysNoCoins ()
	{
		// 1600 coins less the 1500 price leaves 100, and lockedcar1=1 is saved.
		Start ("coins=1600", "Car_Selection.next", "Car_Selection.unlock_car_fun1", "wait 0.1");
		Assert.Equal ((1, 100), (PlayerPrefs.GetInt ("lockedcar1"), PlayerPrefs.GetInt ("coins")));
		Assert.True (Shown ("play_btn") && !Shown ("locked_img"));
		// 100 coins cannot buy the 2500 car. NoCoins shows for at least 1.4 seconds and hides by
		// 1.5, and nothing is spent.
		Do ("Car_Selection.unlock_car_fun2", "wait 1.4");
		Assert.True (Shown ("NoCoins") && PlayerPrefs.GetInt ("lockedcar2") == 0 && PlayerPrefs.GetInt ("coins") == 100);
		Do ("wait 0.1");
		Assert.False (Shown ("NoCoins"));
	}

	[Fact]
	public void CarPanelAndLevelPanelSwapAfterLoading ()
	{
		// next then prev returns to car 0. LevelSelection then keeps the car panel under a loading
		// panel for four seconds before swapping to the level panel. One ad follows within 0.3
		// seconds of the swap.
		Start ("", "Car_Selection.next", "Car_Selection.prev", "Car_Selection.LevelSelection", "wait 3.9");
		Assert.True (Shown ("LoadingPanel") && Shown ("Cars_Panel") && PlayerPrefs.GetInt ("selectedCar") == 0);
		Assert.Equal (0, Ads (Do ("wait 0.1")));
		Assert.True (!Shown ("LoadingPanel") && !Shown ("Cars_Panel") && Shown ("Level_Panel"));
		Assert.Equal (1, Ads (Do ("wait 0.3")));
		Do ("Car_Selection.BackFromLevel", "wait 4");
		Assert.True (!Shown ("LoadingPanel") && Shown ("Cars_Panel") && !Shown ("Level_Panel"));
		// map_selection then back_btn leaves for scene 0 at once. map_selection alone waits four
		// seconds and then loads scene 2.
		Assert.Contains ("scene: 0 MainMenu", Do ("Car_Selection.map_selection", "Car_Selection.back_btn"));
		Do ("Car_Selection.map_selection", "wait 3.9");
		Assert.True (Shown ("LoadingPanel") && Engine.scene == 0);
		Assert.Contains ("scene: 2 Car Selection", Do ("wait 0.1"));
	}

	[Fact]
	public void LevelGridOpensUpToTheSavedLevel ()
	{
		Start ("unlocked_levels=3");
		// With unlocked_levels=3, the lock images hide for levels 0 to 3 and the pass text shows
		// for levels 0 to 2. The rest show the 500 price.
		Assert.All (Enumerable.Range (0, 20), i => Assert.Equal (i > 3, Shown ("levlock" + i)));
		Assert.All (Enumerable.Range (0, 20), i => Assert.Equal (i < 3 ? "pass" : "500", Text ("rewarded_text" + i)));
	}

	[Fact]
	public void StartingALevelLoadsItAfterOneAd ()
	{
		// The button sound and the ad come right after the choice. level_num is saved at once, but
		// scene 1 loads only after four seconds, with no second ad.
		var output = Start ("", "LevelSelect.LevelSelection 5", "wait 3.9");
		Assert.StartsWith ("LevelSelect.LevelSelection 5\nsound: AudioScript\nad shown\n", output);
		Assert.True (Shown ("loadingPanel") && PlayerPrefs.GetInt ("level_num") == 5 && Engine.scene == 0);
		output = Do ("wait 0.1", "wait 1");
		Assert.Contains ("scene: 1 level1", output);
		Assert.Equal (0, Ads (output));
		Start ("", "LevelSelect.BackBtn");
		Assert.Equal (2, Engine.scene);
	}

	[Fact]
	public void LevelStartsWithTheSavedCarLevelAndTime ()
	{
		// selectedCar picks cars2 and level 3 picks levels_objects3, with the car placed on
		// startingPoint3. The mission label shows the level plus one, and both result panels show
		// the coin count.
		Level ("selectedCar=2 coins=40", 3, "wait 0.37");
		Assert.True (Shown ("cars2") && !Shown ("cars0") && Shown ("levels_objects3") && !Shown ("levels_objects2"));
		Assert.Equal (O ("startingPoint3").transform.position, O ("cars2").transform.position);
		Assert.Equal (O ("startingPoint3").transform.rotation, O ("cars2").transform.rotation);
		Assert.Equal (("4", "40", "40"), (Text ("curnt_misoin_text"), Text ("coin_win_panel_text"), Text ("coin_lose_panel_text")));
		Assert.Equal ("01:29:63", Text ("RemainingTime"));
	}

	[Fact]
	public void CarEnteringTheDeathPointFailsTheLevel ()
	{
		// Only the selected car's object fails the level, so a rock entering the death point does
		// nothing.
		Level ("unlocked_levels=2 selectedCar=1", 1, "DeathPoint.OnTriggerEnter Rock");
		Assert.False (Shown ("LevelFailedPanel"));
		var output = Do ("DeathPoint.OnTriggerEnter cars1", "wait 0.1");
		Assert.True (!Shown ("ControllerCanvas") && !Shown ("ControllerCanvas1") && Shown ("gameIn_canvas") && Shown ("LevelFailedPanel"));
		// Failing level 1 shows 2 / 20. The ad comes between 0.1 and 0.4 seconds after the
		// failure, and time stops only 0.1 seconds after that.
		Assert.Equal ("2 / 20", Text ("fail_misions_num_text"));
		Assert.Equal (0, Ads (output));
		Assert.Equal (1, Ads (Do ("wait 0.1", "wait 0.2")));
		Assert.Equal (1, Time.timeScale);
		Do ("wait 0.1");
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void SkipRestartsTheCountdownThatFailsTheLevel ()
	{
		// No failure comes in 91 seconds before Skip. Skip swaps camera 3 for camera 2, shows the
		// timer and starts a countdown. It fails the level between 89.9 and 90.1 seconds later,
		// with one ad.
		Level ("", 3, "wait 91");
		Assert.False (Shown ("LevelFailedPanel"));
		Do ("play_scene_code.Skip");
		Assert.True (!Shown ("CameraFollow3") && Shown ("CameraFollow2") && !Shown ("skip_btn") && Shown ("time_img") && Shown ("Maincanvas") && !Shown ("gameIn_canvas"));
		Do ("wait 89.9");
		Assert.False (Shown ("LevelFailedPanel"));
		var output = Do ("wait 0.2", "wait 1");
		Assert.True (Shown ("LevelFailedPanel") && Shown ("gameIn_canvas") && Ads (output) == 1);
		Do ("play_scene_code.Resume", "wait 0.1");
		Assert.False (Shown ("LevelFailedPanel"));
	}

	[Fact]
	public void ClearingANewLevelOpensTheNextAndPays ()
	{
		// Clearing level 2 with unlocked_levels=2 raises the saved level to 3 and pays 500: 100 +
		// 500 = 600. There are two ads, one from choosing the level and one from the clear.
		var output = Level ("coins=100 unlocked_levels=2", 2, "play_scene_code.LevelClear", "wait 0.5");
		Assert.True (Shown ("LevelClearPanel") && Shown ("gameIn_canvas") && !Shown ("ControllerCanvas") && Shown ("next_btn"));
		Assert.Equal ((3, 600, 2), (PlayerPrefs.GetInt ("unlocked_levels"), PlayerPrefs.GetInt ("coins"), Ads (output)));
		Assert.Equal (("3 / 20", "500", 0f), (Text ("complete_misions_num_text"), Text ("reward_text"), Time.timeScale));
		// Clearing a level below the saved one changes neither the saved level nor the coins.
		Level ("coins=100 unlocked_levels=5", 2, "play_scene_code.LevelClear");
		Assert.Equal ((5, 100), (PlayerPrefs.GetInt ("unlocked_levels"), PlayerPrefs.GetInt ("coins")));
		// Clearing level 19, the last of 20, hides next and saves 20.
		Level ("unlocked_levels=19", 19, "play_scene_code.LevelClear");
		Assert.True (!Shown ("next_btn") && PlayerPrefs.GetInt ("unlocked_levels") == 20);
	}

	[Fact]
	public void PauseFreezesAndResumeRunsTime ()
	{
		Level ("", 0);
		// LevelPause shows its ad within 0.4 seconds and stops time 0.1 seconds later.
		// GameInCanvasScript's pause stops time at once.
		var output = Do ("play_scene_code.LevelPause", "wait 0.4");
		Assert.True (Shown ("PausePanel") && !Shown ("ControllerCanvas") && Ads (output) == 1 && Time.timeScale == 1);
		Do ("wait 0.1");
		Assert.Equal (0, Time.timeScale);
		Do ("play_scene_code.Resume");
		Assert.True (!Shown ("PausePanel") && Shown ("ControllerCanvas") && Shown ("ControllerCanvas1") && Time.timeScale == 1);
		Do ("GameInCanvasScript.Pause");
		Assert.True (Shown ("LevelPaused") && !Shown ("rcc_canvas") && Time.timeScale == 0);
		Do ("GameInCanvasScript.Resume");
		Assert.True (!Shown ("LevelPaused") && Shown ("rcc_canvas") && Time.timeScale == 1);
	}

	[Fact]
	public void LeavingALevel ()
	{
		// next_level saves the following level and reloads the scene. Engine.loads counts each
		// load and rises by one per restart, paused or not, and each restart sets time running
		// again.
		Level ("", 2, "play_scene_code.next_level");
		Assert.True (PlayerPrefs.GetInt ("level_num") == 3 && Engine.loads == 3 && Shown ("levels_objects3"));
		Do ("GameInCanvasScript.Pause", "play_scene_code.Restart");
		Assert.True (Engine.scene == 1 && Engine.loads == 4 && Time.timeScale == 1);
		Do ("GameInCanvasScript.Pause", "GameInCanvasScript.Restart");
		Assert.True (Engine.scene == 1 && Engine.loads == 5 && Time.timeScale == 1);
		// Each exit is paired with the scene it must load.
		foreach (var (action, scene) in new[] { ("play_scene_code.MainMenu", 0), ("GameInCanvasScript.MainMenu", 0), ("play_scene_code.level_selection", 2) }) {
			Level ("", 0, action);
			Assert.Equal (scene, Engine.scene);
		}
	}

	[Fact]
	public void LightsFlipEachPress ()
	{
		// Each press flips lightbool, starting from off.
		Level ("", 0, "play_scene_code.lights_on_off");
		Assert.True (play_scene_code.instance.lightbool);
		Do ("play_scene_code.lights_on_off");
		Assert.False (play_scene_code.instance.lightbool);
	}

	[Fact]
	public void MenuShowsOneAdAfterALevel ()
	{
		// After a level, the menu shows one ad between 8.4 and 9.4 seconds in and clears ads_bool.
		// A later visit through back_btn then shows none.
		Level ("", 0, "play_scene_code.MainMenu", "wait 8.3");
		Assert.Equal (1, Ads (Do ("wait 0.1", "wait 1")));
		Assert.False (play_scene_code.instance.ads_bool);
		Assert.Equal (0, Ads (Do ("Car_Selection.back_btn", "wait 9")));
	}
}
