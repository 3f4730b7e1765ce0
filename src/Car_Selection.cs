/*
 * Drives the car selection screen. my_car holds the index of the car on show, from 0 to 3. Each
 * frame Update rebuilds the buttons, lock image, price label, visible model and name from that
 * index and the lockedcar keys in PlayerPrefs. next and prev move the index and store it as
 * selectedCar, and the unlock methods spend saved coins to set a lockedcar key to 1. Panel swaps
 * and scene loads wait behind a loading panel through timed Invoke calls, so these delays must
 * stay in step with each other.
 */
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;
public class Car_Selection : MonoBehaviour
{
	public GameObject truck;
	public GameObject NoCoins;
	public GameObject combat;
	public GameObject Scooter;

	public GameObject ArmyCar;
    public GameObject LoadingPanel;
	public GameObject LoadingPanelMain;
	public GameObject Cars_Panel;
	public GameObject Level_Panel;
	public string[] car_names;
	/// <summary>
	/// Set in Start, so it is null for any caller that runs before this object's Start.
	/// </summary>
	public static Car_Selection instance;
	public Text coins_text;
	public Text car_lock;
	public Text car_name_text;
	/// <summary>
	/// Index of the car on show: 0 truck, 1 combat, 2 ArmyCar, 3 Scooter, matching car_names
	/// entries 0 to 3.
	/// </summary>
	public int  my_car;
	/// <summary>
	/// Coins charged by unlock_car_fun1 for car 1.
	/// </summary>
	public int  price_car1;
	public int  price_car2;	//military
	public int  price_car3;	//Bike
	public GameObject next_btn;
	public GameObject prev_btn;
	public GameObject locked_img;
	public GameObject play_btn;
	public GameObject unlock_me_btn1;
	public GameObject unlock_me_btn2;
	public GameObject unlock_me_btn3;

