/*
 * Reacts to the player entering trigger colliders. A "Ware" pickup sets the shared check flag to
 * true, and a "Dest" drop-off clears it, pays the reward for the saved task and advances the task.
 * Both cases hide the touched object and raise Task_Check, which GameContollerScript's Update
 * consumes.
 */
using UnityEngine;

public class TaskScript : MonoBehaviour
{
	public static bool Task_Check;
	public GameObject Task_button;
	private int  Money;
	void Start ()
	{
		// The static flag survives scene reloads, so it is cleared here.
		Task_Check = false;
	}
	

	void Update ()
	{
	
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "Ware")
		{
			GameContollerScript.check = true;
			Task_button.SetActive(true);
			other.gameObject.SetActive(false);
			Task_Check = true;
		}

		else if (other.gameObject.tag == "Dest")
		{
			GameContollerScript.check = false;
			Task_button.SetActive(true);
			other.gameObject.SetActive(false);

			// The reward is 100 times the task number: task 3 adds 300 dollars and moves to task
			// 4. Task 5 pays 500 and stays at 5. Any other saved value pays nothing and leaves
			// Task unchanged.
			if (PlayerPrefs.GetInt("Task") == 1)
			{
				Money = PlayerPrefs.GetInt("Dollars");
				Money = Money+100;
				PlayerPrefs.SetInt("Dollars",Money);
				PlayerPrefs.SetInt("Task",2);								
			}
			else if (PlayerPrefs.GetInt("Task") == 2)
			{
				Money = PlayerPrefs.GetInt("Dollars");
				Money = Money+200;
				PlayerPrefs.SetInt("Dollars",Money);
				PlayerPrefs.SetInt("Task",3);								
			}
			else if (PlayerPrefs.GetInt("Task") == 3)
			{
				Money = PlayerPrefs.GetInt("Dollars");
				Money = Money+300;
				PlayerPrefs.SetInt("Dollars",Money);
				PlayerPrefs.SetInt("Task",4);								
			}
			else if (PlayerPrefs.GetInt("Task") == 4)
			{
				Money = PlayerPrefs.GetInt("Dollars");
				Money = Money+400;
				PlayerPrefs.SetInt("Dollars",Money);
				PlayerPrefs.SetInt("Task",5);								
			}
			else if (PlayerPrefs.GetInt("Task") == 5)
			{
				Money = PlayerPrefs.GetInt("Dollars");
				Money = Money+500;
				PlayerPrefs.SetInt("Dollars",Money);
				PlayerPrefs.SetInt("Task",5);								
			}
			
			Task_Check = true;

		}

	}
}
