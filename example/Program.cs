/*
 * Drives the game from console lines by turning each command into touches, keys or pauses on Host,
 * then running frames so the game reacts. Main takes the prefs file from --prefs, registers the
 * levels, starts "_main" and runs one frame before reading any command. Run splits a line and
 * dispatches it, a tap by name looks up a visible GUITexture through Visible, and screen prints
 * what is shown and drawn.
 */
using System;
using System.Globalization;
using UnityEngine;

// The start: plays the game on the stand-in from typed lines, one command a line, and prints what a
// player would see and hear.
public static class Program
{
	const string Usage = "commands: tap X Y | tap NAME | down F X Y | move F X Y | up F | drag X1 Y1 X2 Y2 | wait SECONDS | key Escape|Menu | background | screen | prefs | quit";

	public static int Main(string[] args)
	{
		string prefs = "playerprefs.txt";
		// The i + 1 bound leaves a trailing --prefs with no value ignored; if the flag repeats,
		// the last one wins.
		for (int i = 0; i + 1 < args.Length; i++)
			if (args[i] == "--prefs") prefs = args[i + 1];
		Host.PrefsFile = prefs;
		Levels.Register();
		Host.Start("_main");
		Host.Frame();
		Console.WriteLine(Usage);
		string line;
		// Reading stops at end of input or once the game asks to quit.
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "quit") break;
			if (!Run(line)) Console.WriteLine(Usage);
		}
		return 0;
	}

	// One typed command; false when the line is not one.
	public static bool Run(string line)
	{
		// A null separator splits on any whitespace, and dropping empty words lets a blank line
		// fall through as success.
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		float[] n = new float[w.Length];
		bool numbers = true;
		// Word 0 is the command, so parsing starts at 1; numbers turns false if any later word
		// fails, so "tap Play" reaches the name lookup and "tap 100" looks up a name "100".
		for (int i = 1; i < w.Length; i++)
			numbers &= float.TryParse(w[i], NumberStyles.Float, CultureInfo.InvariantCulture, out n[i]);
		switch (w[0])
		{
			case "tap":
				if (w.Length == 3 && numbers) Tap(n[1], n[2]);
				else if (w.Length == 2)
				{
					GUITexture gui = Visible(w[1]);
					if (gui == null) { Console.WriteLine("nothing visible named " + w[1]); return true; }
					Rect r = gui.GetScreenRect();
					// Taps the rect's centre; a rect at (10,20) sized 100x40 gives (60,40).
					Tap(r.x + r.width / 2, r.y + r.height / 2);
				}
				else return false;
				return true;
			case "down": if (w.Length != 4 || !numbers) return false; Host.FingerDown((int)n[1], n[2], n[3]); Host.Frame(); return true;
			case "move": if (w.Length != 4 || !numbers) return false; Host.FingerMove((int)n[1], n[2], n[3]); Host.Frame(); return true;
			case "up": if (w.Length != 2 || !numbers) return false; Host.FingerUp((int)n[1]); Host.Frame(); return true;
			case "drag":
				if (w.Length != 5 || !numbers) return false;
				Host.FingerDown(0, n[1], n[2]);
				// All six moves land before any frame runs; dragging from (0,0) to (60,0) steps x
				// through 10, 20 and on to 60.
				for (int s = 1; s <= 6; s++) Host.FingerMove(0, n[1] + (n[3] - n[1]) * s / 6, n[2] + (n[4] - n[2]) * s / 6);
				Host.FingerUp(0);
				Host.Frames(8);
				return true;
			case "wait": if (w.Length != 2 || !numbers) return false; Host.Wait(n[1]); return true;
			case "key":
				if (w.Length != 2 || (w[1] != "Escape" && w[1] != "Menu")) return false;
				Host.KeyUp(w[1] == "Escape" ? KeyCode.Escape : KeyCode.Menu);
				Host.Frame();
				return true;
			case "background": Host.ApplicationPause(true); Host.Frame(); Host.ApplicationPause(false); Host.Frame(); return true;
			case "screen": Screen(); return true;
			case "prefs":
				foreach (var kv in Host.Prefs) Console.WriteLine(kv.Key + " = " + kv.Value);
				return true;
		}
		return false;
	}

	static void Tap(float x, float y)
	{
		Host.FingerDown(0, x, y);
		Host.FingerUp(0);
		// The finger goes down and up within the same frame gap.
		Host.Frames(2);
	}

	public static GUITexture Visible(string name)
	{
		// The first match in scene order wins.
		foreach (GameObject go in Host.SceneObjects)
		{
			GUITexture gui = go.guiTexture;
			if (go.name == name && go.active && gui != null && gui.enabled) return gui;
		}
		return null;
	}

	static void Screen()
	{
		foreach (GameObject go in Host.SceneObjects)
		{
			if (!go.active) continue;
			GUITexture gui = go.guiTexture;
			if (gui != null && gui.enabled)
			{
				Rect r = gui.GetScreenRect();
				Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} [{1:0},{2:0} {3:0}x{4:0}] {5} a={6:0.00}",
					go.name, r.x, r.y, r.width, r.height, gui.texture != null ? gui.texture.name : "-", gui.color.a));
			}
			GUIText text = go.guiText;
			if (text != null && text.enabled) Console.WriteLine(go.name + " text \"" + text.text + "\"");
		}
		foreach (GUIRecord g in Host.GUIDrawn)
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "gui {0} [{1:0},{2:0} {3:0}x{4:0}] {5}",
				g.Kind, g.Rect.x, g.Rect.y, g.Rect.width, g.Rect.height, g.Text ?? (g.Texture != null ? g.Texture.name : "")));
	}
}
