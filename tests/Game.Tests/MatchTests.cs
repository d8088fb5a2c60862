using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The match in stadium1, reached from the team picker through the host as a player does.</summary>
public class MatchTests
{
	static Ball ball;

	/// <summary>Brazil against Mexico in a friendly, run until the kick-off is over.</summary>
	static void Play ()
	{
		Drive.ToOpponent ("brazil", "mexico", "4 4 2");
		Drive.Click ("play");
		Assert.Equal ("stadium1", Engine.scene);
		ball = (Ball)GameObject.FindWithTag ("ball").GetComponent (typeof(Ball));
		Program.Frames (160);
	}

	static void PutBall (float x, float y, float z, float vx, float vz)
	{
		ball.transform.position = new Vector3 (x, y, z);
		ball.rigidbody.velocity = new Vector3 (vx, 0, vz);
		Ball.x = x;
		Ball.z = z;
	}

	static Player[] Team (int t)
	{
		return t == 0 ? GameManager.team1Players : GameManager.team2Players;
	}

	[Fact]
	public void KickOffLeadsToPlay ()
	{
		Drive.ToOpponent ("brazil", "mexico", "4 4 2");
		Drive.Click ("play");
		Assert.All (Team (0).Concat (Team (1)), p => Assert.Equal (1, p.phase));
		// Your forwards stand beside the ball to kick off; the other side's in their half.
		Assert.True (Team (0) [9].engage && Team (0) [10].engage && !Team (1) [9].engage);
		Assert.True (Vector3.Distance (Team (0) [9].transform.position, Vector3.zero) < 3);
		Assert.True (Team (1).All (p => p.transform.position.z >= 0));
		Program.Frames (160);
		Assert.All (Team (0).Concat (Team (1)).Concat (GameManager.referees), p => Assert.Equal (10, p.phase));
		Assert.Equal (1, Ball.action);
		Program.Frames (300);
		// The match clock runs while the ball is in play.
		Assert.True (GameManager.clock > 0);
		Assert.Equal (0, Engine.errors);
		Assert.Contains (Program.Screen (), l => l.StartsWith ("label \"0 - 0\""));
	}

	[Fact]
	public void AGoalIsCountedCelebratedAndFollowedByAKickOff ()
	{
		Play ();
		Ball.lastPlayerTouched = 9;
		Ball.lastTouched = 0;
		PutBall (3, 0.3f, 52.45f, 0, 10);
		Program.Frames (3);
		Assert.Equal (1, GameManager.score [0]);
		Assert.Equal (0, Ball.lastscorer);
		Assert.Equal (25, Team (0) [9].action);
		Assert.True (Ball.butcountdown > 100);
		Assert.Contains (Program.Screen (), l => l.StartsWith ("label \"1 - 0\""));
		for (int i = 0; i < 1000 && Ball.butcountdown > 0; i++) {
			Program.Frames (1);
		}
		// The side that conceded kicks off from the centre.
		Assert.Equal (1, Team (0) [0].phase);
		Assert.True (Team (1) [9].engage && !Team (0) [9].engage);
		Assert.Equal (Team (1) [9].orix2, Team (1) [9].aimx);
		Program.Frames (600);
		Assert.Equal (10, Team (0) [0].phase);
	}

	[Fact]
	public void AnOwnGoalCountsWithoutCelebration ()
	{
		Play ();
		Ball.lastPlayerTouched = 11 + 3;
		PutBall (-3, 0.3f, 52.45f, 0, 10);
		Program.Frames (3);
		Assert.Equal (1, GameManager.score [0]);
		Assert.DoesNotContain (Team (1).Concat (Team (0)), p => p.action == 25);
		Assert.InRange (Ball.butcountdown, 1, 100);
	}

	[Fact]
	public void WideOfThePostsIsNoGoal ()
	{
		Play ();
		Ball.lastTouched = 0;
		PutBall (5, 0.3f, 52.4f, 0, 10);
		Program.Frames (5);
		Assert.Equal (0, GameManager.score [0] + GameManager.score [1]);
		// Your side shot wide of the goal it attacks: the keeper there kicks it out.
		Assert.Equal (23, Ball.action);
		Assert.Equal (123, Team (1) [0].action);
		Assert.True (Team (1) [0].aimz > 50);
	}

