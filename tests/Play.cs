using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game through the example's own scenes and command loop, from empty saved settings.</summary>
public abstract class Play
{
	/// <summary>From the menu to a started flight from Valle, 300 high, with the ridge beside its path 4 to 7 s in.</summary>
	protected static readonly string[] FromValle = { "click Mapa Derecha", "click Mapa Volar", "wait 3", "click Player IniciarJuego" };

	protected Play()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt"));
		Console.SetError(TextWriter.Null);
		Engine.Reset(TextWriter.Null);
	}

	/// <summary>Starts the game, types the lines, and returns what it printed.</summary>
	protected static string Run(params string[] lines)
	{
		StringWriter output = new StringWriter();
		Game.Run(new StringReader(string.Join("\n", lines)), output);
		return output.ToString();
	}

	protected static string Fly(params string[] lines) => Run(FromValle.Concat(lines).ToArray());

	protected static GameObject Object(string name) => Engine.Objects.First(o => o.name == name);
	protected static T Get<T>(string name) where T : Component => Object(name).GetComponent<T>();
	protected static string Shown(string name) => Get<Text>(name).text;
	protected static int Saved(string key) => PlayerPrefs.GetInt(key);
	protected static void Save(string key, int value) => PlayerPrefs.SetInt(key, value);

	/// <summary>What each `show` printed for the named text, in order.</summary>
	protected static string[] Values(string output, string name) =>
		output.Split('\n').Where(l => l.StartsWith(name + ": ")).Select(l => l.Substring(name.Length + 2)).ToArray();
}
