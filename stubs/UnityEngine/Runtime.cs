// Stand-in for the Unity engine's player loop (not part of Unity's API): the scene's objects, one frame
// at a time (Awake, Start, Update, coroutines, OnGUI, then destroys and a level load), and what the
// scripts drew, for the example that hosts the game.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Drawn
	{
		public string kind, style, text;
		public Rect rect;
		public override string ToString() { return kind + " " + style + " " + rect + (text.Length > 0 ? " \"" + text + "\"" : ""); }
	}

	public static class Runtime
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<IEnumerator> routines = new List<IEnumerator>();
		static List<Drawn> drawing = new List<Drawn>();
		static Vector2? click;
		internal static string pendingLevel;
		public static bool quit;
		public static List<Drawn> drawn = new List<Drawn>();
		public static Action<string> Output = Console.WriteLine;
		// Builds the objects of a scene by its name; set by the host.
		public static Action<string> BuildScene;

		public static void Print(string line) { Output(line); }

		public static IEnumerable<GameObject> All()
		{
			var stack = new Stack<GameObject>(objects.AsEnumerable().Reverse());
			while (stack.Count > 0)
			{
				var go = stack.Pop();
				if (go.destroyed) continue;
				yield return go;
				foreach (var child in go.transform.children.AsEnumerable().Reverse()) stack.Push(child.gameObject);
			}
		}

		public static IEnumerable<Component> Components(GameObject go) { return go.components; }

		// A fresh start of the game in its first scene.
		public static void Start(string scene)
		{
			objects.Clear();
			routines.Clear();
			quit = false;
			LoadLevel(scene);
		}

		public static void LoadLevel(string name)
		{
			pendingLevel = null;
			foreach (var go in objects.Where(o => !o.keepOnLoad)) go.destroyed = true;
			objects.RemoveAll(o => o.destroyed);
			Application.loadedLevelName = name;
			Print("level: " + name);
			BuildScene(name);
		}

		internal static void Destroy(GameObject go) { go.destroyed = true; }

		// One frame; a click (GUI point, from the top left) holds the mouse button down for it.
		public static void Frame(Vector2? clickAt)
		{
			click = clickAt;
			Input.mouseDown = clickAt != null;
			if (clickAt != null) Input.mousePosition = new Vector3(clickAt.Value.x, Screen.height - clickAt.Value.y, 0);
			var behaviours = All().Where(o => o.active).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
			foreach (var b in behaviours.Where(b => !b.awoken)) { b.awoken = true; Invoke(b, "Awake"); }
			foreach (var b in behaviours.Where(b => !b.started)) { b.started = true; Invoke(b, "Start"); }
			foreach (var b in behaviours) Invoke(b, "Update");
			foreach (var routine in routines.ToList())
				if (!(routine.Current is WWW www && !www.isDone)) Step(routine);
			drawing = new List<Drawn>();
			foreach (var b in behaviours) Invoke(b, "OnGUI");
			drawn = drawing;
			foreach (var go in All().ToList().Where(o => o.transform.parent != null && o.transform.parent.gameObject.destroyed)) go.destroyed = true;
			objects.RemoveAll(o => o.destroyed);
			foreach (var go in All()) go.transform.children.RemoveAll(t => t.gameObject.destroyed);
			click = null;
			Input.mouseDown = Input.anyKey = false;
			if (pendingLevel != null) LoadLevel(pendingLevel);
		}

		internal static void Draw(string kind, Rect rect, string style, string text)
		{
			drawing.Add(new Drawn { kind = kind, rect = rect, style = style, text = text ?? "" });
		}

		internal static bool TakeClick(Rect rect)
		{
			if (click == null || !rect.Contains(click.Value)) return false;
			click = null;
			return true;
		}

		public static void StartCoroutine(IEnumerator routine)
		{
			routines.Add(routine);
			Step(routine);
		}

		static void Step(IEnumerator routine)
		{
			try
			{
				if (routine.MoveNext()) return;
			}
			catch (Exception e)
			{
				Print("exception: " + e.GetType().Name + ": " + e.Message);
			}
			routines.Remove(routine);
		}

		// Calls a script's method by name, public or not, as the engine and SendMessage do; string
		// arguments are converted to the parameter types. An exception is printed and play goes on.
		public static object Invoke(MonoBehaviour b, string name, params object[] args)
		{
			MethodInfo method = null;
			for (var t = b.GetType(); method == null && t != null; t = t.BaseType)
				method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
			if (method == null) return null;
			try
			{
				var ps = method.GetParameters();
				var values = args.Select((a, i) => a is string s && ps[i].ParameterType != typeof(string) ? Convert.ChangeType(s, ps[i].ParameterType) : a).ToArray();
				var result = method.Invoke(b, values);
				if (result is IEnumerator routine) StartCoroutine(routine);
				return result;
			}
			catch (Exception e)
			{
				var inner = e is TargetInvocationException ? e.InnerException : e;
				Print("exception: " + inner.GetType().Name + ": " + inner.Message + " (" + b.GetType().Name + "." + name + ")");
				return null;
			}
		}
	}
}