	[Fact]
	public void TheBallOverALineGivesAThrowInOrACorner ()
	{
		Play ();
		Ball.lastTouched = 1;
		PutBall (34.5f, 0.3f, 10, 5, 0);
		Program.Frames (2);
		Assert.Equal (10, Ball.action);
		Assert.Contains (Team (0), p => p.action == 110);
		Assert.NotNull (Drive.Label ("how to play"));
		Drive.Click ("OK");
		Assert.Null (GUI.drawn.FirstOrDefault (i => i.text == "how to play"));
		// Aimed where no team-mate stands, the throw still goes that way.
		Player taker = Team (0).Single (p => p.action == 110);
		for (int i = 0; i < 1000 && taker.kickphase != 2; i++) {
			Program.Frames (1);
		}
		foreach (Player p in Team (0).Where (p => p != taker && p.number != 0)) {
			p.transform.position = new Vector3 (-20, 0, p.z);
		}
		Program.Run ("key A 60");
		Drive.Key ("Space", 5);
		for (int i = 0; i < 100 && Ball.hidden; i++) {
			Program.Frames (1);
		}
		Assert.True (ball.rigidbody.velocity.x < -1);
		// The tutorial shows once.
		for (int i = 0; i < 3000 && (Ball.action != 1 || Ball.hidden); i++) {
			Program.Frames (1);
		}
		Ball.lastTouched = 1;
		PutBall (34.5f, 0.3f, -10, 5, 0);
		Program.Frames (2);
		Assert.Equal (10, Ball.action);
		Assert.Null (GUI.drawn.FirstOrDefault (i => i.text == "how to play"));

		Play ();
		// Mexico defends the goal at +z and touched it last: a corner for you, with no tutorial once seen.
		PlayerPrefs.SetInt ("firstcorner", 1);
		Ball.lastTouched = 1;
		PutBall (10, 0.3f, 53, 0, 5);
		Program.Frames (2);
		Assert.Equal (9, Ball.action);
		Assert.Contains (Team (0), p => p.action == 109);
		Assert.Null (GUI.drawn.FirstOrDefault (i => i.text == "how to play"));
	}

	[Fact]
	public void AFoulGivesAFreeKickAPenaltyInTheBoxAndACard ()
	{
		Play ();
		PutBall (0, 0.3f, 20, 0, 0);
		ball.exitnumber = 6;
		ball.setFault (1, 0, 20, 0, 20, 0);
		Assert.Equal (12, Ball.action);
		Program.Frames (600);
		Assert.False (Ball.isPenalty);
		Assert.Equal (212, Ball.action);
		Assert.True (Team (0).Single (p => p.action == 212).hcontrolled);

		Play ();
		// Near a touchline, targets past it stay on the pitch on the ball's side, and each player heads for his.
		PutBall (30, 0.3f, 0, 0, 0);
		Player defender = Team (1) [10], attacker = Team (0) [10];
		defender.orix = attacker.orix = 33;
		defender.oriz = attacker.startz = 0;
		ball.exitnumber = 6;
		ball.setFault (1, 30, 0, 30, 0, 0);
		ball.doFault ();
		foreach (Player p in new Player[] { defender, attacker }) {
			Assert.Equal (33.6f, p.aimx, 3);
			Assert.Equal (Mathf.Atan2 (p.aimx - p.x, p.aimz - p.z), p.roty, 3);
		}

		Play ();
		PutBall (0, 0.3f, 45, 0, 0);
		ball.exitnumber = 4;
		ball.setFault (1, 0, 45, 0, 45, 1);
		Assert.Same (Team (1) [4], ball.exiter);
		Assert.Equal (2, GameManager.referees [0].kickphase);
		for (int i = 0; i < 2000 && Ball.action == 12; i++) {
			Program.Frames (1);
		}
		Assert.True (Ball.isPenalty);
		Assert.Contains (Team (0), p => p.action == 211);
	}

	[Fact]
	public void ARedCardedPlayerWalksOff ()
	{
		Play ();
		PutBall (0, 0.3f, -20, 0, 0);
		ball.exitnumber = 5;
		ball.setFault (0, 0, -20, 0, -20, 2);
		Assert.Same (Team (0) [5], ball.exiter);
		Program.Frames (500);
		Assert.Equal (28, Team (0) [5].action);
		Program.Frames (800);
		Assert.False (Team (0) [5].onStage);
		Assert.NotEqual (5, GameManager.closer [0]);
		Assert.False (Team (0) [5].hcontrolled);
	}

