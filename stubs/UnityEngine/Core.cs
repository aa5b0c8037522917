// Stand-in for the Unity engine (not Unity itself): the scene objects and components that the game's
// scripts call. Nothing is rendered; Runtime.cs drives the frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name = "";

		/// <summary>
		/// This stub casts the original to GameObject, so passing a component throws. Unity instead
		/// clones that component's whole object and returns the copied component.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var copy = ((GameObject)original).Clone(null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Only a GameObject is removed here and a component passed in is ignored, whereas Unity
		/// destroys that component.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject go) Runtime.Destroy(go);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			if (target is GameObject go) go.keepOnLoad = true;
			if (target is Component c) c.gameObject.keepOnLoad = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true, destroyed, keepOnLoad;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Runtime.objects.Add(this);
		}

		public bool active
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.active); }
			set { activeSelf = value; }
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Light light { get { return GetComponent<Light>(); } }

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SendMessage(string methodName, object value)
		{
			foreach (var b in components.OfType<MonoBehaviour>().ToList()) Runtime.Invoke(b, methodName, value);
		}

		public static GameObject Find(string name)
		{
			var parts = name.Split('/');
			var found = (parts.Length == 1 ? Runtime.All() : Runtime.objects.Where(o => !o.destroyed)).Where(o => o.name == parts[0]).ToList();
			for (int i = 1; i < parts.Length; i++)
				found = found.SelectMany(o => o.transform.children).Select(t => t.gameObject).Where(o => !o.destroyed && o.name == parts[i]).ToList();
			return found.FirstOrDefault(o => o.active);
		}

		internal GameObject Clone(Transform parent)
		{
			var copy = new GameObject(parent == null ? name + "(Clone)" : name) { activeSelf = activeSelf };
			if (parent != null) copy.transform.parent = parent;
			copy.transform.position = transform.position;
			copy.transform.rotation = transform.rotation;
			foreach (var c in components.Where(c => !(c is Transform)))
			{
				var cc = c.Copy();
				cc.gameObject = copy;
				copy.components.Add(cc);
			}
			foreach (var child in transform.children.ToList()) child.gameObject.Clone(copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Light light { get { return gameObject.light; } }
		public GUIText guiText { get { return gameObject.GetComponent<GUIText>(); } }
		public bool active { get { return gameObject.active; } set { gameObject.active = value; } }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
		/// <summary>
		/// MemberwiseClone keeps references as they are, so a cloned script's fields still point at
		/// the original's objects. Unity's Instantiate redirects references inside the copied
		/// hierarchy to the copies.
		/// </summary>
		internal virtual Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform == null) Runtime.objects.Remove(gameObject); else parentTransform.children.Remove(this);
				parentTransform = value;
				if (value == null) Runtime.objects.Add(gameObject); else value.children.Add(this);
			}
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) { Debug.Log(message); }

		public void StartCoroutine(System.Collections.IEnumerator routine) { Runtime.StartCoroutine(routine); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
		// The model it draws, named for the example's look.
		public string mesh = "";
	}

	public class Material : Object { }

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public class Rigidbody : Component
	{
		public Vector3 position { get { return transform.position; } }
	}

	// A box of the given size around the object's position, seen from above.
	public class Collider : Component
	{
		public Vector3 size = Vector3.one;
	}

	public class GUIText : Component
	{
		public string text = "";
	}

	public class AudioSource : Behaviour
	{
		/// <summary>
		/// Play does nothing in this stub, whereas Unity plays the source's clip.
		/// </summary>
		public void Play() { }
	}

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		// Data files ship in a Resources folder beside the program, as Unity packs them into the build.
		public static Object Load(string path)
		{
			var file = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return System.IO.File.Exists(file) ? new TextAsset { name = path, text = System.IO.File.ReadAllText(file) } : null;
		}
	}
}
