// Stand-in for Unity's scene objects and components (UnityEngine): only what the game's scripts and the host call.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// True for any non-null reference, whereas Unity also gives false for a destroyed object.
		/// </summary>
		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		public override string ToString()
		{
			return name;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.Objects.Add(this);
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Only sets the flag, and Awake waits for the next Engine.Frame, whereas Unity runs Awake
		/// and OnEnable inside the call.
		/// </summary>
		public void SetActive(bool value)
		{
			active = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			component.name = name;
			components.Add(component);
			if (component is MonoBehaviour script)
			{
				Engine.Scripts.Add(script);
			}
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.Find(c => c is T) as T;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.Objects.Find(o => o.tag == tag && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public Camera camera
		{
			get { return GetComponent<Camera>(); }
		}

		public Rigidbody rigidbody
		{
			get { return GetComponent<Rigidbody>(); }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
	}

	public class Transform : Component
	{
		/// <summary>
		/// A plain field: assigning it keeps localPosition, so the world position moves, whereas
		/// Unity's setter keeps the world position.
		/// </summary>
		public Transform parent;
		public Vector3 localPosition;
		Quaternion localRotation = Quaternion.identity;

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
		}

		public void LookAt(Transform target)
		{
			rotation = Quaternion.LookRotation(target.position - position, new Vector3(0, 1, 0));
		}
	}

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5;

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float aspect = Screen.width * rect.width / (Screen.height * rect.height);
			return new Vector3(0.5f + local.x / (2 * orthographicSize * aspect), 0.5f + local.y / (2 * orthographicSize), local.z);
		}
	}

	public class Collider : Component
	{
		public float radius = 1;
	}

	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 velocity;
		internal Vector3 force;

		public void AddRelativeForce(float x, float y, float z)
		{
			force = force + new Vector3(x, y, z);
		}
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
		}
	}
}