	[Fact]
	public void YourKeeperDivesOnAPenaltyFromHisGoalLine ()
	{
		Play ();
		Player keeper = Team (0) [0];
		PutBall (0, 0.3f, -45, 0, 0);
		ball.exitnumber = 4;
		ball.setFault (0, 0, -45, 0, -45, 0);
		for (int i = 0; i < 3000 && keeper.kickphase != 2 && Ball.action != 1; i++) {
			Program.Frames (1);
		}
		Assert.True (Ball.isPenalty);
		Assert.Equal (124, keeper.action);
		Drive.Key ("A", 30);
		Assert.True (keeper.transform.position.z < -50);
		Drive.Key ("Space", 2);
		Assert.Equal (17, keeper.action);
		Assert.Equal (-1, keeper.goaldir);
	}

	[Fact]
	public void TheKeeperCatchesAndThrows ()
	{
		Play ();
		Player keeper = Team (1) [0];
		PutBall (keeper.x, 0.3f, keeper.z - 6, 0, 6);
		bool caught = false;
		for (int i = 0; i < 300 && !caught; i++) {
			Program.Frames (1);
			caught = Ball.hidden;
		}
		Assert.True (caught);
		// He keeps the ball when a field player bumps him, and when his afterjump runs out.
		Player striker = Team (0) [9];
		striker.action = 0;
		striker.transform.position = keeper.transform.position + new Vector3 (0, 0, -1.2f);
		striker.controller.Move (new Vector3 (0, 0, 0.5f));
		Assert.InRange (keeper.action, 100, 105);
		keeper.afterjump = 1;
		// The half waits for him to let the ball go.
		GameManager.clock = GameManager.halfduration;
		Program.Frames (1);
		Assert.InRange (keeper.action, 100, 105);
		Assert.Equal (0, GameManager.halftime);
		for (int i = 0; i < 800 && Ball.hidden; i++) {
			Program.Frames (1);
		}
		Assert.False (Ball.hidden);
		Assert.True (ball.transform.position.y > 0);
		Program.Frames (1);
		Assert.Equal (1, GameManager.halftime);

		// A ball he runs into on his way back to goal is caught and held, though he arrives.
		Play ();
		keeper = Team (1) [0];
		typeof(GoalPlayer).GetField ("nbackposition", BindingFlags.NonPublic | BindingFlags.Instance).SetValue (keeper, 600);
		keeper.action = 1;
		keeper.speed = 0.1f;
		keeper.aimx = keeper.x;
		keeper.aimz = keeper.z;
		PutBall (keeper.x, 0.3f, keeper.z - 0.3f, 0, 0);
		Program.Frames (1);
		Assert.True (Ball.hidden);
		Assert.Equal (101, keeper.action);

		// Your keeper, nearest a ball outside his box, does not leave it: he goes back to goal.
		Play ();
		keeper = Team (0) [0];
		foreach (Player p in Team (0).Where (p => p.number != 0)) {
			p.transform.position = new Vector3 (p.x, 0, 20);
		}
		PutBall (0, 0.3f, -33, 0, 0);
		Program.Frames (1);
		keeper.nstill = 10;
		keeper.action = 0;
		Program.Frames (1);
		Assert.Equal (-49.5f, keeper.aimz);
	}

	[Fact]
	public void HeldKeysMoveYourPlayerAndASpaceChargeKicks ()
	{
		Play ();
		// The up arrow raises no foul.
		Drive.Key ("UpArrow", 3);
		Assert.Equal (1, Ball.action);
		// The other side stands still (as after a whistle) so that nobody is in the way.
		foreach (Player p in Team (1)) {
			p.action = -2;
		}
		Player me = Team (0).Single (p => p.hcontrolled);
		PutBall (me.x, 0.3f, me.z + 12, 0, 0);
		Program.Frames (1);
		float[] z = Team (0).Select (p => p.transform.position.z).ToArray ();
		Drive.Key ("W", 40);
		Assert.Equal (0, GameManager.jroty);
		// Your player (the nearest to the ball, who may change on the way) runs where W points.
		me = Team (0).Single (p => p.hcontrolled);
		Assert.Equal (0, me.roty);
		Assert.True (me.transform.position.z > z [me.number] + 3);
		Program.Frames (1);
		Assert.Equal (0, GameManager.jspeed);

		me = Team (0).Single (p => p.hcontrolled);
		PutBall (me.x, 0.3f, me.z + 1.5f, 0, 0);
		Drive.Key ("W", 10);
		Assert.Equal (15, me.action);
		Drive.Key ("Space", 40);
		Assert.True (GameManager.shooting && GameManager.jshootforce > 12);
		float fastest = 0;
		for (int i = 0; i < 40; i++) {
			Program.Frames (1);
			fastest = System.Math.Max (fastest, ball.rigidbody.velocity.magnitude);
		}
		// Released, a charge over 12 shoots: 40 times the charge, over 10 m/s.
		Assert.False (GameManager.shooting);
		Assert.True (fastest > 10);
	}

