/*
 * Base for tests that drive the host through text commands. The constructor wipes saved prefs and
 * starts the program, Run captures console output while sending commands, and the helpers find
 * scene objects by name and read their state. Parallel runs are disabled, so no two tests touch
 * the shared console, prefs or program at once.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test begins as a fresh install: nothing saved, the host just started on the main menu.
public abstract class Play
{
	protected Play()
	{
		PlayerPrefs.DeleteAll();
		Program.Begin();
	}

	protected static string Run(params string[] commands)
	{
		StringWriter output = new StringWriter();
		// Output is redirected on each call, so the returned text holds only what these commands
		// printed.
		Console.SetOut(output);
		foreach (string command in commands)
		{
			Program.Command(command);
		}
		return output.ToString();
	}

	// From the menu's first start into the city with this task and balance saved.
	protected static void City(int task, int dollars)
	{
		Run("frames 1");
		PlayerPrefs.SetInt("Task", task);
		PlayerPrefs.SetInt("Dollars", dollars);
		Run("click Start_GamePlay_Fnc", "frames 1");
	}

	protected static void FramesUntil(Func<bool> done)
	{
		// Gives up after 20000 frames even if done never turns true, so callers must assert the
		// state themselves.
		for (int i = 0; i < 20000 && !done(); i++)
		{
			Engine.Frame();
		}
	}

	protected static GameObject Find(string name)
	{
		return Program.Find(name);
	}

	protected static bool Active(string name)
	{
		return Find(name).activeSelf;
	}

	protected static string Text(string name)
	{
		return Find(name).GetComponent<Text>().text;
	}

	protected static float Value(string name)
	{
		return Find(name).GetComponent<Slider>().value;
	}

	protected static string[] ActiveMarkers()
	{
		return Engine.Objects.Where(o => (o.tag == "Ware" || o.tag == "Dest") && o.activeSelf).Select(o => o.name).ToArray();
	}

	protected static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.Equal(expected.x, actual.x, 3);
		Assert.Equal(expected.y, actual.y, 3);
		Assert.Equal(expected.z, actual.z, 3);
	}
}
