/*
 * Routes the in-game buttons. Restart goes through play_scene_code.instance and MainMenu loads a
 * scene by name. Pause and Resume swap the panels and set the time scale to 0 or 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameInCanvasScript : MonoBehaviour {
	public GameObject rcc_canvas;
	public GameObject GameInCanvas;
	public GameObject LevelClear;
	public GameObject LevelFailed;
	public GameObject LevelPaused;

	void Start () {
		
	}
	
	
	void Update () {
		
	}

	public void Restart ()                                               // level Restart
	{
		play_scene_code.instance.Restart ();
	}

	public void MainMenu ()                                                // level MainMenu
	{
		// LoadScene finishes at the end of the frame, so the two SetActive calls below still run
		// on this scene's objects.
		SceneManager.LoadScene("MainMenu");
		rcc_canvas.SetActive(false);
		GameInCanvas.SetActive(false);     // tab off krdo

	}

	public void Resume ()                                                     // level Resume
	{
		rcc_canvas.SetActive(true);
		LevelClear .SetActive (false);
		LevelFailed .SetActive (false);
		LevelPaused .SetActive (false);
		Time.timeScale=1;
	}
	
	public void Pause()
	{
		rcc_canvas.SetActive (false);
		LevelClear .SetActive (false);
		LevelFailed .SetActive (false);
		LevelPaused .SetActive (true);
		Time.timeScale=0;

	}
}