	[Fact]
	public void TheOtherSideAttacksTowardYourGoal ()
	{
		// Mexico attacks -z. A player the ball rolls into takes it and runs on 10 toward your goal.
		Play ();
		Player carrier = Team (1) [9];
		carrier.action = 1;
		carrier.nwait = 5;
		carrier.transform.position = new Vector3 (carrier.x = 0, 0, carrier.z = 20);
		Ball.nholded = 0;
		PutBall (0, 0.3f, 19.2f, 0, 5);
		Program.Frames (1);
		Assert.Equal (15, carrier.action);
		Assert.Equal (carrier.z - 10, carrier.aimz, 1);

		// With the ball, its forwards push on toward your goal.
		Player forward = Team (1) [10];
		foreach (Player p in Team (0).Concat (Team (1))) {
			p.action = 0;
		}
		Ball.holderteam = 1;
		forward.nstill = forward.nsame = forward.naction = 0;
		forward.update = true;
		PutBall (-30, 0.3f, 0, 0, 0);
		Program.Frames (1);
		Assert.True (forward.aimz < forward.startz + 8);

		// In a corner of your half, it crosses to a team-mate before your goal.
		Play ();
		carrier = Team (1) [9];
		Player mate = Team (1) [7];
		carrier.action = 15;
		carrier.transform.position = new Vector3 (20, 0, -45);
		mate.transform.position = new Vector3 (0, 0, -46.5f);
		PutBall (20, 0.3f, -45.8f, 0, 0);
		Program.Frames (1);
		Assert.Equal (4, mate.action);

		// A high ball near a player becomes a header toward your goal.
		Play ();
		Player header = Team (1) [8];
		header.action = 4;
		header.nshoot = 0;
		header.transform.position = new Vector3 (10, 0, -30);
		PutBall (10, 2, -31, 0, 0);
		Program.Frames (1);
		Assert.Equal (19, header.action);
		Assert.InRange (header.roty, -2.6f, -2.19f);
	}

	[Fact]
	public void HalfTimeChangesEndsAndTheOtherSideKicksOff ()
	{
		Play ();
		GameManager.clock = GameManager.halfduration;
		Program.Frames (2);
		Assert.Equal (1, GameManager.halftime);
		Assert.True (Team (0).All (p => p.direction == -1) && Team (1).All (p => p.direction == 1));
		Assert.True (Team (0) [0].transform.position.z > 50 && Team (1) [0].transform.position.z < -50);
		Assert.True (Team (1) [9].engage && !Team (0) [9].engage);
		Assert.Contains (Program.Screen (), l => l.StartsWith ("label \"45'\""));

		// After the change of ends, a ball your side puts over its own goal line is a corner.
		Program.Frames (160);
		Ball.lastTouched = 0;
		PutBall (10, 0.3f, 53, 0, 5);
		Program.Frames (2);
		Assert.Equal (9, Ball.action);
		Assert.Contains (Team (1), p => p.action == 109);
	}

	[Fact]
	public void FullTimeOfAFriendlyReturnsToTheMenu ()
	{
		Play ();
		GameManager.halftime = 1;
		GameManager.clock = GameManager.halfduration;
		Program.Frames (2);
		Assert.All (Team (0).Concat (Team (1)), p => Assert.Equal (2, p.phase));
		Assert.Contains (Program.Screen (), l => l.StartsWith ("label \"full time  brazil 0 - 0 mexico\""));
		Program.Frames (400);
		Assert.Equal ("Menu", Engine.scene);
	}

	[Fact]
	public void FullTimeOfAWorldCupMatchGoesToTheGroupTables ()
	{
		Drive.PickTeam ("brazil");
		Drive.Click ("world cup");
		Drive.Click ("play");
		Drive.Click ("play");
		Assert.Equal ("stadium1", Engine.scene);
		Program.Frames (160);
		GameManager.score [0] = 2;
		GameManager.halftime = 1;
		GameManager.clock = GameManager.halfduration;
		Program.Frames (400);
		Assert.Equal ("Pools", Engine.scene);
		Assert.Equal (1, PlayerPrefs.GetInt ("poolday"));
		Assert.Equal (2, PlayerPrefs.GetInt ("score_1_team_0"));
		Assert.Equal (3, PlayerPrefs.GetInt ("class_team_0"));
	}
}
