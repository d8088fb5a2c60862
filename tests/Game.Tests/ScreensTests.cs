/*
 * Plays the team picker and the menu screens through the host: clicks go to labelled buttons, keys
 * are held for a number of frames, and assertions read the scene name, the static state each
 * screen leaves behind and the text the host draws. Team strength is read from PlayerPrefs under
 * the team's bare name on the picker and under "force_" plus the name on the opponent grid. The
 * system language, sound and shadow settings are shared static or saved state, so a test that
 * changes the language restores it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The team picker and the menu screens, played through the host.</summary>
public class ScreensTests
{
	[Fact]
	public void PickingATeamOpensTheMenuForThatTeam ()
	{
		Drive.Start ();
		Assert.Equal ("SelectPlayerTeam", Engine.scene);
		// The picker draws one button per team, 32 in all.
		Assert.Equal (32, GUI.drawn.Count (i => i.kind == "button"));
		Assert.Contains (Program.Screen (), l => l.StartsWith ("label \"strength 94%\""));
		Drive.Click ("germany");
		Assert.Equal ("Menu", Engine.scene);
		Assert.Equal ("germany", Menu3D.team);
		Assert.Equal (94, Menu3D.force);
		Assert.Contains (Program.Screen (), l => l.StartsWith ("text \"germany\""));
		Assert.Contains (Program.Screen (), l => l.StartsWith ("text \"94%\""));
	}

	[Fact]
	public void AStrengthSavedUnderTheTeamsNameWins ()
	{
		Drive.Start ();
		// A strength saved under the bare team name replaces the 94% that Germany shows without
		// one, and one frame is needed for the label to be drawn again.
		PlayerPrefs.SetInt ("germany", 50);
		Program.Frames (1);
		Assert.Contains (Program.Screen (), l => l.StartsWith ("label \"strength 50%\""));
		Drive.Click ("germany");
		Assert.Equal (50, Menu3D.force);
		// On the opponent grid each team shows its own saved strength.
		PlayerPrefs.SetInt ("force_mexico", 60);
		// Single proves the "force_mexico" value changes only Mexico's label on the opponent grid.
		Drive.Click ("friendly");
		Assert.Single (GUI.drawn, i => i.text == "strength 60%");
	}

	[Fact]
	public void ASpanishSystemGetsTheSpanishTexts ()
	{
		Drive.Start ();
		// The language is static and shared across tests, so the finally block puts English back
		// even when an assertion fails.
		Application.systemLanguage = SystemLanguage.Spanish;
		try {
			Drive.Click ("brazil");
			Drive.Click ("amistoso");
			Assert.Contains (Program.Screen (), l => l.StartsWith ("text \"celige tu oponente\""));
			// Mexico keeps its 78% here, since only the label text is looked up in Spanish.
			Assert.NotNull (Drive.Label ("fuerza 78%"));
		} finally {
			Application.systemLanguage = SystemLanguage.English;
		}
	}

	[Fact]
	public void MenuTogglesSoundAndShadowsAndShowsTheCredits ()
	{
		Drive.PickTeam ("brazil");
		Drive.Click ("sound fx on");
		// The default of 1 makes a missing key read as on; clicking the toggle stores 0, and
		// clicking again stores 1.
		Assert.Equal (0, PlayerPrefs.GetInt ("sound", 1));
		Assert.NotNull (Drive.Label ("sound fx off"));
		Drive.Click ("sound fx off");
		Assert.Equal (1, PlayerPrefs.GetInt ("sound", 1));
		Drive.Click ("shadows on");
		Assert.Equal (0, PlayerPrefs.GetInt ("shad", 1));
		Drive.Click ("credits");
		// The credits replace the menu buttons, and "exit" brings them back.
		Assert.DoesNotContain (GUI.drawn, i => i.text == "friendly");
		Drive.Click ("exit");
		Assert.NotNull (Drive.Label ("friendly"));
	}

	[Fact]
	public void ChangeTeamGoesBackToThePickerAndEscapeQuits ()
	{
		Drive.PickTeam ("brazil");
		Drive.Click ("change team");
		Assert.Equal ("SelectPlayerTeam", Engine.scene);
		Drive.Click ("spain");
		Assert.Equal ("spain", Menu3D.team);
		// On the menu, Escape sets Engine.quit instead of loading another scene.
		Drive.Key ("Escape", 1);
		Assert.True (Engine.quit);
	}

	[Fact]
	public void AFriendlyGoesThroughOpponentAndFormationToTheMatch ()
	{
		Drive.PickTeam ("brazil");
		Drive.Click ("friendly");
		Assert.Equal ("SelectOppoTeam", Engine.scene);
		Drive.Click ("mexico");
		Assert.Equal ("Strategy", Engine.scene);
		// Mexico sits at index 2 of the opponent grid.
		Assert.Equal (2, OpponentSelection.opponentTeam);
		Drive.Click ("2 4 4");
		Assert.Contains (Program.Screen (), l => l.StartsWith ("text \"2 4 4\""));
		Drive.Click ("play");
		Assert.Equal ("Opponent", Engine.scene);
		// "2 4 4" is stored as configuration 4, and the opponent's formation is chosen somewhere
		// from 1 to 5.
		Assert.Equal (4, GameManager.configuration);
		Assert.Contains (Program.Screen (), l => l.StartsWith ("text \"mexico\""));
		Assert.Contains (Program.Screen (), l => l.StartsWith ("text \"78%\""));
		Assert.InRange (GameManager.oppoconfiguration, 1, 5);
		Drive.Click ("play");
		Assert.Equal ("stadium1", Engine.scene);
		Assert.Equal (0, GameManager.halftime);
	}

	[Theory]
	[InlineData ("SelectOppoTeam")]
	[InlineData ("Strategy")]
	[InlineData ("Opponent")]
	public void EscapeReturnsToTheMenu (string scene)
	{
		Drive.PickTeam ("brazil");
		// The scene is loaded directly, skipping the clicks that normally lead to it, and one
		// frame lets it start before Escape is pressed.
		Engine.LoadLevel (scene);
		Program.Frames (1);
		Drive.Key ("Escape", 1);
		Program.Frames (1);
		Assert.Equal ("Menu", Engine.scene);
	}

	[Fact]
	public void TheOpponentWearsItsSecondJerseyWhenColoursClash ()
	{
		Drive.ToOpponent ("spain", "chile", "4 4 2");
		// The Opponent component is found among the untagged objects; with Spain as your side,
		// Chile (index 6) is given its entry from the second jersey table.
		Opponent o = (Opponent)GameObject.FindGameObjectsWithTag ("Untagged").Select (g => g.GetComponent ("Opponent")).First (c => c != null);
		Assert.Same (TeamSelection.teamJerseys_b [6], o.jersey1);
	}
}
