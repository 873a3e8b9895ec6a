// Stand-in for Unity's player loop (the stand-in's own class, driven by the host): the loaded scene's objects,
// one frame of Awake, Start, FixedUpdate and the physics step, Update and OnGUI, and level loading.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly List<(string name, Action build)> Levels = new List<(string, Action)>();
		public static readonly List<GameObject> Objects = new List<GameObject>();
		public static readonly List<MonoBehaviour> Scripts = new List<MonoBehaviour>();
		public static readonly List<(Texture texture, Rect rect, Matrix4x4 matrix)> Draws = new List<(Texture, Rect, Matrix4x4)>();
		public static bool Quit;
		internal static int pending = -1;
		internal static bool inFrame;
		static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static void Begin(params (string name, Action build)[] levels)
		{
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			Levels.Clear();
			Levels.AddRange(levels);
			Quit = false;
			Time.timeScale = 1;
			Input.held.Clear();
			Input.acceleration = Vector3.zero;
			Application.LoadLevel(0);
		}

		public static void Frame()
		{
			inFrame = true;
			foreach (MonoBehaviour script in Scripts.ToArray())
			{
				if (!script.awoken && Live(script))
				{
					script.awoken = true;
					Send(script, "Awake");
				}
			}
			foreach (MonoBehaviour script in Scripts.ToArray())
			{
				if (!script.started && Live(script))
				{
					script.started = true;
					Send(script, "Start");
				}
			}
			// Runs one FixedUpdate and one physics step per frame whenever timeScale is above
			// zero, whereas Unity runs them as often as elapsed game time needs, in steps of
			// fixedDeltaTime.
			if (Time.timeScale > 0)
			{
				SendAll("FixedUpdate");
				Step();
			}
			SendAll("Update");
			Draws.Clear();
			foreach (MonoBehaviour script in Scripts.ToArray())
			{
				GUI.matrix = Matrix4x4.identity;
				Send(script, "OnGUI");
			}
			inFrame = false;
			if (pending >= 0)
			{
				Load();
			}
		}

		internal static void Load()
		{
			Application.loadedLevel = pending;
			pending = -1;
			Objects.Clear();
			Scripts.Clear();
			Draws.Clear();
			touching.Clear();
			Levels[Application.loadedLevel].build();
		}

		static bool Live(MonoBehaviour script)
		{
			return script.enabled && script.gameObject.activeInHierarchy;
		}

		static void SendAll(string message)
		{
			foreach (MonoBehaviour script in Scripts.ToArray())
			{
				Send(script, message);
			}
		}

		static void Send(MonoBehaviour script, string message, params object[] args)
		{
			MethodInfo method;
			if (!methods.TryGetValue((script.GetType(), message), out method))
			{
				method = methods[(script.GetType(), message)] = script.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			}
			if (method != null && Live(script))
			{
				method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
		}

		// Every collider is a sphere; a trigger fires on the step in which two spheres, one on a Rigidbody, begin to overlap.
		static void Step()
		{
			float dt = Time.fixedDeltaTime;
			foreach (GameObject o in Objects)
			{
				Rigidbody body = o.GetComponent<Rigidbody>();
				if (body && o.activeInHierarchy)
				{
					// Unlike Unity's Rigidbody there is no gravity or drag: velocity changes only
					// by the forces added since the last step.
					body.velocity = body.velocity + o.transform.rotation * body.force * (dt / body.mass);
					o.transform.position = o.transform.position + body.velocity * dt;
					body.force = Vector3.zero;
				}
			}
			HashSet<(GameObject, GameObject)> now = new HashSet<(GameObject, GameObject)>();
			List<GameObject> solid = Objects.FindAll(o => o.activeInHierarchy && o.GetComponent<Collider>());
			for (int i = 0; i < solid.Count; i++)
			{
				for (int j = i + 1; j < solid.Count; j++)
				{
					GameObject a = solid[i], b = solid[j];
					Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
					bool overlap = (a.transform.position - b.transform.position).N.Length() < ca.radius + cb.radius;
					// Any overlap fires OnTriggerEnter here, whereas Unity needs a collider marked
					// isTrigger.
					if (overlap && (a.GetComponent<Rigidbody>() || b.GetComponent<Rigidbody>()) && now.Add((a, b)) && !touching.Contains((a, b)))
					{
						Trigger(a, cb);
						Trigger(b, ca);
					}
				}
			}
			touching = now;
		}

		static void Trigger(GameObject o, Collider other)
		{
			foreach (Component component in o.components.ToArray())
			{
				if (component is MonoBehaviour script)
				{
					Send(script, "OnTriggerEnter", other);
				}
			}
		}
	}
}
