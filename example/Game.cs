/*
 * Runs the game as a text session: Engine state is reset, the scene builders are registered and
 * the menu is queued, then one command is read per line until input ends or the game quits. Each
 * command finds every object named by its second word and acts on scripts, input, time or output.
 * Frames run only here at start and inside wait and swipe.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts the game in the menu and plays it from typed commands, one a line, until the input ends
/// or the game quits: click, slide, tilt, swipe, wait, show, where, prefs (see the README).
/// </summary>
public static class Game
{
	public static void Main() => Run(Console.In, Console.Out);

	public static void Run(TextReader input, TextWriter output)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.Reset(output);
		Scenes.Register();
		Application.LoadLevel("Menú");
		// This frame only builds the menu: scripts are gathered before the pending load, so the
		// menu's Start calls run on the first later frame.
		Engine.Frame();
		string line;
		while (!Engine.Quit && (line = input.ReadLine()) != null)
		{
			string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// A missing word or a bad number reports the line and the session goes on; "click"
			// alone fails on a[1] in the check below.
			try
			{
				if (a.Length > 0)
					Command(a, output);
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
			{
				output.WriteLine("bad command: " + line);
			}
		}
	}

	static void Command(string[] a, TextWriter output)
	{
		// Every object with exactly that name, so in the flight scene "where Globo" prints all
		// three.
		GameObject[] named = Engine.Objects.Where(o => a.Length > 1 && o.name == a[1]).ToArray();
		if (named.Length == 0 && (a[0] == "click" || a[0] == "slide" || a[0] == "where"))
		{
			output.WriteLine("no object " + a[1]);
			return;
		}
		switch (a[0])
		{
			case "click":
				bool found = false;
				// Each script on each match is tried; the fourth word, parsed as an int, reaches
				// only a method that takes a parameter.
				foreach (MonoBehaviour b in named.SelectMany(o => o.GetComponents<MonoBehaviour>()))
					found |= Engine.Call(b, a[2], a.Length > 3 ? (object)int.Parse(a[3]) : null);
				if (!found)
					output.WriteLine("no method " + a[2] + " on " + a[1]);
				break;
			case "slide":
				named[0].GetComponent<Slider>().value = float.Parse(a[2]);
				break;
			case "tilt":
				Input.acceleration = new Vector3(float.Parse(a[1]), float.Parse(a[2]), float.Parse(a[3]));
				break;
			case "swipe":
				// The words after the command are x y pairs, one touch each; "swipe 10 0 5" drops
				// the 5 and makes one touch of (10, 0).
				Vector2[] moves = Enumerable.Range(0, (a.Length - 1) / 2).Select(i => new Vector2(float.Parse(a[2 * i + 1]), float.Parse(a[2 * i + 2]))).ToArray();
				// Began and Ended carry a zero delta; only Moved carries the pair.
				foreach (TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Moved, TouchPhase.Ended })
				{
					Input.touches = moves.Select(m => new Touch { phase = phase, deltaPosition = phase == TouchPhase.Moved ? m : Vector2.zero }).ToArray();
					Engine.Frame();
				}
				Input.touches = new Touch[0];
				break;
			case "wait":
				// Seconds over the 0.02 s frame, rounded: "wait 1" runs 50 frames, fewer if the
				// game quits meanwhile.
				for (int i = (int)Math.Round(float.Parse(a[1]) / Time.deltaTime); i > 0 && !Engine.Quit; i--)
					Engine.Frame();
				break;
			case "show":
				output.WriteLine("scene: " + Engine.Scene);
				GameObject[] shown = Engine.Objects.Where(o => o.activeInHierarchy).ToArray();
				foreach (Text t in shown.SelectMany(o => o.GetComponents<Text>()))
					output.WriteLine(t.gameObject.name + ": " + t.text);
				output.WriteLine("sky: " + RenderSettings.skybox + " fog: " + RenderSettings.fogColor + " ambient: " + RenderSettings.ambientLight);
				foreach (Light l in shown.SelectMany(o => o.GetComponents<Light>()))
					output.WriteLine("light " + l.gameObject.name + ": " + l.intensity);
				output.WriteLine("quality: " + QualitySettings.GetQualityLevel() + " sleep: " + Screen.sleepTimeout);
				break;
			case "where":
				foreach (GameObject o in named)
					output.WriteLine(o.name + " position " + o.transform.position + " euler " + o.transform.eulerAngles + " scale " + o.transform.localScale + " active " + o.activeInHierarchy);
				break;
			case "prefs":
				foreach (var p in Engine.Prefs)
					output.WriteLine(p.Key + " = " + Convert.ToString(p.Value, CultureInfo.InvariantCulture));
				break;
			default:
				output.WriteLine("unknown command: " + a[0]);
				break;
		}
	}
}
