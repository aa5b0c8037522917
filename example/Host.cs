// The host's part of the engine for the example: it builds each scene's objects (Unity scenes are not
// written), runs the frames and answers the example's commands.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class Host
{
	/// <summary>
	/// Build is registered before Start is given the first scene's name, so every scene, logo
	/// included, is built by Build.
	/// </summary>
	public Host()
	{
		Runtime.BuildScene = Build;
		Runtime.Start("logo");
	}

	// Runs one command line; false once the game has quit.
	public bool Run(string line)
	{
		// Text after a '#' is dropped and runs of spaces collapse, so "wait 0.5  # pause" gives
		// the words wait and 0.5. A blank or comment-only line runs no frame and only reports
		// whether the game is still going.
		var words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return !Runtime.quit;
		switch (words[0])
		{
			case "wait":
				// The seconds become a frame count by dividing by Time.deltaTime and rounding.
				// With a frame time of 0.02, wait 0.2 runs 10 frames and wait 0.005 runs none. The
				// loop stops early once the game quits.
				for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Time.deltaTime); i > 0 && !Runtime.quit; i--) Runtime.Frame(null);
				break;
			case "click":
				// Two numbers after click are a screen point; a single word is looked up by
				// Target, and only that lookup can give null.
				var point = words.Length == 3 ? new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture)) : Target(words[1]);
				if (point == null) { Runtime.Print("nothing to click named " + words[1]); break; }
				// The point reaches Runtime.Frame for one frame only; the next frame gets null, so
				// the click lasts a single frame.
				Runtime.Frame(point);
				Runtime.Frame(null);
				break;
			case "key":
				// anyKey is set here and not cleared by this method; two frames then run with it.
				Input.anyKey = true;
				Runtime.Frame(null);
				Runtime.Frame(null);
				break;
			case "look":
				Look();
				break;
			case "inspect":
				// Prints only the public fields declared on each script's own class, not inherited
				// ones; static fields are read without an instance.
				foreach (var c in Components(words[1]))
					foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly))
						Runtime.Print(c.GetType().Name + "." + f.Name + " = " + Show(f.GetValue(f.IsStatic ? null : c)));
				break;
			case "call":
				// Every script on the object gets the call, with the remaining words passed as
				// strings; one frame then runs.
				foreach (var b in Components(words[1]).ToList()) Runtime.Invoke(b, words[2], words.Skip(3).ToArray<object>());
				Runtime.Frame(null);
				break;
			case "quit":
				Runtime.quit = true;
				break;
			default:
				Runtime.Print("unknown command: " + words[0]);
				break;
		}
		return !Runtime.quit;
	}

	/// <summary>
	/// Takes the first object in Runtime.All whose name matches exactly; when none does, it prints
	/// a notice and returns an empty array, so inspect and call then do nothing more.
	/// </summary>
	static MonoBehaviour[] Components(string name)
	{
		var go = Runtime.All().FirstOrDefault(o => o.name == name);
		if (go == null) Runtime.Print("no object named " + name);
		return go == null ? new MonoBehaviour[0] : Runtime.Components(go).OfType<MonoBehaviour>().ToArray();
	}

	/// <summary>
	/// GUI buttons win over scene objects: the last drawn button whose style has the name gives its
	/// rect centre. Otherwise an active object found by GameObject.Find is projected through the
	/// main camera, and null means neither exists.
	/// </summary>
	static Vector2? Target(string name)
	{
		var button = Runtime.drawn.LastOrDefault(d => d.kind == "button" && d.style == name);
		if (button != null) return button.rect.center;
		var go = GameObject.Find(name);
		return go == null ? (Vector2?)null : Camera.main.WorldToGUIPoint(go.transform.position);
	}

	/// <summary>
	/// The order of tests matters: a string is also IEnumerable and must be caught before the list
	/// case. Lists recurse, so a list of the strings a and b prints as ["a", "b"].
	/// </summary>
	static string Show(object value)
	{
		if (value == null) return "null";
		if (value is string s) return "\"" + s + "\"";
		if (value is UnityEngine.Object o) return o.name;
		if (value is GUIStyle style) return style.name;
		if (value is IEnumerable list) return "[" + string.Join(", ", list.Cast<object>().Select(Show)) + "]";
		return Convert.ToString(value, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Lists the scene name, every entry in Runtime.drawn, then each active object whose renderer
	/// is enabled with its mesh and material name, and each GUIText with its text.
	/// </summary>
	static void Look()
	{
		Runtime.Print("scene: " + Application.loadedLevelName);
		foreach (var d in Runtime.drawn) Runtime.Print("  " + d);
		foreach (var go in Runtime.All().Where(o => o.active))
		{
			var r = go.renderer;
			if (r != null && r.enabled) Runtime.Print("  object " + go.name + ": " + r.mesh + " " + (r.material == null ? "" : r.material.name));
			var text = go.GetComponent<GUIText>();
			if (text != null) Runtime.Print("  guitext " + go.name + " \"" + text.text + "\"");
		}
	}

	// Scenes, as shared/DESIGN.md lists them.
	public static void Build(string scene)
	{
		// A scene name with no case builds nothing, so that scene comes up empty.
		switch (scene)
		{
			case "logo":
				Add<Logo>("Logo").next_lvl = "FB_Start_connect";
				// The PublicGlobal object also carries a Global script, and both get their
				// Inspector fields filled.
				Fill(Add<PublicGlobal>("PublicGlobal").gameObject.AddComponent<Global>());
				Add<BD_online_game>("BD_online_game");
				Add<Facebook.IOSFacebookLoader>("IOSFacebookLoader");
				break;
			case "FB_Start_connect":
				Add<Menu>("Menu");
				break;
			case "preloud":
				Preload("Chess_scene");
				break;
			case "load_online_game":
				Preload("Chess_scene_ONLINE");
				break;
			case "loby":
				Add<Loby_fon>("Loby_fon");
				Add<Connect_text>("Connect_text").gameObject.AddComponent<GUIText>();
				break;
			case "Chess_scene":
				ChessScene(0);
				break;
			case "Chess_scene_ONLINE":
				ChessScene(21);
				break;
		}
	}

	static void Preload(string next)
	{
		var logo = Add<Logo>("Logo");
		logo.Flag_preload = true;
		logo.next_lvl = next;
	}

	// The board lies flat, a8 at (-3.5, -3.5) and h1 at (3.5, 3.5); the camera looks straight down.
	static void ChessScene(int statusTcp)
	{
		// statusTcp goes to Scriptings unchanged. The highlight planes and the TakeBack and Bonus
		// buttons get a Collider and Rigidbody through Clickable.
		var script1 = Model("Script1", Vector3.zero, "script");
		script1.AddComponent<JsJester>();
		Fill(script1.AddComponent<Scriptings>()).statusTcp = statusTcp;
		for (int i = 2; i <= 7; i++) Model("Script" + i, Vector3.zero, "script");
		Add<Option_game>("Option_game");
		Add<Pers_on_off>("Pers_on_off");
		new GameObject("Light1").AddComponent<Light>();
		new GameObject("Light2").AddComponent<Light>();
		foreach (var plane in new[] { "a8", "h1" }) Clickable(Model("plane_" + plane, Square(plane, 0), "highlight"));
		Model("black_rook_scaled_a8", Square("a8", 0.5f), "black");
		Model("white_rook_scaled_h1", Square("h1", 0.5f), "white");
		var board = Model("chessboard_min2", Vector3.zero, "board");
		// Each entry is a model name and its square; these pieces hang under the board's
		// transform, so they count as active only while the board is.
		foreach (var t in new[] { "pawn h2", "knight g1", "oponents_knight g3", "bishop f1", "rook h1", "queen d1", "king e1" })
			Model(t.Split(' ')[0], Square(t.Split(' ')[1], 0.5f), "piece", board.transform);
		Model("MoveParticle", Square("c3", 0.6f), "particle");
		Model("DragParticle", Square("e1", 0.6f), "particle");
		Clickable(Model("TakeBack", new Vector3(-5.5f, 0, 1.5f), "button"));
		Clickable(Model("Bonus", new Vector3(-5.5f, 0, -1.5f), "button"));
	}

	static Vector3 Square(string at, float height)
	{
		// Files run along x and ranks along z: e1 gives x = 4 - 3.5 = 0.5 and z = 3.5 - 0 = 3.5.
		return new Vector3(at[0] - 'a' - 3.5f, height, 3.5f - (at[1] - '1'));
	}

	/// <summary>
	/// Every model gets a renderer whose mesh is its own name and a fresh material named by the
	/// argument. Highlight models start with the renderer off, so Look skips them until something
	/// enables it.
	/// </summary>
	static GameObject Model(string name, Vector3 position, string material, Transform parent = null)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.position = position;
		var r = go.AddComponent<Renderer>();
		r.material = new Material { name = material };
		r.mesh = name;
		if (material == "highlight") r.enabled = false;
		return go;
	}

	static void Clickable(GameObject go)
	{
		go.AddComponent<Collider>();
		go.AddComponent<Rigidbody>();
	}

	static T Add<T>(string name) where T : MonoBehaviour, new()
	{
		return Fill(new GameObject(name).AddComponent<T>());
	}

	// Fields that the Inspector would fill get blank placeholders named after the field.
	static T Fill<T>(T script) where T : MonoBehaviour
	{
		// Only public instance fields that are still null are filled, so values from field
		// initialisers stay; field types not handled below stay null.
		foreach (var f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.GetValue(script) == null))
		{
			var t = f.FieldType;
			if (t == typeof(GUIStyle)) f.SetValue(script, new GUIStyle { name = f.Name });
			else if (typeof(Texture).IsAssignableFrom(t)) f.SetValue(script, new Texture2D { name = f.Name });
			else if (t == typeof(AudioSource)) f.SetValue(script, new GameObject(f.Name).AddComponent<AudioSource>());
			else if (t == typeof(GameObject)) f.SetValue(script, new GameObject(f.Name));
			else if (t == typeof(Transform))
			{
				// A Transform field gets an inactive model whose material carries the field's name
				// too, and the field holds that model's transform.
				var go = Model(f.Name, Vector3.zero, f.Name);
				go.active = false;
				f.SetValue(script, go.transform);
			}
		}
		return script;
	}
}
