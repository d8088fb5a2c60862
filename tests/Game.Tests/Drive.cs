using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Plays the game through the host as a player would: frames, clicks on what the screen shows, keys.</summary>
public static class Drive
{
	/// <summary>A fresh run: empty PlayerPrefs, the first scene.</summary>
	public static void Start ()
	{
		PlayerPrefs.ints.Clear ();
		Input.held.Clear ();
		Engine.quit = false;
		Engine.errors = 0;
		Menu3D.worldcup = false;
		Scenes.Start ();
		Program.Frames (1);
	}

	public static GuiItem Label (string text)
	{
		return GUI.drawn.First (i => i.kind == "label" && i.text == text);
	}

	/// <summary>Clicks the middle of the label's rect and runs two frames (the click, then the load).</summary>
	public static void Click (string label)
	{
		Rect r = Label (label).rect;
		Program.Run ("click " + (r.x + r.width / 2) + " " + (r.y + r.height / 2));
		Program.Frames (2);
	}

	public static void Key (string key, int frames)
	{
		Program.Run ("key " + key + " " + frames);
		Program.Frames (frames);
	}

	/// <summary>Picks a team on the first screen, then runs a frame of the menu.</summary>
	public static void PickTeam (string team)
	{
		Start ();
		Click (team);
	}

	/// <summary>Menu "friendly", an opponent, a formation, play: the pre-match screen.</summary>
	public static void ToOpponent (string team, string opponent, string formation)
	{
		PickTeam (team);
		Click ("friendly");
		Click (opponent);
		Click (formation);
		Click ("play");
	}
}
