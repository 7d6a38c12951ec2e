// Starts the game: builds the scene, with its PlayerPrefs in the file named first, then reads one
// command a line and prints the status after each.
using System;
using UnityEngine;

var scene = new Scene(args.Length > 0 ? args[0] : "playerprefs.txt");
Console.WriteLine(scene.Status());
for (string line; !Application.hasQuit && (line = Console.ReadLine()) != null;)
{
    if (line.Trim() == "") continue;
    scene.Do(line);
    Console.WriteLine(scene.Status());
}
