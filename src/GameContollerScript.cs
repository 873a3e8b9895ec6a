/*
 * Runs the delivery loop's UI and timers. It reads the saved task number (1 to 5) and the static
 * check flag to decide whether the warehouse or the destination object is active, drains the timer
 * and fuel sliders while play runs, and ends the game when either one empties. TaskScript sets
 * check and raises Task_Check on each pickup or drop-off. Update answers by pausing, showing the
 * matching instructions and activating the next object, and Start_Task_Fnc resumes play. Money
 * lives in PlayerPrefs under "Dollars", shared with TaskScript and the fuel refills.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameContollerScript : MonoBehaviour
{

 

	public GameObject IngamePanel;
	public GameObject PausePanel;
	public GameObject TaskPanel;
	public GameObject GameOverPanel;
	public GameObject Task_Button;
	public Text Task_Text;
	public Slider Timer_Slider;
	public float TimerValue;
	public Slider Fuel_Slider;
	public Text GO_Text;
	public Text Dollars_Text;
	private int Money;
	public GameObject Refill_Panel;

	/// <summary>
	/// Indexed by task number minus one: Ware_Tasks holds the object activated for the warehouse
	/// leg of tasks 1 to 5, and Dest_Tasks the one for the destination leg.
	/// </summary>
	public GameObject[] Ware_Tasks= new GameObject[5];
	public GameObject[] Dest_Tasks= new GameObject[5];
	/// <summary>
	/// False while heading to the warehouse and true after TaskScript records a pickup; it is
	/// static so TaskScript can flip it. Start_game gates the slider drain: Start_Task_Fnc sets it,
	/// and it is cleared whenever a task popup opens.
	/// </summary>
	public static bool check ;
	public static bool Start_game;


	/// <summary>
	/// Index 0 is the warehouse instruction used for every task, and index n is the destination
	/// text for task n, so task 3 with the package aboard shows index 3 with the $300 line.
	/// </summary>
	string[] Tasks_String= new string[]
	{
		"Go to the Ware-House to collect the package and drop at the mentioned address. \n\nFollow the arrow to each the destination.",
		"Follow the arrow to drop the package at the destination, in the given time. "+ " \n\n" + "Earn $100 for delivering this package safely",
		"Follow the arrow to drop the package at the destination, in the given time. "+ " \n\n" + "Earn $200 for delivering this package safely",
		"Follow the arrow to drop the package at the destination, in the given time. "+ " \n\n" + "Earn $300 for delivering this package safely",
		"Follow the arrow to drop the package at the destination, in the given time. "+ " \n\n" + "Earn $400 for delivering this package safely",
		"Follow the arrow to drop the package at the destination, in the given time. "+ " \n\n" + "Earn $500 for delivering this package safely"
	};

	string[] GameOver_String = new string[]
	{
		"You have not completed the task in specified time.",
		"Task Cannot be completed due to the low fuel."
	};
	void Awake()
	{
		// timeScale is global and survives scene loads, so a restart or a return to the menu from
		// a paused or game-over state would stay frozen without this reset.
		Time.timeScale = 1;
	}

	void Start ()
	{
		if(GoogleAnalytics.instance)
		{
			GoogleAnalytics.instance.LogScreen ("GamePlay");
		}

		// Statics keep their values across scene reloads, so both are cleared here, and a fresh
		// scene always starts on the warehouse leg.
		check = false;
		Start_game = false;

		Dollars_Text.text=PlayerPrefs.GetInt("Dollars").ToString();

		// Task 1 activates Ware_Tasks[0], and so on up to 5. A missing Task key reads as 0 and
		// matches no branch, which leaves every object as the scene set it and TimerValue at its
		// inspector value.
		if (PlayerPrefs.GetInt("Task") == 1 && check == false)
		{
			Ware_Tasks[0].SetActive(true);
			TimerValue = 0.0001f;
		}
		else if (PlayerPrefs.GetInt("Task") == 2 && check == false)
		{
			Ware_Tasks[1].SetActive(true);
			TimerValue = 0.0001f;
		}  
		else if (PlayerPrefs.GetInt("Task") == 3 && check == false)
		{
			Ware_Tasks[2].SetActive(true);
			TimerValue = 0.0001f;
		}
		else if (PlayerPrefs.GetInt("Task") == 4 && check == false)
		{
			Ware_Tasks[3].SetActive(true);
			TimerValue = 0.0001f;
		}
		else if (PlayerPrefs.GetInt("Task") == 5 && check == false)
		{
			Ware_Tasks[4].SetActive(true);
			TimerValue = 0.0001f;
		}


		if (PlayerPrefs.GetInt("Task") == 1 && check == true)
		{
			Dest_Tasks[0].SetActive(true);
			TimerValue = 0.0001f;
		}
		else if (PlayerPrefs.GetInt("Task") == 2 && check == true)
		{
			Dest_Tasks[1].SetActive(true);
			TimerValue = 0.0001f;
		}  
		else if (PlayerPrefs.GetInt("Task") == 3 && check == true)
		{
			Dest_Tasks[2].SetActive(true);
			TimerValue = 0.0001f;
		}
		else if (PlayerPrefs.GetInt("Task") == 4 && check == true)
		{
			Dest_Tasks[3].SetActive(true);
			TimerValue = 0.0001f;
		}
		else if (PlayerPrefs.GetInt("Task") == 5 && check == true)
		{
			Dest_Tasks[4].SetActive(true);
			TimerValue = 0.0001f;
		}

	}

	void Update ()
	{

		// Refreshed every frame so that rewards from TaskScript and refill purchases appear
		// without a direct call.
		Dollars_Text.text=PlayerPrefs.GetInt("Dollars").ToString();

		// Draining is scaled by time scale, because Update still runs when timeScale is 0.
		if (TaskScript.Task_Check == false && Start_game == true)
		{
			// Starting from 1.0 at timeScale 1, the timer empties after 10000 frames (about 167
			// seconds at 60 fps). Fuel empties after 5000 frames, twice as fast.
			Timer_Slider.value -= TimerValue * Time.timeScale;
			Fuel_Slider.value -= 0.0002f * Time.timeScale;
		}
		else
		{
			// While a task popup is up or Task_Check is raised, both sliders are held full, so
			// every pickup and drop-off restores time and fuel.
			Timer_Slider.value = 1.0f;
			Fuel_Slider.value = 1.0f;
		}
		if(Timer_Slider.value <= 0)
		{
			Time.timeScale = 0;
			IngamePanel.SetActive(false);
			GameOverPanel.SetActive(true);
		}



		if (Timer_Slider.value <= 0)
		{
			Time.timeScale = 0;
			IngamePanel.SetActive(false);
			GO_Text.text=GameOver_String[0];
			GameOverPanel.SetActive(true);
		}

		// This check runs after the timer check, so if both sliders empty on the same frame, the
		// low-fuel message is the one shown.
		if (Fuel_Slider.value <= 0)
		{
			Time.timeScale = 0;
			IngamePanel.SetActive(false);
			GO_Text.text=GameOver_String[1];
			GameOverPanel.SetActive(true);
		}


		//Task Start to WC
		if (TaskScript.Task_Check == true)
		{
			// Clearing Start_game stops the drain until Start_Task_Fnc runs. The else branch above
			// has already refilled both sliders this frame.
			Start_game= false;
			Time.timeScale = 0.0f;
			IngamePanel.SetActive(false);

			// Index 0 is picked on the warehouse leg, and the index equal to the task number on
			// the destination leg. Task values outside 1 to 5 leave the previous text in place.
			if (PlayerPrefs.GetInt("Task") == 1 && check == false)
			{
				Task_Text.text = Tasks_String[0];            
			}
			else if (PlayerPrefs.GetInt("Task") == 1 && check == true)
			{
				Task_Text.text = Tasks_String[1];            
			}

			if (PlayerPrefs.GetInt("Task") == 2 && check == false)
			{
				Task_Text.text = Tasks_String[0];            
			}
			else if (PlayerPrefs.GetInt("Task") == 2 && check == true)
			{
				Task_Text.text = Tasks_String[2];            
			}

			if (PlayerPrefs.GetInt("Task") == 3 && check == false)
			{
				Task_Text.text = Tasks_String[0];            
			}
			else if (PlayerPrefs.GetInt("Task") == 3 && check == true)
			{
				Task_Text.text = Tasks_String[3];            
			}

			if (PlayerPrefs.GetInt("Task") == 4 && check == false)
			{
				Task_Text.text = Tasks_String[0];            
			}
			else if (PlayerPrefs.GetInt("Task") == 4 && check == true)
			{
				Task_Text.text = Tasks_String[4];            
			}

			if (PlayerPrefs.GetInt("Task") == 5 && check == false)
			{
				Task_Text.text = Tasks_String[0];            
			}
			else if (PlayerPrefs.GetInt("Task") == 5 && check == true)
			{
				Task_Text.text = Tasks_String[5];            
			}

			TaskPanel.SetActive(true);
			// Activates the object for the leg that check now points to. After a drop-off, the
			// Task value that TaskScript has already advanced selects the next warehouse object.
			if (PlayerPrefs.GetInt("Task") == 1 && check == false)
			{
				Ware_Tasks[0].SetActive(true);
				TimerValue = 0.0001f;
			}
			else if (PlayerPrefs.GetInt("Task") == 2 && check == false)
			{
				Ware_Tasks[1].SetActive(true);
				TimerValue = 0.0001f;
			}  
			else if (PlayerPrefs.GetInt("Task") == 3 && check == false)
			{
				Ware_Tasks[2].SetActive(true);
				TimerValue = 0.0001f;
			}
			else if (PlayerPrefs.GetInt("Task") == 4 && check == false)
			{
				Ware_Tasks[3].SetActive(true);
				TimerValue = 0.0001f;
			}
			else if (PlayerPrefs.GetInt("Task") == 5 && check == false)
			{
				Ware_Tasks[4].SetActive(true);
				TimerValue = 0.0001f;
			}

			//Task Start to Destination
			if (PlayerPrefs.GetInt("Task") == 1 && check == true)
			{
				Dest_Tasks[0].SetActive(true);
				TimerValue = 0.0001f;
			}
			else if (PlayerPrefs.GetInt("Task") == 2 && check == true)
			{
				Dest_Tasks[1].SetActive(true);
				TimerValue = 0.0001f;
			}  
			else if (PlayerPrefs.GetInt("Task") == 3 && check == true)
			{
				Dest_Tasks[2].SetActive(true);
				TimerValue = 0.0001f;
			}
			else if (PlayerPrefs.GetInt("Task") == 4 && check == true)
			{
				Dest_Tasks[3].SetActive(true);
				TimerValue = 0.0001f;
			}
			else if (PlayerPrefs.GetInt("Task") == 5 && check == true)
			{
				Dest_Tasks[4].SetActive(true);
				TimerValue = 0.0001f;
			}

			// Lowering the flag here makes this block run once per trigger; TaskScript raises it
			// again on the next pickup or drop-off.
			TaskScript.Task_Check = false;
		}
	}

	/// <summary>
	/// Shows the same task popup as Update but leaves the objects, TimerValue and Start_game
	/// untouched. The sliders stop only because timeScale is 0.
	/// </summary>
	public void Task_Fnc()
	{
		Time.timeScale = 0.0f;
		IngamePanel.SetActive(false);

		if (PlayerPrefs.GetInt("Task") == 1 && check == false)
		{
			Task_Text.text = Tasks_String[0];            
		}
		else if (PlayerPrefs.GetInt("Task") == 1 && check == true)
		{
			Task_Text.text = Tasks_String[1];            
		}

		if (PlayerPrefs.GetInt("Task") == 2 && check == false)
		{
			Task_Text.text = Tasks_String[0];            
		}
		else if (PlayerPrefs.GetInt("Task") == 2 && check == true)
		{
			Task_Text.text = Tasks_String[2];            
		}

		if (PlayerPrefs.GetInt("Task") == 3 && check == false)
		{
			Task_Text.text = Tasks_String[0];            
		}
		else if (PlayerPrefs.GetInt("Task") == 3 && check == true)
		{
			Task_Text.text = Tasks_String[3];            
		}

		if (PlayerPrefs.GetInt("Task") == 4 && check == false)
		{
			Task_Text.text = Tasks_String[0];            
		}
		else if (PlayerPrefs.GetInt("Task") == 4 && check == true)
		{
			Task_Text.text = Tasks_String[4];            
		}

		if (PlayerPrefs.GetInt("Task") == 5 && check == false)
		{
			Task_Text.text = Tasks_String[0];            
		}
		else if (PlayerPrefs.GetInt("Task") == 5 && check == true)
		{
			Task_Text.text = Tasks_String[5];            
		}

		TaskPanel.SetActive(true);
	}
	public void Start_Task_Fnc()
	{
		TaskPanel.SetActive(false);
		IngamePanel.SetActive(true);
		Time.timeScale = 1;
		// The drain resumes on the next Update, since timeScale is back to 1 and Task_Check is
		// already false.
		Start_game= true;
	}

	public void Pause_Fnc()
	{
		// TaskPanel is hidden too, so Resume_Fnc always returns to the in-game view. If pausing
		// happened from the task popup, Start_game can still be false there, and the sliders stay
		// full.
		IngamePanel.SetActive(false);
		TaskPanel.SetActive(false);
		Time.timeScale = 0;
		PausePanel.SetActive(true);

		AdmobAd.Instance ().ShowInterstitialAd ();
		AdmobAd.Instance ().LoadInterstitialAd (true);
	}
 
	public void Resume_Fnc()
	{
		PausePanel.SetActive(false);
		IngamePanel.SetActive(true);
		Time.timeScale = 1;

	}

	public void Restart_Fnc()
	{
		AdmobAd.Instance ().ShowInterstitialAd ();
		AdmobAd.Instance ().LoadInterstitialAd (true);

		// Reloads the current scene. Awake and Start then reset timeScale and the static flags,
		// while the saved task and dollars carry over.
		Application.LoadLevel(Application.loadedLevel);

	}


	public void MainMenu_Fnc()
	{
		AdmobAd.Instance ().ShowInterstitialAd ();
		AdmobAd.Instance ().LoadInterstitialAd (true);

		Application.LoadLevel("MainMenu");	
	}


	public void OK_Fuel_50()
	{
		// Needs at least 50 dollars; with less, nothing changes and Refill_Panel stays open. The
		// added 0.5 is clamped by the slider, so at 0.7 the fuel ends at the slider's maximum, not
		// at 1.2.
		Money=PlayerPrefs.GetInt("Dollars");
		if(Money>=50)
		{
			Money=Money-50;
			PlayerPrefs.SetInt("Dollars",Money);
			Fuel_Slider.value=Fuel_Slider.value+0.5f;
			Refill_Panel.SetActive(false);
			IngamePanel.SetActive(true);
			Time.timeScale = 1;
		}
	}

	public void OK_Fuel_100()
	{
		Money=PlayerPrefs.GetInt("Dollars");
		if(Money>=100)
		{
			Money=Money-100;
			PlayerPrefs.SetInt("Dollars",Money);
			// Charges 100 for a full tank whatever the current level is.
			Fuel_Slider.value=1;
			Refill_Panel.SetActive(false);
			IngamePanel.SetActive(true);
			Time.timeScale = 1;
		}
	}

	public void BACK_Fuel_BTN()
	{
		// Closes the refill panel without a charge and restarts time.
		Refill_Panel.SetActive(false);
		IngamePanel.SetActive(true);
		Time.timeScale = 1;
	}

}