	public void Awake()
	{
			// Covers the screen from the first frame; Start hides it again 8 seconds later through
			// LoadingEnd.
			LoadingPanelMain.SetActive(true);
	}
	void Start ()
	{
		
		Invoke("LoadingEnd",8);
		coins_text.text = PlayerPrefs.GetInt ("coins").ToString ();
		instance = this;
		locked_img.SetActive (false);
		truck.SetActive(true);
		combat.SetActive(false);
		ArmyCar.SetActive (false);
		Scooter.SetActive (false);
		// Invoke waits on scaled time, so a time scale left at 0 would stall LoadingEnd and the
		// other delayed calls here.
		Time.timeScale = 1;
	}
	void Update()
	{
		coins_text.text = PlayerPrefs.GetInt ("coins").ToString ();   //  coin update

		print (my_car);
		print ("selectedCar" + PlayerPrefs.GetInt ("selectedCar"));

		// Button state is set first. Car 0 needs no purchase, so it shows play and hides the lock
		// and every unlock button.
		if (my_car == 0) {
			next_btn.SetActive (true);
			prev_btn.SetActive (false);
			play_btn.SetActive (true);
			unlock_me_btn1.SetActive(false);
			unlock_me_btn2.SetActive(false);
			unlock_me_btn3.SetActive(false);
			locked_img.SetActive (false);
			car_lock.text = string.Empty;
		} 

		// A lockedcarN key of 0, which is also what an unsaved key reads, means the car is still
		// for sale. Each locked car shows only its own unlock button and a price.
		if (my_car == 1 && PlayerPrefs.GetInt ("lockedcar1") == 0) {
			prev_btn.SetActive (true);
			next_btn.SetActive (true);
			locked_img.SetActive (true);
			play_btn.SetActive (false);
			unlock_me_btn1.SetActive (true);
			unlock_me_btn2.SetActive (false);
			unlock_me_btn3.SetActive (false);
			car_lock.text = 1500.ToString ();
		} 

		if (my_car == 2 && PlayerPrefs.GetInt ("lockedcar2") == 0) {
			prev_btn.SetActive (true);
			next_btn.SetActive (true);
			locked_img.SetActive (true);
			play_btn.SetActive (false);
			unlock_me_btn1.SetActive (false);
			unlock_me_btn2.SetActive (true);
			unlock_me_btn3.SetActive (false);
			car_lock.text = 2000.ToString ();
		} 

		// Car 3 is the last, so next is hidden here and in the bought case below.
		if (my_car == 3 && PlayerPrefs.GetInt ("lockedcar3") == 0) {
			prev_btn.SetActive (true);
			next_btn.SetActive (false);
			locked_img.SetActive (true);
			play_btn.SetActive (false);
			unlock_me_btn1.SetActive (false);
			unlock_me_btn2.SetActive (false);
			unlock_me_btn3.SetActive (true);
			car_lock.text = 2500.ToString ();
		} 

		// A bought car (key set to 1) shows play instead of an unlock button and clears the price
		// label.
		if (my_car == 1 && PlayerPrefs.GetInt ("lockedcar1") == 1) {
			prev_btn.SetActive (true);
			next_btn.SetActive (true);
			locked_img.SetActive (false);
			play_btn.SetActive (true);
			unlock_me_btn1.SetActive (false);
			unlock_me_btn2.SetActive (false);
			unlock_me_btn3.SetActive (false);
			car_lock.text = string.Empty;
		} 

		if (my_car == 2 && PlayerPrefs.GetInt ("lockedcar2") == 1) {
			prev_btn.SetActive (true);
			next_btn.SetActive (true);
			locked_img.SetActive (false);
			play_btn.SetActive (true);
			unlock_me_btn1.SetActive (false);
			unlock_me_btn2.SetActive (false);
			unlock_me_btn3.SetActive (false);
			car_lock.text = string.Empty;
		} 

		if (my_car == 3 && PlayerPrefs.GetInt ("lockedcar3") == 1) {
			prev_btn.SetActive (true);
			next_btn.SetActive (false);
			locked_img.SetActive (false);
			play_btn.SetActive (true);
			unlock_me_btn1.SetActive (false);
			unlock_me_btn2.SetActive (false);
			unlock_me_btn3.SetActive (false);
			car_lock.text = string.Empty;
		} 
		//Enable and Disable cars
		if (my_car == 0)
		{
			truck.SetActive(true);
			combat.SetActive(false);
			Scooter.SetActive (false);
			ArmyCar.SetActive (false);

			// car_names needs at least four entries, since indexes 0 to 3 each read one.
			car_name_text.text = car_names[0];
		}

		if (my_car == 1)
		{
			combat.SetActive(true);
			truck.SetActive(false);
			Scooter.SetActive (false);
			ArmyCar.SetActive (false);

			car_name_text.text = car_names[1];

		}

		if (my_car == 2)
		{
			truck.SetActive(false);
			combat.SetActive(false);
			Scooter.SetActive (false);
			ArmyCar.SetActive (true);

			car_name_text.text = car_names[2];

		}

		if (my_car == 3)
		{
			truck.SetActive(false);
			combat.SetActive(false);
			Scooter.SetActive (true);
			ArmyCar.SetActive (false);

			car_name_text.text = car_names[3];
		}

		// sound settings


		if (PlayerPrefs.GetInt ("audio") == 0) {
			// audio 0 means sound on and 1 means muted; any other value leaves the volume as it
			// was.
			AudioListener.volume = 1f;
		}
		if (PlayerPrefs.GetInt ("audio") == 1) {
			AudioListener.volume = 0f;
		}

	}

	public void no ()
	{
		NoCoins.SetActive(false);
	}

	/// <summary>
	/// Each branch adds one and saves the result as selectedCar, so a press at car 2 shows and
	/// saves 3; next is hidden at car 3.
	/// </summary>
	public void next ()             //next car
	{
		if (my_car == 0)
		{
			my_car = my_car + 1;
			PlayerPrefs.SetInt("selectedCar",my_car);
		} 
		else if (my_car == 1 )
		{
			my_car = my_car + 1;
			PlayerPrefs.SetInt("selectedCar",my_car);
		}
		else if (my_car == 2)
		{
			my_car = my_car + 1;
			PlayerPrefs.SetInt("selectedCar",my_car);
		}
		else if (my_car == 3)
		{
			my_car = my_car + 1;
			PlayerPrefs.SetInt("selectedCar",my_car);
		}


	}

