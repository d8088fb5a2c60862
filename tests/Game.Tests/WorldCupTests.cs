/*
 * Drives a World Cup campaign through its screens without playing the matches: helpers reach the
 * day's pre-match screen, hand a result to Cup.endMatch as full time does, and click NEXT through
 * Pools. The tests then read the tournament back from PlayerPrefs. Some keys follow a team id
 * (group g holds ids 4g to 4g+3, and Spain is 4); others follow a slot: "team_i" for the group
 * draw and "cup_day_d_team_s" for a knockout slot, with "_sc_" for that slot's score. "poolday"
 * reads 1 after the first group day, 10 after the third, and goes up by one with each cup round.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The World Cup through the host: the screens are played, the matches are not (too slow); each
/// result is handed over as GameManager does at full time.
/// </summary>
public class WorldCupTests
{
	/// <summary>Menu "world cup", a formation, play: the day's pre-match screen.</summary>
	static void ToOpponent (string team)
	{
		Drive.PickTeam (team);
		Drive.Click ("world cup");
		Drive.Click ("4 4 2");
		Drive.Click ("play");
	}

	/// <summary>Full time as the match ends it (it also leaves the font size set), then the screen it loads.</summary>
	static void Result (int my, int opp)
	{
		// The font size is set to the value a finished match leaves, so the screen loaded next
		// starts in the same state as after a real match.
		GameManager.fontsize = 51.2f;
		Cup.endMatch (my, opp);
		// Two frames let the scene loaded by endMatch start and draw.
		Program.Frames (2);
	}

	/// <summary>A group day, then Pools' NEXT twice (scores, standings).</summary>
	static void GroupDay (int my, int opp)
	{
		Result (my, opp);
		Drive.Click ("NEXT");
		Drive.Click ("NEXT");
	}

	/// <summary>Three group days won 5-0, then to the Cup.</summary>
	static void ToCup (string team)
	{
		ToOpponent (team);
		GroupDay (5, 0);
		GroupDay (5, 0);
		GroupDay (5, 0);
	}

	static int Get (string key)
	{
		// A missing key reads as 0, the same value a cleared key gives.
		return PlayerPrefs.GetInt (key, 0);
	}

	static bool Shows (string text)
	{
		// Matches only lines drawn as text whose content begins with the given string.
		return Program.Screen ().Any (l => l.StartsWith ("text \"" + text + "\""));
	}

	[Fact]
	public void AGroupDayLeavesEveryScoreAndPointAndTheNextDay ()
	{
		ToOpponent ("spain");
		Assert.Equal (5, OpponentSelection.opponentTeam);
		Assert.True (Shows ("netherlands"));
		Result (2, 1);
		Assert.Equal ("Pools", Engine.scene);
		Assert.Equal (1, Get ("poolday"));
		Assert.Equal (2, Get ("score_1_team_4"));
		Assert.Equal (1, Get ("score_1_team_5"));
		// Slots 2k and 2k+1 of the draw met on the first day: for example, a 2-1 result gives 3
		// points to the first team and 0 to the second, and a draw gives 1 point to each. Checking
		// all 32 teams shows that the matches you did not play were also settled.
		for (int i = 0; i < 32; i += 2) {
			int t1 = Get ("team_" + i), t2 = Get ("team_" + (i + 1));
			int s1 = Get ("score_1_team_" + t1), s2 = Get ("score_1_team_" + t2);
			Assert.Equal (s1 > s2 ? 3 : s1 == s2 ? 1 : 0, Get ("class_team_" + t1));
			Assert.Equal (s2 > s1 ? 3 : s1 == s2 ? 1 : 0, Get ("class_team_" + t2));
		}
		Assert.NotNull (Drive.Label ("spain"));
		Assert.NotNull (Drive.Label ("2"));
		Drive.Click ("NEXT");
		// The first NEXT moves Pools from the scores to the standings, where Spain's 3 points
		// appear.
		Assert.Equal (1, Pools.phase);
		Assert.NotNull (Drive.Label ("3"));
		Drive.Click ("NEXT");
		Assert.Equal ("Opponent", Engine.scene);
		Assert.Equal (6, OpponentSelection.opponentTeam);
		Assert.True (Shows ("chile"));
		Assert.Equal (0, Engine.errors);
	}

	[Fact]
	public void OutInTheGroupsYouLoseAndNextStartsAgainFromTheMenu ()
	{
		ToOpponent ("spain");
		GroupDay (0, 5);
		GroupDay (0, 5);
		// After two group days, the third opponent is team 7, the last of Spain's group besides
		// Spain itself.
		Assert.Equal (7, OpponentSelection.opponentTeam);
		Result (0, 5);
		Assert.Equal ("Pools", Engine.scene);
		// A third loss still ends the group stage at poolday 10, but sets Menu3D.lost, so NEXT
		// leads to the menu instead of the Cup.
		Assert.Equal (10, Get ("poolday"));
		Assert.True (Menu3D.lost);
		Assert.True (Shows ("you lost"));
		Drive.Click ("NEXT");
		Assert.Equal ("Menu", Engine.scene);
		Assert.Equal (0, Get ("poolday"));
		Assert.Equal (0, Get ("class_team_5"));
		Assert.Equal (0, Get ("score_3_team_5"));
		// After the reset, the opponents list again holds Spain's three group rivals in the order
		// they were met.
		Assert.Equal (new int[] { 5, 6, 7 }, Menu3D.adversaires);
		Assert.Equal (0, Engine.errors);
	}

	[Fact]
	public void TopOfTheGroupGoesThroughToTheCup ()
	{
		ToOpponent ("spain");
		GroupDay (5, 0);
		GroupDay (5, 0);
		Result (5, 0);
		Assert.Equal (10, Get ("poolday"));
		// Three wins of 3 points each.
		Assert.Equal (9, Get ("class_team_4"));
		Assert.False (Menu3D.lost);
		Drive.Click ("NEXT");
		Drive.Click ("NEXT");
		Assert.Equal ("Cup", Engine.scene);
		Assert.Equal (0, Engine.errors);
	}

	[Fact]
	public void TheCupFillsTheRoundOf16AndOpponentFindsYourTie ()
	{
		ToCup ("spain");
		// Winners in even slots against another group's runner-up, every team once.
		for (int p = 0; p < 8; p++) {
			// Winners fill the even slots and runners-up the odd slots, and Cup.standing (g) lists
			// group g best first. The w / 4 inequality keeps two teams from the same group apart.
			int w = Get ("cup_day_10_team_" + (2 * p)), r = Get ("cup_day_10_team_" + (2 * p + 1));
			Assert.Equal (Cup.standing (w / 4) [0], w);
			Assert.Equal (Cup.standing (r / 4) [1], r);
			Assert.NotEqual (w / 4, r / 4);
		}
		Assert.Equal (16, Enumerable.Range (0, 16).Select (i => Get ("cup_day_10_team_" + i)).Distinct ().Count ());
		// Spain, the winner of group 1, takes slot 8 and meets slot 9, the runner-up of group 0.
		Assert.Equal (4, Get ("cup_day_10_team_8"));
		int opp = Get ("cup_day_10_team_9");
		Assert.Equal (Cup.standing (0) [1], opp);
		Assert.NotNull (Drive.Label ("spain"));
		Assert.NotNull (Drive.Label (TeamSelection.team2014 [opp]));
		Drive.Click ("NEXT");
		Assert.Equal ("Opponent", Engine.scene);
		Assert.Equal (opp, OpponentSelection.opponentTeam);
		Assert.True (Shows (TeamSelection.team2014 [opp]));
		Assert.Equal (0, Engine.errors);
	}

	[Fact]
	public void AWonTieGoesOnAndALostOneEndsTheTournament ()
	{
		ToCup ("spain");
		Drive.Click ("NEXT");
		Result (3, 0);
		Assert.Equal ("Cup", Engine.scene);
		Assert.Equal (11, Get ("poolday"));
		Assert.Equal (3, Get ("cup_day_10_team_sc_8"));
		Assert.Equal (0, Get ("cup_day_10_team_sc_9"));
		Assert.False (Menu3D.lost);
		for (int p = 0; p < 8; p++) {
			int s1 = Get ("cup_day_10_team_sc_" + (2 * p)), s2 = Get ("cup_day_10_team_sc_" + (2 * p + 1));
			// The winner of the tie in slots 2p and 2p+1 moves to slot p of the next day. When the
			// scores are level, the test checks only that the winner is one of the two teams.
			int winner = Get ("cup_day_11_team_" + p);
			Assert.Contains (winner, new int[] { Get ("cup_day_10_team_" + (2 * p)), Get ("cup_day_10_team_" + (2 * p + 1)) });
			if (s1 != s2) {
				Assert.Equal (Get ("cup_day_10_team_" + (s1 > s2 ? 2 * p : 2 * p + 1)), winner);
			}
		}
		Assert.Equal (4, Get ("cup_day_11_team_4"));
		Assert.NotNull (Drive.Label ("3"));
		Drive.Click ("NEXT");
		Assert.Equal ("Opponent", Engine.scene);
		int opp = Get ("cup_day_11_team_5");
		Assert.Equal (opp, OpponentSelection.opponentTeam);
		Result (0, 1);
		Assert.Equal ("Cup", Engine.scene);
		Assert.True (Menu3D.lost);
		// Spain, moved to slot 4 on day 11, would have moved on to slot 2 on day 12; after the
		// loss, its opponent holds that slot instead.
		Assert.Equal (opp, Get ("cup_day_12_team_2"));
		Assert.True (Shows ("you lost"));
		Drive.Click ("NEXT");
		Assert.Equal ("Menu", Engine.scene);
		Assert.Equal (0, Get ("poolday"));
		Assert.Equal (0, Get ("cup_day_11_team_4"));
		Assert.Equal (0, Engine.errors);
	}

	[Fact]
	public void WinningTheFinalWinsTheWorldCup ()
	{
		// Team 0, which the empty slots of the later rounds must not be taken for.
		ToCup ("brazil");
		// Days 10 to 13 are the four knockout rounds. Brazil (id 0) stays in slot 0, so its
		// opponent is always read from slot 1, and a 0 there would mean an empty slot.
		for (int day = 10; day <= 13; day++) {
			Drive.Click ("NEXT");
			Assert.Equal ("Opponent", Engine.scene);
			Assert.NotEqual (0, OpponentSelection.opponentTeam);
			Assert.Equal (Get ("cup_day_" + day + "_team_1"), OpponentSelection.opponentTeam);
			Result (2, 0);
			Assert.Equal (0, Get ("cup_day_" + (day + 1) + "_team_0"));
		}
		Assert.Equal (14, Get ("poolday"));
		Assert.True (Menu3D.win);
		Assert.False (Menu3D.lost);
		Assert.True (Shows ("you won"));
		Drive.Click ("NEXT");
		Assert.Equal ("Menu", Engine.scene);
		Assert.False (Menu3D.win);
		Assert.Equal (0, Get ("poolday"));
		Assert.Equal (0, Engine.errors);
	}

	[Fact]
	public void StandingsGoByPointsThenGoalsThenSlot ()
	{
		Drive.Start ();
		TeamSelection.playerTeam = 0;
		Pools.reset ();
		int[] points = { 4, 4, 6, 4 }, goals = { 3, 5, 1, 3 };
		for (int t = 8; t < 12; t++) {
			PlayerPrefs.SetInt ("class_team_" + t, points [t - 8]);
			PlayerPrefs.SetInt ("score_2_team_" + t, goals [t - 8]);
		}
		// Team 10 leads with 6 points. Teams 8, 9 and 11 all have 4 points, so goals put 9 (with
		// 5) ahead of 8 and 11 (with 3 each), and the slot order breaks the last tie, putting 8
		// before 11.
		Assert.Equal (new int[] { 10, 9, 8, 11 }, Cup.standing (2));
	}

	[Fact]
	public void ADrawnTieStillHasAWinner ()
	{
		ToCup ("spain");
		int opp = Get ("cup_day_10_team_9");
		Drive.Click ("NEXT");
		Result (1, 1);
		Assert.Equal (1, Get ("cup_day_10_team_sc_8"));
		Assert.Equal (1, Get ("cup_day_10_team_sc_9"));
		int winner = Get ("cup_day_11_team_4");
		Assert.Contains (winner, new int[] { 4, opp });
		// The tie is settled somehow even at 1-1, and Menu3D.lost is set only when Spain is not
		// the one that goes through.
		Assert.Equal (winner != 4, Menu3D.lost);
	}

	[Fact]
	public void WorldCupContinuesATournamentUnderWayAndDrawsANewOneBeforeItsFirstMatch ()
	{
		ToOpponent ("spain");
		GroupDay (1, 0);
		Drive.Key ("Escape", 1);
		Program.Frames (1);
		Drive.Click ("world cup");
		Drive.Click ("4 4 2");
		Drive.Click ("play");
		// Going back into the World Cup after one group day continues it: Spain's 3 points and the
		// second opponent, team 6, are kept.
		Assert.Equal (1, Get ("poolday"));
		Assert.Equal (3, Get ("class_team_4"));
		Assert.Equal (6, OpponentSelection.opponentTeam);

		ToOpponent ("spain");
		Drive.Key ("Escape", 1);
		Program.Frames (1);
		Drive.Click ("change team");
		Drive.Click ("mexico");
		Drive.Click ("world cup");
		Drive.Click ("4 4 2");
		Drive.Click ("play");
		// With Mexico picked instead, Mexico is placed in group 0 at draw slot 0 and meets team 1.
		Assert.Equal (0, Menu3D.groupe);
		Assert.Equal (2, Get ("team_0"));
		Assert.Equal (1, OpponentSelection.opponentTeam);
		Assert.Equal (0, Engine.errors);
	}
}
