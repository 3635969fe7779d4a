using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: plays Unity's part. It builds the one scene, then runs a frame of 1/60 s for each line
/// of standard input (the README gives the format), printing the engine's lines with the game time,
/// and at the end the last frame's screen text and a line for each object.
/// </summary>
public static class Program
{
	static string last;
	static int repeats;

	static void Print(string line)
	{
		if (line == last)
		{
			repeats++;
			return;
		}
		Flush();
		last = line;
		Console.WriteLine($"{Time.time,8:0.000}  {line}");
	}

	static void Flush()
	{
		if (repeats > 0)
			Console.WriteLine($"{Time.time,8:0.000}  (the line above {repeats} more times)");
		repeats = 0;
	}

	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	public static void Main()
	{
		Engine.Out = Print;
		DemoScene.Build();
		bool any = false;
		for (string line; (line = Console.ReadLine()) != null; any = true)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 2 && words[0] == "wait")
			{
				Engine.Run(Number(words[1]));
				continue;
			}
			if (words.Length >= 3 && words[0] == "send")
			{
				GameObject target = Engine.Find(words[1]);
				if (target)
					target.SendMessage(words[2], words.Length > 3 ? Number(words[3]) : null);
				else
					Console.WriteLine("no object " + words[1]);
			}
			else
			{
				foreach (string word in words)
				{
					string[] pair = word.Split('=');
					if (pair.Length == 1)
						Input.pressed.Add(word);
					else if (pair[0] == "click")
						Input.click = new Vector2(Number(pair[1].Split(',')[0]), Number(pair[1].Split(',')[1]));
					else
						Input.axes[pair[0]] = Number(pair[1]);
				}
			}
			Engine.Frame();
		}
		if (!any)
			Engine.Frame();
		Flush();
		Console.WriteLine("screen: " + string.Join(" | ", Engine.ScreenText));
		foreach (GameObject o in Engine.Objects)
		{
			string text = $"{o.name} at {o.transform.position} turned {o.transform.rotation}";
			if (o.light)
				text += $", light {(o.light.enabled ? "on" : "off")} {o.light.intensity:0.###} {o.light.color}";
			if (o.renderer)
				text += ", material " + o.renderer.material.color;
			Console.WriteLine(text);
		}
	}
}
