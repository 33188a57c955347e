using System;
using System.Globalization;
using UnityEngine;

// The host: loads Main, then turns each line of input into a click, a key press, a wait or a look.
Scenes.Register(args.Length > 0 ? args[0] : null);
Scenes.Open("Main");
for (string line; (line = Console.ReadLine()?.Trim()) != null && line != "quit";)
{
    if (line == "")
    {
        continue;
    }
    if (Console.IsInputRedirected)
    {
        Console.WriteLine("> " + line);
    }
    if (line.StartsWith("wait "))
    {
        Engine.Run(float.Parse(line.Substring(5), CultureInfo.InvariantCulture));
    }
    else if (line == "a")
    {
        Engine.Press(KeyCode.A);
    }
    else if (line == "look")
    {
        Console.Write(Engine.Look() + "buttons: " + string.Join(", ", Scenes.Buttons.Keys) + "\n");
    }
    else if (Scenes.Buttons.TryGetValue(line, out var click))
    {
        click();
    }
    else
    {
        Console.WriteLine(Engine.scene + " has no button '" + line + "'");
    }
}
