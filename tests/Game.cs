using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the program does, from the PlayerPrefs a test gives, and drives it with the
// program's own typed commands.
public static class Game
{
	public static List<string> Printed = new List<string>();

	// prefs: key, value pairs (int, float or string). The menu level is always built first, as the
	// program starts there; "play" is then loaded as GoPlay loads it.
	public static void Start(string level, params object[] prefs)
	{
		Host.Reset();
		controllScript.SetType(0);
		controllScript.SetPage(0);
		Printed.Clear();
		Host.Print = Printed.Add;
		for (int i = 0; i + 1 < prefs.Length; i += 2)
		{
			string key = (string)prefs[i];
			if (prefs[i + 1] is int) PlayerPrefs.SetInt(key, (int)prefs[i + 1]);
			else if (prefs[i + 1] is float) PlayerPrefs.SetFloat(key, (float)prefs[i + 1]);
			else PlayerPrefs.SetString(key, (string)prefs[i + 1]);
		}
		Levels.Register();
		Host.Start("_main");
		Host.Frame();
		if (level != "_main")
		{
			Host.Start(level);
			Host.Frame();
		}
	}

	public static void Do(params string[] lines)
	{
		foreach (string line in lines) Assert.True(Program.Run(line), line);
	}

	public static bool Shows(string name) { return Program.Visible(name) != null; }

	public static string Texture(string name) { return Program.Visible(name).texture.name; }

	public static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	public static bool Said(string text) { return Printed.Exists(line => line.Contains(text)); }

	public static string Tex(string path) { return GameObject.Find(path).guiTexture.texture.name; }

	// The digits a number group shows, leftmost first ("hud_slash" reads "/", "hud_star" "*").
	public static string Digits(string path)
	{
		Transform group = GameObject.Find(path).transform;
		string s = "";
		for (int i = group.childCount - 1; i >= 0; i--)
		{
			GUITexture g = group.FindChild("Number_" + i).guiTexture;
			if (g.gameObject.active && g.enabled) s += g.texture.name.Substring(g.texture.name.IndexOf('_') + 1).Replace("slash", "/").Replace("star", "*");
		}
		return s;
	}

	public static _TopScript Top { get { return Get<_TopScript>("_controll"); } }

	// Starts the play level from the save and sits through the intro.
	public static _TopScript Play(params object[] prefs)
	{
		Start("play", prefs);
		Do("wait 3.5");
		return Top;
	}

	public static EnemyAIScript[] Zombies()
	{
		return GameObject.FindGameObjectsWithTag("enemys").Select(z => z.GetComponent<EnemyAIScript>()).ToArray();
	}
}
