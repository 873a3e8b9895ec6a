// The host: builds the two scenes in code, as their scene files would, and plays them from commands read one a line.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Runs until a script calls Application.Quit or input ends. Quit is checked before each read,
	/// so lines after a quit stay unread. A command that throws, such as one naming an unknown
	/// object, prints its message and the loop goes on.
	/// </summary>
	public static void Main()
	{
		Begin();
		string line;
		while (!Engine.Quit && (line = Console.ReadLine()) != null)
		{
			try
			{
				Command(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
		}
	}

	/// <summary>
	/// The screen size feeds the mini-map camera's aspect and GUI positions. Engine.Begin resets
	/// input and time and registers the levels in index order (0 the menu, 1 the city). It then
	/// loads level 0 at once, since no frame is running.
	/// </summary>
	public static void Begin()
	{
		Screen.width = 800;
		Screen.height = 480;
		Engine.Begin(("MainMenu", MainMenu), ("City Test scaled", City));
	}

	public static void Command(string line)
	{
		// RemoveEmptyEntries makes a blank line yield no words, so FirstOrDefault gives null and
		// the null case does nothing.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault())
		{
			case "frames":
				// The count defaults to 1. A count of 0 or less runs no frames, and a quit inside
				// a frame stops the rest.
				for (int i = words.Length > 1 ? int.Parse(words[1]) : 1; i > 0 && !Engine.Quit; i--)
				{
					Engine.Frame();
				}
				break;
			case "click":
				// The copy matters: a clicked method that loads a level clears Engine.Scripts at
				// once, because no frame is running. Only public methods declared on the script's
				// own type match, and each script that has one is called. Extra words are parsed
				// as bools, and a wrong argument count throws through to Main.
				foreach (MonoBehaviour script in Engine.Scripts.ToArray())
				{
					MethodInfo method = script.GetType().GetMethod(words[1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
					method?.Invoke(script, words.Skip(2).Select(word => (object)bool.Parse(word)).ToArray());
				}
				break;
			case "open":
				// Find returns the first object with that name in creation order, or null, which
				// makes this line throw.
				Find(words[1]).SetActive(true);
				break;
			case "press":
				// Names match KeyCode names for GetKey and button names for GetButton, and they
				// stay held until release.
				Input.held.Add(words[1]);
				break;
			case "release":
				Input.held.Remove(words[1]);
				break;
			case "tilt":
				// Parsed with the invariant culture that Engine.Begin sets, so a dot is the
				// decimal point.
				Input.acceleration = new Vector3(float.Parse(words[1]), float.Parse(words[2]), float.Parse(words[3]));
				break;
			case "slide":
				// The Slider clamps its value, so 1.5 becomes 1.
				Find(words[1]).GetComponent<Slider>().value = float.Parse(words[2]);
				break;
			case "goto":
				// Only moves the truck. A trigger from the new overlap fires in the next frame's
				// physics step, and only while timeScale is above zero.
				Find("Truck").transform.position = Find(words[1]).transform.position;
				break;
			case "show":
				Show();
				break;
			case null:
				break;
			default:
				Console.WriteLine("commands: frames N, click METHOD [true|false], open NAME, press NAME, release NAME, tilt X Y Z, slide NAME V, goto NAME, show");
				break;
		}
	}

	public static GameObject Find(string name)
	{
		return Engine.Objects.Find(o => o.name == name);
	}

	static void Show()
	{
		Console.WriteLine("level " + Application.loadedLevel + " \"" + Engine.Levels[Application.loadedLevel].name + "\", timeScale " + Time.timeScale);
		foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy))
		{
			Text text = o.GetComponent<Text>();
			Slider slider = o.GetComponent<Slider>();
			Console.WriteLine(o.name + " " + o.transform.position + " " + o.transform.eulerAngles + (text ? " \"" + text.text.Replace("\n", "\\n") + "\"" : "") + (slider ? " " + slider.value : ""));
		}
		foreach (var draw in Engine.Draws)
		{
			// Reads the GUI matrix's turn about z as atan2(m10, m00) in degrees, shifted into
			// 0..360, so a turn of -15 degrees prints 345.00.
			Console.WriteLine("draw " + draw.texture + " " + draw.rect + " turned " + ((Math.Atan2(draw.matrix[1, 0], draw.matrix[0, 0]) * 180 / Math.PI + 360) % 360).ToString("F2"));
		}
		// Prints the public static fields of each script type once, even when a type has several
		// instances.
		foreach (Type type in Engine.Scripts.Select(script => script.GetType()).Distinct())
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				Console.WriteLine(type.Name + "." + field.Name + " = " + field.GetValue(null));
			}
		}
	}

	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		GameObject o = new GameObject(name);
		// The parent is set before the active flag, so an inactive panel also hides its children
		// through activeInHierarchy.
		o.transform.parent = parent ? parent.transform : null;
		o.SetActive(active);
		return o;
	}

	/// <summary>
	/// The order of AddComponent calls here becomes the Scripts order, which is the order in which
	/// every message reaches the scripts.
	/// </summary>
	static void MainMenu()
	{
		Make("GAv4").AddComponent<GoogleAnalytics>();
		MainMenuScript menu = Make("MenuController").AddComponent<MainMenuScript>();
		menu.MainPanel = Make("MainPanel");
		menu.DollarsText = Make("DollarsText", menu.MainPanel).AddComponent<Text>();
		menu.SettingPanel = Make("SettingPanel", null, false);
		menu.MusicON = Make("MusicON", menu.SettingPanel);
		menu.MusicOFF = Make("MusicOFF", menu.SettingPanel);
		menu.SoundON = Make("SoundON", menu.SettingPanel);
		menu.SoundOFF = Make("SoundOFF", menu.SettingPanel);
		menu.QuitPanel = Make("QuitPanel", null, false);
		menu.Music = Make("Music");
		menu.Sound = Make("Sound");
		menu.LoadingText = Make("LoadingText", null, false);
	}

	static void City()
	{
		Make("GAv4").AddComponent<GoogleAnalytics>();
		GameContollerScript game = Make("GameController").AddComponent<GameContollerScript>();
		game.IngamePanel = Make("IngamePanel");
		game.Timer_Slider = Make("Timer_Slider", game.IngamePanel).AddComponent<Slider>();
		game.Fuel_Slider = Make("Fuel_Slider", game.IngamePanel).AddComponent<Slider>();
		game.Dollars_Text = Make("Dollars_Text", game.IngamePanel).AddComponent<Text>();
		game.Task_Button = Make("Task_Button", game.IngamePanel);
		// The throttle is reachable only through the accelerometer script's mySlider, and 0.5 is
		// its starting position.
		Slider throttle = Make("Throttle", game.IngamePanel).AddComponent<Slider>();
		throttle.value = 0.5f;
		game.TaskPanel = Make("TaskPanel", null, false);
		game.Task_Text = Make("Task_Text", game.TaskPanel).AddComponent<Text>();
		game.PausePanel = Make("PausePanel", null, false);
		game.GameOverPanel = Make("GameOverPanel", null, false);
		game.GO_Text = Make("GO_Text", game.GameOverPanel).AddComponent<Text>();
		game.Refill_Panel = Make("Refill_Panel", null, false);
		// Task N gets Ware_N at (20N, 0, -30) and Dest_N at (-20N, 0, -60); for N = 2 these are
		// (40, 0, -30) and (-40, 0, -60). Markers start inactive, so one triggers only after the
		// game activates it.
		for (int i = 0; i < game.Ware_Tasks.Length; i++)
		{
			game.Ware_Tasks[i] = Marker("Ware_" + (i + 1), "Ware", new Vector3(20 * (i + 1), 0, -30));
			game.Dest_Tasks[i] = Marker("Dest_" + (i + 1), "Dest", new Vector3(-20 * (i + 1), 0, -60));
		}
		GameObject truck = Make("Truck");
		// A trigger needs a Rigidbody on one of the pair, so the truck carries both a Rigidbody
		// and a Collider.
		truck.AddComponent<Rigidbody>();
		truck.AddComponent<Collider>();
		truck.AddComponent<TaskScript>().Task_button = game.Task_Button;
		accellerometerScript tilt = truck.AddComponent<accellerometerScript>();
		tilt.mySlider = throttle;
		tilt.caliberationBox = Make("CalibrationBox");
		truck.AddComponent<CarControllerScript>();
		GameObject arrow = Make("Arrow", truck);
		// As a child, the arrow keeps this offset in the truck's frame, 3 units above it.
		arrow.transform.localPosition = new Vector3(0, 3, 0);
		arrow.AddComponent<DestinationScript>();
		GameObject map = Make("MiniMapCamera");
		// Euler(90, 0, 0) turns the camera's forward from +z to -y, straight down. Its rect is the
		// top-right 30% of the screen.
		map.transform.rotation = Quaternion.Euler(90, 0, 0);
		Camera camera = map.AddComponent<Camera>();
		camera.rect = new Rect(0.7f, 0.7f, 0.3f, 0.3f);
		map.AddComponent<MiniMapFellowScript>().Target = truck;
		ArrowRotationScript pointer = map.AddComponent<ArrowRotationScript>();
		pointer.Player = truck.transform;
		// Show prints draws by texture name, hence the name.
		pointer.PlayerArrow = new Texture2D(15, 15) { name = "PlayerArrow" };
		pointer.MiniMapCamera = camera;
	}

	static GameObject Marker(string name, string tag, Vector3 position)
	{
		GameObject marker = Make(name, null, false);
		marker.tag = tag;
		marker.transform.position = position;
		marker.AddComponent<Collider>();
		return marker;
	}
}
