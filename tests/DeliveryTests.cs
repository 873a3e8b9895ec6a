/*
 * Plays the city level through the host's text commands and checks the delivery loop. The saved
 * task chooses which warehouse marker is live, a pickup briefs the drop leg, and a delivery pays
 * and advances the saved task. The timer and fuel bars end the run when either empties. Pay,
 * balance and task number are read from PlayerPrefs as well as from the on-screen text, so each
 * check covers both the save and the display. Frame counts stand in for time, since each frame
 * runs one FixedUpdate while timeScale is above zero.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DeliveryTests : Play
{
	/// <summary>
	/// The briefing expected both when a task is first opened and after a delivery moves on to the
	/// next pickup.
	/// </summary>
	const string Pickup = "Go to the Ware-House to collect the package and drop at the mentioned address. \n\nFollow the arrow to each the destination.";

	[Fact]
	public void CityStartsAtTheSavedTaskWithTheBarsHeldFull()
	{
		City(3, 250);
		Assert.Equal(new[] { "Ware_3" }, ActiveMarkers());
		Assert.Equal("250", Text("Dollars_Text"));
		Run("frames 100");
		// Nothing drains before Start_Task_Fnc, so 100 frames still leave both bars at 1.
		Assert.Equal(new[] { 1f, 1f }, new[] { Value("Timer_Slider"), Value("Fuel_Slider") });
	}

	[Fact]
	public void BriefingFreezesTimeAndStartingTheTaskDrainsTimerAndFuel()
	{
		City(1, 0);
		Run("click Task_Fnc", "frames 10");
		Assert.Equal(0, Time.timeScale);
		Assert.False(Active("IngamePanel"));
		Assert.Equal(Pickup, Text("Task_Text"));
		Run("click Start_Task_Fnc", "frames 10");
		Assert.False(Active("TaskPanel"));
		Assert.True(Active("IngamePanel"));
		Assert.Equal(1, Time.timeScale);
		// Ten running frames take the timer from 1 to 0.999 and fuel to 0.998, so they drain by
		// 0.0001 and 0.0002 a frame.
		Assert.Equal(0.999f, Value("Timer_Slider"), 4);
		Assert.Equal(0.998f, Value("Fuel_Slider"), 4);
	}

	[Fact]
	public void GameOverSaysWhetherTimeOrFuelRanOut()
	{
		City(1, 200);
		Run("click Start_Task_Fnc");
		// At 0.0002 a frame, fuel empties after 5000 frames, by which time the timer has fallen by
		// 0.5.
		FramesUntil(() => Time.timeScale == 0);
		Assert.Equal(0, Value("Fuel_Slider"));
		Assert.Equal(0.5f, Value("Timer_Slider"), 3);
		Assert.True(Active("GameOverPanel"));
		Assert.Equal("Task Cannot be completed due to the low fuel.", Text("GO_Text"));

		// Two refills of 100 spend the 200. After the first, 2500 frames leave timer 0.25 and fuel
		// 0.5. The second fills fuel again, so the timer runs out 2500 frames later with fuel back
		// at 0.5.
		Run("open Refill_Panel", "click OK_Fuel_100", "frames 2500", "open Refill_Panel", "click OK_Fuel_100");
		FramesUntil(() => Time.timeScale == 0);
		Assert.Equal(0, Value("Timer_Slider"));
		Assert.Equal(0.5f, Value("Fuel_Slider"), 2);
		Assert.Equal("You have not completed the task in specified time.", Text("GO_Text"));
	}

	[Fact]
	public void PickupBriefsTheDropLegAndShowsTheDestination()
	{
		City(2, 0);
		// Goto puts the truck on the marker, and the next frame's physics step sees the overlap
		// and fires the pickup trigger.
		Run("goto Ware_2", "frames 1");
		Assert.True(GameContollerScript.check);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Active("TaskPanel"));
		Assert.Contains("Earn $200 ", Text("Task_Text"));
		Assert.Equal(new[] { "Dest_2" }, ActiveMarkers());
	}

	[Fact]
	public void DeliveryPaysAndMovesOnToTheNextWarehouse()
	{
		City(2, 50);
		Run("goto Ware_2", "frames 1", "click Start_Task_Fnc", "goto Dest_2", "frames 1");
		// Task 2 pays 200, so 50 becomes 250, and the saved task moves to 3.
		Assert.Equal(new[] { 250, 3 }, new[] { "Dollars", "Task" }.Select(PlayerPrefs.GetInt));
		Assert.Equal("250", Text("Dollars_Text"));
		Assert.False(GameContollerScript.check);
		Assert.Equal(Pickup, Text("Task_Text"));
		Assert.Equal(new[] { "Ware_3" }, ActiveMarkers());
	}

	[Fact]
	public void EachTaskPaysOneHundredTimesItsNumberAndTaskFiveRepeats()
	{
		City(1, 0);
		// Task N pays 100 × N, and the saved task stops at 5, so the sixth run repeats task 5 for
		// 500.
		int[] pay = { 100, 200, 300, 400, 500, 500 };
		int dollars = 0;
		for (int i = 0; i < pay.Length; i++)
		{
			int task = PlayerPrefs.GetInt("Task");
			Run("goto Ware_" + task, "frames 1");
			Assert.Contains("Earn $" + pay[i] + " ", Text("Task_Text"));
			Run("click Start_Task_Fnc", "goto Dest_" + task, "frames 1", "click Start_Task_Fnc");
			dollars += pay[i];
			Assert.Equal(new[] { dollars, System.Math.Min(i + 2, 5) }, new[] { "Dollars", "Task" }.Select(PlayerPrefs.GetInt));
		}
	}

	[Fact]
	public void PauseResumeRestartAndMainMenu()
	{
		City(2, 300);
		Run("click Start_Task_Fnc", "frames 10");
		Assert.Contains("[ad] interstitial", Run("click Pause_Fnc", "frames 1000"));
		Assert.Equal(0, Time.timeScale);
		Assert.True(Active("PausePanel"));
		Run("click Resume_Fnc", "frames 10");
		Assert.False(Active("PausePanel"));
		Assert.Equal(1, Time.timeScale);
		// The 1000 paused frames drain nothing, so the timer shows only the 20 running frames: 1 -
		// 20 × 0.0001.
		Assert.Equal(0.998f, Value("Timer_Slider"), 4);

		GameObject controller = Find("GameController");
		// Restart rebuilds the city with new objects but keeps task 2 and the 300 balance.
		Assert.Contains("[ad] interstitial", Run("click Restart_Fnc", "frames 1"));
		Assert.NotSame(controller, Find("GameController"));
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(new[] { "Ware_2" }, ActiveMarkers());
		Assert.Equal("300", Text("Dollars_Text"));

		Assert.Contains("[ad] interstitial", Run("click MainMenu_Fnc"));
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void RefuelCostsMoneyAndNeedsEnoughOfIt()
	{
		City(1, 150);
		// 1000 frames burn fuel to 0.8, and OK_Fuel_100 takes 100 of the 150 and fills the bar.
		Run("click Start_Task_Fnc", "frames 1000", "open Refill_Panel", "click OK_Fuel_100");
		Assert.Equal(50, PlayerPrefs.GetInt("Dollars"));
		Assert.Equal(1, Value("Fuel_Slider"));
		Assert.False(Active("Refill_Panel"));

		// With 50 left, the 100 refill is refused and the panel stays open. The 50 refill then
		// spends exactly what remains.
		Run("frames 1000", "open Refill_Panel", "click OK_Fuel_100");
		Assert.Equal(50, PlayerPrefs.GetInt("Dollars"));
		Assert.Equal(0.8f, Value("Fuel_Slider"), 3);
		Assert.True(Active("Refill_Panel"));
		Run("click OK_Fuel_50");
		Assert.Equal(0, PlayerPrefs.GetInt("Dollars"));
		Assert.Equal(1, Value("Fuel_Slider"));
		Assert.False(Active("Refill_Panel"));
		Assert.Equal(1, Time.timeScale);

		// With zero dollars, even the 50 refill is refused.
		Run("frames 1000", "open Refill_Panel", "click OK_Fuel_50");
		Assert.Equal(0.8f, Value("Fuel_Slider"), 3);
		Assert.True(Active("Refill_Panel"));
		Run("click BACK_Fuel_BTN");
		Assert.False(Active("Refill_Panel"));
		Assert.True(Active("IngamePanel"));
	}
}
