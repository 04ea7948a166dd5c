// The start: builds the Boot scene in code, runs the frames (Boot loads Game), then reads typed
// commands from standard input and prints the screen after each. Log lines go to standard error.
using System;
using System.IO;
using UnityEngine;

Scenes.Start(Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.json"));
Console.WriteLine(Player.Screen());
string line;
while (!Host.quitRequested && (line = Console.ReadLine()) != null)
{
    string note = Player.Command(line);
    if (note != null) Console.WriteLine(note);
    Console.WriteLine(Player.Screen());
}
