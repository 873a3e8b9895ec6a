// Stand-in for the Google Analytics plug-in: the scene's tracker logs each screen to the console.
public class GoogleAnalytics : UnityEngine.MonoBehaviour
{
	public static GoogleAnalytics instance;

	void Awake()
	{
		instance = this;
	}

	public void LogScreen(string title)
	{
		System.Console.WriteLine("[analytics] screen " + title);
	}
}
