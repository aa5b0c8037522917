// The example: reads the host's commands from standard input, one a line, starting in scene "logo".
using System;
using UnityEngine;

PlayerPrefs.path = Environment.GetEnvironmentVariable("CHESS_PREFS") ?? PlayerPrefs.path;
var host = new Host();
string line;
while ((line = Console.ReadLine()) != null && host.Run(line)) { }
// The engine writes the preferences when the game quits.
PlayerPrefs.Save();
