using System;
using System.Globalization;
using UnityEngine;

// The start: loads the scene and plays it from typed commands, one a line: click NAME, space,
// wait SECONDS. After each it prints the screen.
Scene.Load();
Print();
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
        continue;
    }
    string error = null;
    if (words.Length == 2 && words[0] == "click")
    {
        error = Scene.Click(words[1]);
    }
    else if (words.Length == 1 && words[0] == "space")
    {
        Scene.Space();
    }
    else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
    {
        Engine.Run(seconds);
    }
    else
    {
        error = "unknown command: " + line + " (click NAME, space, wait SECONDS)";
    }
    if (error != null)
    {
        Console.WriteLine(error);
        continue;
    }
    Print();
}

static void Print()
{
    foreach (string shown in Scene.Show())
    {
        Console.WriteLine(shown);
    }
}