	public void prev ()            //prev car
	{
		// These are separate ifs, but they test upward, so a press steps down once; prev is hidden
		// at car 0.
		if (my_car == 0) {
			my_car = my_car - 1;
				PlayerPrefs.SetInt("selectedCar",my_car);
		} 
		if (my_car == 1) {
			my_car = my_car - 1;
					PlayerPrefs.SetInt("selectedCar",my_car);
		} 
		if (my_car == 2) {
			my_car = my_car - 1;
						PlayerPrefs.SetInt("selectedCar",my_car);
		} 
		if (my_car == 3) {
			my_car = my_car - 1;
				PlayerPrefs.SetInt("selectedCar",my_car);
		} 

	}

	/// <summary>
	/// Example with price_car1 at 1500: 1800 coins buys the car, leaving 300 and setting lockedcar1
	/// to 1, and the next Update shows play. With 1000 coins NoCoins shows instead, and no hides it
	/// 1.5 seconds later.
	/// </summary>
	public void unlock_car_fun1 ()             //unlock car
	{
		if (PlayerPrefs.GetInt("coins") >= price_car1)
					{
							PlayerPrefs.SetInt("lockedcar1",1);
							PlayerPrefs.SetInt("coins" , (PlayerPrefs.GetInt("coins"))-(price_car1));
					}

					else
					{
						NoCoins.SetActive(true);
						Invoke("no" , 1.5f);
					}
	}

	/// <summary>
	/// Same flow as unlock_car_fun1 for car 2, using price_car2 and lockedcar2.
	/// </summary>
	public void unlock_car_fun2 ()             //unlock car
	{
		if (PlayerPrefs.GetInt("coins") >= price_car2)
					{
							PlayerPrefs.SetInt("lockedcar2",1);
							PlayerPrefs.SetInt("coins" , (PlayerPrefs.GetInt("coins"))-(price_car2));
					}

					else
					{
						NoCoins.SetActive(true);
						Invoke("no" , 1.5f);
					}
	}

	/// <summary>
	/// Same flow as unlock_car_fun1 for car 3, using price_car3 and lockedcar3.
	/// </summary>
	public void unlock_car_fun3 ()                       //unlock car
	{
		if (PlayerPrefs.GetInt("coins") >= price_car3)
					{
							PlayerPrefs.SetInt("lockedcar3",1);
							PlayerPrefs.SetInt("coins" , (PlayerPrefs.GetInt("coins"))-(price_car3));
					}

					else
					{
						NoCoins.SetActive(true);
						Invoke("no" , 1.5f);
					}
	}

	public void back_btn ()
	{
		// Loads by build index, so the scene order in the build settings decides the target.
		SceneManager.LoadScene(0);                      //for back to main menu 
	}

	/// <summary>
	/// Shows the loading panel now and loads build scene 2 four seconds later through
	/// map_selectionMain.
	/// </summary>
	public void map_selection ()
	{
        LoadingPanel.SetActive(true);
		Invoke("map_selectionMain",4);
		
			
	}
	public void map_selectionMain()
	{
		SceneManager.LoadScene(2);
	}
	/// <summary>
	/// Saves my_car as selectedCar again, then swaps to the level panel after 4 seconds. The ad is
	/// asked for at 4.3 seconds, just after that swap.
	/// </summary>
	public void LevelSelection()
	{
        LoadingPanel.SetActive(true);
		PlayerPrefs.SetInt("selectedCar", my_car);
		Invoke("ads", 4.3f);

		Debug.Log("ads 0.2f PLAY");
		Invoke("LevelSelectionMain", 4f);
		
	}
	public void ads()
	{
		AdsPlugin.Instance.ShowAd();
	}
	public void LevelSelectionMain()
	{
		LoadingPanel.SetActive(false);
		Cars_Panel.SetActive(false);
		Level_Panel.SetActive(true);
	}
	/// <summary>
	/// Mirrors LevelSelection without the ad: the loading panel shows for 4 seconds, then the car
	/// panel returns.
	/// </summary>
	public void BackFromLevel()
	{
		LoadingPanel.SetActive(true);
		Invoke("BackFromLevelMain", 4f);
		
	}
	public void BackFromLevelMain()
	{
		LoadingPanel.SetActive(false);
		Cars_Panel.SetActive(true);
		Level_Panel.SetActive(false);
	}

	public void LoadingEnd()
	{
		LoadingPanelMain.SetActive(false);
	}
	
}
