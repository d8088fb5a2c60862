// The host: does Unity's part. It builds each scene's objects in code (Scenes.cs), starts at
// SelectPlayerTeam, runs the frame loop and reads commands from standard input, one a line:
//   frames N        run N frames
//   click X Y       click at screen point X, Y (top left 0, 0) in the next frame
//   key NAME [N]    hold a key (KeyCode name: Escape, W, A, S, D, Space) for N frames
//   show            print the scene's name and what the last frame drew
//   quit
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Program
{
	public static void Main (string[] args)
	{
		Scenes.Start ();
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null) {
			Console.Write (Run (line));
		}
	}

	/// <summary>Runs one command and returns what it prints.</summary>
	public static string Run (string line)
	{
		string[] w = line.Trim ().Split (new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) {
			return "";
		}
		switch (w [0]) {
		case "frames":
			Frames (int.Parse (w [1]));
			return "";
		case "click":
			GUI.click = new Vector2 (float.Parse (w [1]), float.Parse (w [2]));
			return "";
		case "key":
			Input.Hold ((KeyCode)Enum.Parse (typeof(KeyCode), w [1], true), w.Length > 2 ? int.Parse (w [2]) : 1);
			return "";
		case "show":
			return Show ();
		case "quit":
			Engine.quit = true;
			return "";
		}
		return "unknown command: " + w [0] + "\n";
	}

	public static void Frames (int n)
	{
		for (int i = 0; i < n && !Engine.quit; i++) {
			Engine.Frame ();
		}
	}

	/// <summary>The scene, then the labels, buttons and bitmap-font texts of the last frame.</summary>
	public static string Show ()
	{
		StringBuilder sb = new StringBuilder ();
		sb.Append ("scene " + Engine.scene + "\n");
		foreach (string s in Screen ()) {
			sb.Append (s + "\n");
		}
		return sb.ToString ();
	}

	public static List<string> Screen ()
	{
		List<string> lines = new List<string> ();
		List<GuiItem> items = GUI.drawn;
		for (int i = 0; i < items.Count; i++) {
			GuiItem it = items [i];
			if (it.kind == "label") {
				lines.Add ("label \"" + it.text + "\" " + it.rect);
			} else if (it.kind == "button") {
				lines.Add ("button " + it.rect);
			} else if (it.kind == "glyph") {
				// A run of glyphs on one line of the same atlas is one text of the bitmap font.
				StringBuilder text = new StringBuilder ();
				Rect first = it.rect;
				float lastx = it.rect.x - it.rect.width;
				for (; i < items.Count && items [i].kind == "glyph" && items [i].texture == it.texture && items [i].rect.y == first.y; i++) {
					int gaps = (int)Math.Round ((items [i].rect.x - lastx) / it.rect.width) - 1;
					text.Append (' ', Math.Max (0, gaps));
					text.Append (Glyph (items [i].cell));
					lastx = items [i].rect.x;
				}
				i--;
				lines.Add ("text \"" + text + "\" " + first);
			}
		}
		return lines;
	}

	/// <summary>The character of an atlas cell: six cells a row, a..z, then %, then 0..9 and ':'.</summary>
	static char Glyph (Rect cell)
	{
		int col = (int)Math.Round (cell.x * 8);
		int row = (int)Math.Round (7 - cell.y * 8);
		int t = row * 6 + col;
		if (t < 26) {
			return (char)('a' + t);
		}
		if (t == 27) {
			return '%';
		}
		return (char)('0' + t - 30);
	}
}
