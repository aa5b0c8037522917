// Drives the example's host as a player would, and starts the game afresh for each test.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public class Play
{
	// The scripts' statics, as they were when the program started.
	static readonly FieldInfo[] statics = new[] { typeof(Global), typeof(Menu), typeof(JsJester) }
		.SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.Static)).Where(f => !f.IsLiteral && !f.IsInitOnly).ToArray();
	static readonly object[] launch = statics.Select(f => f.GetValue(null)).ToArray();
	public readonly List<string> Lines = new List<string>();
	Host host;

	// A first run: nothing saved yet.
	public Play()
	{
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "chess-tests.prefs");
		File.Delete(PlayerPrefs.path);
		Runtime.Output = Lines.Add;
		Restart();
	}

	// Quits (the engine saves the preferences) and starts the program again.
	public void Restart()
	{
		if (host != null) PlayerPrefs.Save();
		for (int i = 0; i < statics.Length; i++) statics[i].SetValue(null, launch[i] is Array a ? a.Clone() : launch[i]);
		PlayerPrefs.Reload();
		host = new Host();
	}

	// Runs commands; returns what they printed.
	public string Do(params string[] commands)
	{
		int from = Lines.Count;
		foreach (var command in commands) host.Run(command);
		return string.Join("\n", Lines.Skip(from));
	}

	public static T Get<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	public static Scriptings Game { get { return Get<Scriptings>("Script1"); } }

	// From the splash through the menu into a game against the computer at the first skill.
	public void NewGame(string side)
	{
		Do("key", "click newgame", "click " + side, "click Skill_2", "wait 3.1", "click button");
	}
}
