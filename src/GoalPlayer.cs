/*
 * Drives a goalkeeper each physics step. FixedUpdate calls move, which switches first on phase and
 * then on an integer action code, sending each state to its own handler: positioning,
 * intercepting, diving, picking up, carrying, throwing or lying on the ball. Handlers mostly set
 * the next action plus a countdown (naction, nsame, nbackposition, ngoalrecule, njustsent, nstill)
 * that move reads on a later step, so state changes play out over several frames. Ball and match
 * state are shared through static fields on Ball and GameManager. When the keeper gets the ball he
 * also rewrites the aims, speeds and actions of every outfield player. OnControllerColliderHit
 * turns contacts with other players into falls and fouls, and turns contact with the ball into a
 * catch or a dribble.
 */
using System;
using UnityEngine;

public class GoalPlayer : Player
{
	/// <summary>
	/// Action codes 100 to 105 are the ball-in-hands states. move dispatches them in order to
	/// stillballgoal, pickballgoal, walkballgoal, runballgoal, sendballgoal and laydowngoal. The
	/// switch uses the literal numbers, so editing a constant here does not change the dispatch.
	/// </summary>
	public const int actionStillBall = 100;

	public const int actionPickBall = 101;

	public const int actionWalkBall = 102;

	public const int actionRunBall = 103;

	public const int actionSendBall = 104;

	public const int actionLayDownBall = 105;

	/// <summary>
	/// Limits how often goalrecule may flip between forward (1) and backpedal (-1). Each flip
	/// resets it to 25, and each positioning pass in move lowers it by one.
	/// </summary>
	private int ngoalrecule;

	/// <summary>
	/// Number of steps the keeper keeps heading for a retreat point before positioning is worked
	/// out again. It is set to 400, 600 or 1 and counted down in case 0/1 of move. The value 600
	/// also marks a retreat, so naction is then left unset.
	/// </summary>
	private int nbackposition;

	/// <summary>
	/// Cooldown between ball-contact sounds during a dive: 15 steps after each sound.
	/// </summary>
	private int nsound;
    
    /// <summary>
    /// While paused, the keeper only plays "still" and drops to action 0 if the ball is in play;
    /// move and the rotation update are skipped. Otherwise move runs only while on stage, and roty,
    /// held in radians, becomes the model's yaw.
    /// </summary>
    private void FixedUpdate()
	{
		if (paused)
		{
			base.animation.CrossFade("still");
			if (!Ball.hidden)
			{
				this.action = 0;
			}
			return;
		}
		if (this.onStage)
		{
			this.move();
		}
		// Contact code sets nballtouched to 7 or 5. While it is above zero, a foul by this player
		// is only called on a random 1-in-4 or 1-in-2.5 chance instead of always.
		if (this.nballtouched > 0)
		{
			this.nballtouched--;
		}
		// Rad2Deg converts radians to degrees. The extra 180 turns the model around while the
		// keeper backpedals (goalrecule -1 during action 1), so the model faces the ball while
		// moving away from it.
		base.transform.eulerAngles = new Vector3(this.rotx, this.roty * Mathf.Rad2Deg + 180 * ((this.goalrecule == -1 && this.action == 1) ? 1 : 0), this.rotz);
	}

	/// <summary>
	/// Runs one step of the keeper's logic. It resets the idle pose, counts down timers, samples
	/// the current position into x/z while keeping the previous one in x1/z1, then dispatches on
	/// phase. Phase 10 is normal play, driven by action. Phase 1 keeps the ball pinned at the
	/// centre. Phase 2 takes the player off the pitch.
	/// </summary>
	protected void move()
	{
		// Only player number 0 gets this reset. It restores the default collider (radius 0.4,
		// height 2), which goalStop widens and lowers during a dive.
		if (this.action == 0 || this.action == -1 || this.action == -2 || (this.action == 123 && this.kickphase == 2) || (this.action == 124 && this.speed == 0f))
		{
			if (this.number == 0)
			{
				base.animation.CrossFade("still");
				this.speed = 0f;
				this.controller.radius = 0.4f;
				this.controller.height = 2f;
			}
		}
		if (this.nsound > 0)
		{
			this.nsound--;
		}
		if (this.afterjump > 0)
		{
			this.afterjump--;
			// When the post-jump cooldown ends while the ball is in open play (Ball.action 1), the
			// keeper returns to the neutral state, unless he holds the ball (100 and up).
			if (this.afterjump == 0 && Ball.action == 1 && this.action < 100)
			{
				this.action = 0;
			}
		}
		// x1/z1 keep last step's position. run, hstop and getballgoal compare it with the new one
		// to notice when the keeper barely moved. Forcing y to 0 keeps the keeper on the ground
		// plane.
		this.x1 = this.x;
		this.z1 = this.z;
		this.x = this.player.position.x;
		this.y = 0f;
		this.z = this.player.position.z;
		this.player.position = new Vector3(this.x, this.y, this.z);
		switch (this.phase)
		{
		case 10:
			// For number 0, naction times the fall and tackle states. When it runs out, a tackle
			// (3) or stand-up (14) returns to 0 in open play, or to -2 otherwise. A fall (13)
			// turns into a 15-step stand-up (14).
			if (this.naction > 0 && this.number == 0)
			{
				this.naction--;
				if (this.naction <= 0)
				{
					if (this.action == 3 || this.action == 14)
					{
						this.action = ((Ball.action != 1) ? (-2) : 0);
						this.speed = 0f;
					}
					else if (this.action == 13)
					{
						this.action = 14;
						base.animation.CrossFade("stand");
						this.naction = 15;
					}
				}
			}
			// While nstill counts down (sendballgoal sets it after a kick), the keeper can only
			// start an intercept run or a lay-down. Unless a lay-down (105) began, the return
			// below skips the whole action switch for this step.
			if (this.nstill > 0 && (this.action == 1 || this.action == 0) && !this.toshoot)
			{
				this.nstill--;
				Debug.Log("nstill:" + this.nstill);
				Player[] opponents = null;
				if (this.teamindex == 0)
				{
					opponents = GameManager.team2Players;
				}
				else
				{
					opponents = GameManager.team1Players;
				}
				// Works out whether the opponents' closest player is the deepest attacker, meaning
				// no opponent is further upfield than them. Being beyond z 40 forces it true.
				bool closerIsDeepest = opponents[GameManager.closer[opponents[1].teamindex]].z > 32f;
				for (int i = 1; i < 11; i++)
				{
					Player player = opponents[i];
					if (Mathf.Abs(player.z) > Mathf.Abs(opponents[GameManager.closer[opponents[1].teamindex]].z))
					{
						closerIsDeepest = false;
					}
				}
				if (Mathf.Abs(opponents[GameManager.closer[opponents[1].teamindex]].z) > 40f)
				{
					closerIsDeepest = true;
				}
				// The intercept fires when the ball is in play and either the opponents' closest
				// player is their deepest or this keeper is his team's closest player beyond |z|
				// 32. The keeper must also be inside |x| < 11.33 and |z| > 35.
				if (!Ball.hidden && (closerIsDeepest || (GameManager.closer[this.teamindex] == this.number && Mathf.Abs(this.z) > 32f)) && this.action != 15 && Mathf.Abs(this.x) < 11.333333f && Mathf.Abs(this.z) > 35f)
				{
					// The aim is the ball's position pushed ahead by its last-step movement times
					// 2.5 times its distance. Example: ball 8 away moved +0.1 in x last step, so
					// the multiplier is 20 and aimx is ball x + 2.
					float multiplier = Vector3.Distance(this.ball.position, this.player.position) * 2.5f;
					this.aimx = this.ball.position.x - (Ball.x1 - Ball.x) * multiplier;
					this.aimz = this.ball.position.z - (Ball.z1 - Ball.z) * multiplier;
					// An aim wider than |x| 22.67 is replaced by the retreat point (0, ±49.5) on
					// the keeper's own z side, with nbackposition 600 so he keeps running there.
					if (this.aimx > 22.666666f)
					{
						this.aimx = 0f;
						this.aimz = 49.5f * ((this.z <= 0f) ? (-1) : 1);
						this.goalrecule = 1;
						this.nbackposition = 600;
					}
					if (this.aimx < -22.666666f)
					{
						this.aimx = 0f;
						this.aimz = 49.5f * ((this.z <= 0f) ? (-1) : 1);
						this.goalrecule = 1;
						this.nbackposition = 600;
					}
					// A direction -1 keeper defends the positive-z goal and a direction 1 keeper
					// the negative one. An aim closer to the halfway line than z 35 on that side
					// sends the keeper back to his own (0, ±49.5).
					if (this.aimz < 35f && this.direction == -1)
					{
						this.aimx = 0f;
						this.aimz = 49.5f;
						this.goalrecule = 1;
						this.nbackposition = 600;
					}
					if (this.aimz > -35f && this.direction == 1)
					{
						this.aimx = 0f;
						this.aimz = -49.5f;
						this.nbackposition = 600;
						this.goalrecule = 1;
					}
					this.nstill = 0;
					// naction 5 is only set when no retreat was chosen; during a retreat,
					// nbackposition alone decides when positioning resumes.
					if (this.nbackposition != 600)
					{
						this.naction = 5;
					}
					this.update = false;
					this.aimroty = Mathf.Atan2(this.aimx - this.x, this.aimz - this.z);
					this.setDRotY();
					base.animation.CrossFade("run");
					this.action = 1;
					// Speed is a random 0.14 to 0.18 times kspeed. The run clip plays at 3.7 times
					// that, so speed 0.16 gives a clip speed of 0.592.
					this.speed = UnityEngine.Random.Range(0.14f, 0.18f) * this.kspeed;
					base.animation["run"].speed = 3.7f * this.speed;
				}
				// Lay-down: the ball is in play within bdist 30, no kick was just made, and the
				// keeper is inside |x| < 17 and |z| > 38. Action 105 then lasts 52 steps. The left
				// or right clip follows which side of the keeper the ball is on, mirrored by
				// direction.
				if (!Ball.hidden && (Ball.action == 1 || this.action == 0) && (this.action == 1 || this.action == 0) && this.njustsent <= 0 && this.bdist <= 30f && Mathf.Abs(this.x) < 17f && Mathf.Abs(this.z) > 38f)
				{
					if (Mathf.Abs(this.ball.position.z) < limitz)
					{
						this.action = 105;
						this.naction = 52;
						if ((this.ball.position.x > this.x && this.direction == 1) || (this.ball.position.x < this.x && this.direction == -1))
						{
							base.animation.CrossFade("layright");
						}
						else
						{
							base.animation.CrossFade("layleft");
						}
					}
				}
				if (this.action != 105)
				{
					return;
				}
			}
			switch (this.action)
			{
			// Idle wander. The keeper faces the ball and, on average once per 180 steps, picks a
			// nearby point within ±3 in x and ±1 in z, kept inside |x| ≤ 31 and |z| ≤ 51.5. He
			// then takes Ball.action as his own action, so in open play (1) he runs there.
			case -1:
				this.roty = Mathf.Atan2(this.ball.position.x - this.x, this.ball.position.z - this.z);
				if (UnityEngine.Random.Range(0, 180) == 1)
				{
					this.aimx = this.x + UnityEngine.Random.Range(-3f, 3f);
					this.aimz = this.z + UnityEngine.Random.Range(-1f, 1f);
					if (Mathf.Abs(this.aimx) > 31f)
					{
						this.aimx = this.x;
					}
					if (Mathf.Abs(this.aimz) > 51.5f)
					{
						this.aimz = this.z;
					}
					float dx = this.aimx - this.x;
					float dz = this.aimz - this.z;
					this.aimroty = Mathf.Atan2(dx, dz);
					this.setDRotY();
					this.action = Ball.action;
					this.speed = UnityEngine.Random.Range(0.14f, 0.18f) * this.kspeed;
					base.animation.CrossFade("run");
					base.animation["run"].speed = 3.7f * this.speed;
				}
				break;
			case 0:
			case 1:
				// While a retreat is active, the keeper keeps running (when moving) and every
				// positioning and reaction check below is skipped.
				if (this.nbackposition > 0)
				{
					this.nbackposition--;
					if (this.action != 0)
					{
						this.run();
					}
					return;
				}
				if (this.njustsent <= 0)
				{
					if (this.naction <= 0)
					{
						// Depth: aimz starts from oriz and shifts toward the ball by a sixth of
						// the ball's z distance from his own goal line. Example: direction 1 with
						// the ball 30 from the line at -limitz gives aimz = oriz + 5. An aim
						// beyond limitz is clamped to 52.1 on the own-goal side.
						this.ngoalrecule--;
						this.aimz = this.oriz - (-limitz * this.direction - this.ball.position.z) / 6f;
						if (Mathf.Abs(this.aimz) > limitz)
						{
							this.aimz = -52.1f * this.direction;
						}
						if (this.aimz < 35f && this.direction == -1 && GameManager.closer[this.teamindex] != this.number)
						{
							this.aimx = 0f;
							this.aimz = 49.5f;
							this.goalrecule = 1;
							this.nbackposition = 400;
						}
						if (this.aimz > -35f && this.direction == 1 && GameManager.closer[this.teamindex] != this.number)
						{
							this.aimx = 0f;
							this.aimz = -49.5f;
							this.goalrecule = 1;
							this.nbackposition = 400;
						}
						// z changes under 2 units are dropped, so the keeper does not shuffle for
						// tiny shifts.
						if (Mathf.Abs(this.aimz - this.z) < 2f)
						{
							this.aimz = this.z;
						}
						// Places the keeper on the line from the centre of his goal line to the
						// ball: aimx = ball x × (keeper depth from line) / (ball depth from line),
						// with either depth floored to 1 when it is 1 or less. Example: ball x 10
						// at depth 20 and aim depth 4 gives aimx 2.
						this.aimx = this.ball.position.x * ((limitz - Mathf.Abs(this.aimz) <= 1f) ? 1f : (limitz - Mathf.Abs(this.aimz))) / ((limitz - Mathf.Abs(this.ball.position.z) <= 1f) ? 1f : (limitz - Mathf.Abs(this.ball.position.z)));
						// Sideways limits. A keeper who is not his team's closest player is sent
						// back to (0, ±49.5) past |x| 11.33. The closest player gets a wider band
						// of 22.67 before the same retreat.
						if (this.aimx > 11.333333f && GameManager.closer[this.teamindex] != this.number)
						{
							this.aimx = 0f;
							this.aimz = 49.5f * ((this.z <= 0f) ? (-1) : 1);
							this.goalrecule = 1;
							this.nbackposition = 400;
						}
						if (this.aimx > 22.666666f && GameManager.closer[this.teamindex] == this.number)
						{
							this.aimx = 0f;
							this.aimz = 49.5f * ((this.z <= 0f) ? (-1) : 1);
							this.nbackposition = 600;
							this.nbackposition = 1;
						}
						if (this.aimx < -11.333333f && GameManager.closer[this.teamindex] != this.number)
						{
							this.aimx = 0f;
							this.aimz = 49.5f * ((this.z <= 0f) ? (-1) : 1);
							this.nbackposition = 400;
							this.nbackposition = 1;
						}
						if (this.aimx < -22.666666f && GameManager.closer[this.teamindex] == this.number)
						{
							this.aimx = 0f;
							this.aimz = 49.5f * ((this.z <= 0f) ? (-1) : 1);
							this.nbackposition = 600;
							this.nbackposition = 1;
						}
						if (Mathf.Abs(this.aimx - this.x) < 2f)
						{
							this.aimx = this.x;
						}
						// With Ball.action 10 the keeper simply heads back to his home spot
						// orix/oriz.
						if (Ball.action == 10)
						{
							this.aimx = this.orix;
							this.aimz = this.oriz;
						}
						float dx = this.aimx - this.x;
						float dz = this.aimz - this.z;
						// Distance here is |dx| + |dz|. Above 2 the keeper moves, running above 4
						// and walking otherwise. Within 2 he stands still facing the ball.
						if (Mathf.Abs(dx) + Mathf.Abs(dz) > 2f)
						{
							this.teamholder = Ball.holderteam;
							this.aimroty = Mathf.Atan2(dx, dz);
							this.setDRotY();
							this.action = 1;
							if (Mathf.Abs(dx) + Mathf.Abs(dz) > 4f)
							{
								this.speed = UnityEngine.Random.Range(0.13f, 0.18f) * this.kspeed;
								base.animation["run"].speed = 3.7f * this.speed;
								// Backpedal: the ball is nearer the halfway line than the keeper,
								// the aim is deeper than him, and roty lies within 1 radian of
								// ±π/2. Then goalrecule becomes -1 and the clip plays backwards;
								// FixedUpdate adds 180° so the model still faces the ball.
								// ngoalrecule 25 stops the mode flipping more often than once per
								// 25 passes.
								if (Mathf.Abs(this.ball.position.z) < Mathf.Abs(this.z) && Mathf.Abs(this.aimz) > Mathf.Abs(this.z) && ((this.roty > 0.5707964f && this.roty < 2.5707965f) || (this.roty > -2.5707965f && this.roty < -0.5707964f)))
								{
									if (this.ngoalrecule <= 0)
									{
										this.goalrecule = -1;
										this.ngoalrecule = 25;
										base.animation["run"].speed = -3.7f * this.speed;
									}
								}
								else if (this.ngoalrecule <= 0)
								{
									this.goalrecule = 1;
									this.ngoalrecule = 25;
									base.animation["run"].speed = 3.7f * this.speed;
								}
								base.animation.CrossFade("run");
							}
							else
							{
								// Walking uses speed 0.03 to 0.08 times kspeed and a clip speed of
								// 15 times that, with the same backpedal rule as running.
								base.animation.CrossFade("walk");
								base.animation.CrossFade("walk");
								this.speed = UnityEngine.Random.Range(0.03f, 0.08f) * this.kspeed;
								base.animation["walk"].speed = 15f * this.speed;
								if (Mathf.Abs(this.ball.position.z) < Mathf.Abs(this.z) && Mathf.Abs(this.aimz) > Mathf.Abs(this.z) && ((this.roty > 0.5707964f && this.roty < 2.5707965f) || (this.roty > -2.5707965f && this.roty < -0.5707964f)))
								{
									if (this.ngoalrecule <= 0)
									{
										this.goalrecule = -1;
										this.ngoalrecule = 25;
										base.animation["walk"].speed = -15f * this.speed;
									}
								}
								else if (this.ngoalrecule <= 0)
								{
									this.goalrecule = 1;
									this.ngoalrecule = 25;
									base.animation["walk"].speed = 15f * this.speed;
								}
							}
						}
						else
						{
							this.aimx = this.x;
							this.aimz = this.z;
							this.roty = Mathf.Atan2(this.ball.position.x - this.x, this.ball.position.z - this.z);
							this.action = 0;
							base.animation.CrossFade("still");
						}
						this.update = false;
						// Positioning is worked out again after 13 passes, unless a retreat is
						// running.
						if (this.nbackposition != 600)
						{
							this.naction = 13;
						}
						this.nsame = 1;
						// Forward facing is forced whenever the ball is deeper than the keeper or
						// the aim is nearer the halfway line.
						if (Mathf.Abs(this.ball.position.z) > Mathf.Abs(this.z) || Mathf.Abs(this.aimz) < Mathf.Abs(this.z))
						{
							this.goalrecule = 1;
						}
					}
					Player[] opponents = null;
					if (this.teamindex == 0)
					{
						opponents = GameManager.team2Players;
					}
					else
					{
						opponents = GameManager.team1Players;
					}
					bool closerIsDeepest = opponents[GameManager.closer[opponents[1].teamindex]].z > 32f;
					for (int j = 1; j < 11; j++)
					{
						Player player = opponents[j];
						if (Mathf.Abs(player.z) > Mathf.Abs(opponents[GameManager.closer[opponents[1].teamindex]].z))
						{
							closerIsDeepest = false;
						}
					}
					if (Mathf.Abs(opponents[GameManager.closer[opponents[1].teamindex]].z) > 40f)
					{
						closerIsDeepest = true;
					}
					// The open-play intercept also fires when the ball is under 40 away. It allows
					// |x| up to 22.67 and uses z 21 instead of 35 as the limit toward the halfway
					// line.
					if (!Ball.hidden && (closerIsDeepest || this.bdist < 40f || (GameManager.closer[this.teamindex] == this.number && Mathf.Abs(this.z) > 32f)) && Ball.action == 1 && Mathf.Abs(this.x) < 22.666666f && Mathf.Abs(this.z) > 35f)
					{
						float multiplier = Vector3.Distance(this.ball.position, this.player.position) * 2.5f;
						this.aimx = this.ball.position.x - (Ball.x1 - Ball.x) * multiplier;
						this.aimz = this.ball.position.z - (Ball.z1 - Ball.z) * multiplier;
						if (this.aimx > 22.666666f)
						{
							this.aimx = 0f;
							this.aimz = 49.5f * ((this.z <= 0f) ? (-1) : 1);
							this.goalrecule = 1;
							this.nbackposition = 600;
						}
						if (this.aimx < -22.666666f)
						{
							this.aimx = 0f;
							this.aimz = 49.5f * ((this.z <= 0f) ? (-1) : 1);
							this.goalrecule = 1;
							this.nbackposition = 600;
						}
						if (this.aimz < 21f && this.direction == -1)
						{
							this.aimx = 0f;
							this.aimz = 49.5f;
							this.goalrecule = 1;
							this.nbackposition = 600;
						}
						if (this.aimz > -21f && this.direction == 1)
						{
							this.aimx = 0f;
							this.aimz = -49.5f;
							this.naction = 600;
							this.nbackposition = 1;
						}
						this.speed = UnityEngine.Random.Range(0.14f, 0.18f) * this.kspeed;
						base.animation["run"].speed = 3.7f * this.speed;
						base.animation.CrossFade("run");
						this.goalrecule = 1;
						float dx = this.aimx - this.x;
						float dz = this.aimz - this.z;
						if (this.nbackposition != 600)
						{
							this.naction = 5;
						}
						this.update = false;
						this.aimroty = Mathf.Atan2(dx, dz);
						this.setDRotY();
						this.action = 1;
					}
					// Tackle: only for number 0, with the ball within 1.2 and the opposing team's
					// Ball.nextholder entry above 5. The random test Range(0, bdist) < 0.035
					// succeeds about 3.5% of steps at bdist 1, and always when bdist is 0.035 or
					// less. The aim is the ball's position 5 steps ahead, held for 35 steps at
					// speed 0.17.
					if (this.number == 0 && this.bdist < 1.2f && ((Ball.nextholder[1] > 5 && this.teamindex == 0) || (Ball.nextholder[0] > 5 && this.teamindex == 1)) && UnityEngine.Random.Range(0f, this.bdist) < 0.035f)
					{
						this.goalrecule = 1;
						this.action = 3;
						this.aimx = this.ball.position.x - (Ball.x1 - Ball.x) * 5f;
						this.aimz = this.ball.position.z - (Ball.z1 - Ball.z) * 5f;
						float dx = this.aimx - this.x;
						float dz = this.aimz - this.z;
						this.naction = 35;
						this.update = false;
						this.roty = Mathf.Atan2(dx, dz);
						this.croty = Mathf.Cos(this.roty);
						this.sroty = Mathf.Sin(this.roty);
						base.animation.CrossFade("tacle");
						this.speed = 0.17f;
					}
					// Pick-up: the ball is in play within 4, it is not past limitz, and the keeper
					// (number 0) is inside |x| < 17 and |z| > 37. The free ball is hidden and
					// playerBall shown, action 101 runs for 20 steps, and every outfield player
					// (indices 1 to 10) of both teams is sent home.
					if (!Ball.hidden && Ball.action == 1 && (this.action == 1 || this.action == 0) && this.njustsent <= 0 && this.bdist <= 4f && this.number == 0 && Mathf.Abs(this.x) < 17f && Mathf.Abs(this.z) > 37f)
					{
						if (Mathf.Abs(this.ball.position.z) < limitz)
						{
							this.playerBall.renderer.enabled = true;
							this.aimx = this.ball.position.x - this.x;
							this.aimz = this.ball.position.z - this.z;
							this.roty = Mathf.Atan2(this.aimx, this.aimz);
							this.croty = Mathf.Cos(this.roty);
							this.sroty = Mathf.Sin(this.roty);
							this.speed = 0f;
							this.action = 0;
							this.naction = 0;
							Ball.hidden = true;
							this.action = 101;
							this.naction = 20;
							this.speed = 0f;
							base.animation.CrossFade("pickball");
							Debug.Log("___ pick ball ___");
							this.ball.renderer.enabled = false;
							// Each outfield player gets action 30 toward orix/oriz. With
							// probability 0.4 he walks at 0.1 × kspeed, otherwise he runs at 0.18
							// × kspeed. His facing and its cached cosine and sine are set at once,
							// since he has no turning step.
							for (int k = 1; k < 11; k++)
							{
								GameManager.team1Players[k].aimx = GameManager.team1Players[k].orix;
								GameManager.team1Players[k].aimz = GameManager.team1Players[k].oriz;
								GameManager.team2Players[k].aimx = GameManager.team2Players[k].orix;
								GameManager.team2Players[k].aimz = GameManager.team2Players[k].oriz;
								float pace1 = UnityEngine.Random.Range(0f, 1f);
								float pace2 = UnityEngine.Random.Range(0f, 1f);
								GameManager.team1Players[k].speed = ((pace1 <= 0.4f) ? 0.1f : 0.18f) * GameManager.team1Players[k].kspeed;
								GameManager.team2Players[k].speed = ((pace2 <= 0.4f) ? 0.1f : 0.18f) * GameManager.team2Players[k].kspeed;
								GameManager.team1Players[k].animation["run"].speed = 3.7f * GameManager.team1Players[k].speed;
								GameManager.team2Players[k].animation["run"].speed = 3.7f * GameManager.team2Players[k].speed;
								GameManager.team1Players[k].action = 30;
								GameManager.team2Players[k].action = 30;
								GameManager.team1Players[k].nstill = 0;
								GameManager.team2Players[k].nstill = 0;
								GameManager.team1Players[k].animation.CrossFade((pace1 <= 0.4f) ? "walk" : "run");
								GameManager.team2Players[k].animation.CrossFade((pace2 <= 0.4f) ? "walk" : "run");
								GameManager.team1Players[k].roty = Mathf.Atan2(GameManager.team1Players[k].aimx - GameManager.team1Players[k].x, GameManager.team1Players[k].aimz - GameManager.team1Players[k].z);
								GameManager.team2Players[k].roty = Mathf.Atan2(GameManager.team2Players[k].aimx - GameManager.team2Players[k].x, GameManager.team2Players[k].aimz - GameManager.team2Players[k].z);
								GameManager.team1Players[k].croty = Mathf.Cos(GameManager.team1Players[k].roty);
								GameManager.team1Players[k].sroty = Mathf.Sin(GameManager.team1Players[k].roty);
								GameManager.team2Players[k].croty = Mathf.Cos(GameManager.team2Players[k].roty);
								GameManager.team2Players[k].sroty = Mathf.Sin(GameManager.team2Players[k].roty);
							}
						}
					}
					else if (!Ball.hidden && Ball.action == 1 && this.njustsent <= 0 && this.bdist <= 30f && Mathf.Abs(this.x) < 17f && Mathf.Abs(this.z) > 38f)
					{
						if (Mathf.Abs(this.ball.position.z) < limitz)
						{
							this.action = 105;
							this.naction = 52;
							if ((this.ball.position.x > this.x && this.direction == 1) || (this.ball.position.x < this.x && this.direction == -1))
							{
								base.animation.CrossFade("layright");
							}
							else
							{
								base.animation.CrossFade("layleft");
							}
						}
					}
					// Running keepers move here and return; all other results fall through to
					// break. While njustsent is above 0 (30 after a kick), this whole branch is
					// skipped and only the counter drops.
					if (this.action == 1)
					{
						this.run();
						return;
					}
				}
				else
				{
					this.njustsent--;
				}
				break;
			case 2:
				this.shoot();
				break;
			case 3:
				this.tacle();
				break;
			case 4:
				// The ball's straight-line path is simulated once, on the step reprisephase is 1;
				// reprise then runs every step.
				this.goalrecule = 1;
				if (this.reprisephase == 1)
				{
					this.simulatePath();
					this.reprisephase = 2;
				}
				this.reprise();
				break;
			case 7:
				this.replace();
				break;
			case 9:
				this.corner();
				break;
			case 10:
				this.sidekick();
				break;
			case 12:
				this.freethrow();
				break;
			case 15:
				this.control();
				break;
			case 16:
				this.goalrecule = 1;
				this.getballgoal();
				break;
			case 17:
				this.goalStop();
				break;
			case 18:
				this.prepareStop();
				break;
			case 19:
				this.head();
				break;
			case 20:
				this.bycicle();
				break;
			case 21:
				this.vole();
				break;
			case 100:
				this.stillballgoal();
				break;
			case 101:
				this.goalrecule = 1;
				this.pickballgoal();
				break;
			case 102:
				this.walkballgoal();
				break;
			case 103:
				this.runballgoal();
				break;
			case 104:
				this.sendballgoal();
				break;
			case 105:
				this.goalrecule = 1;
				this.laydowngoal();
				break;
			case 123:
				this.sixmetreKick();
				break;
			case 124:
				this.hstop();
				break;
			}
			break;
		// Phase 1 keeps the ball at (0, y, 0) with zero rotation every step, and only action 1
		// (replace) moves the keeper.
		case 1:
			switch (this.action)
			{
			case 1:
				this.replace();
				break;
			}
			this.ball.rigidbody.position = Vector3.zero;
			this.ball.position = new Vector3(0f, this.ball.position.y, 0f);
			this.ball.eulerAngles = Vector3.zero;
			return;
		// Phase 2 runs exit while on stage, otherwise parks the player at (-100, -100, -100) out
		// of view.
		case 2:
			if (this.onStage)
			{
				this.exit();
				return;
			}
			this.player.position = new Vector3(-100f, -100f, -100f);
			return;
		}
	}

	/// <summary>
	/// Unity's CharacterController calls this for each contact during controller.Move. Any touch of
	/// the ball records the team as last toucher. During a dive (17) it plays the pass clip when
	/// the "sound" preference is 1 (default 1), at most once per 15 steps.
	/// </summary>
	private void OnControllerColliderHit(ControllerColliderHit other)
	{
		if (other.gameObject.tag == "ball")
		{
			Ball.lastTouched = this.teamindex;
			if (this.action == 17 && this.nsound <= 0)
			{
				if (PlayerPrefs.GetInt("sound", 1) == 1)
				{
					AudioSource.PlayClipAtPoint(this.ballScript.passClip, base.transform.position, 1f);
				}
				this.nsound = 15;
			}
		}
		// Player contact only counts in open play, with the ball visible, for on-stage players
		// other than number 11, and outside the dive, pre-dive, lay-down and shoot actions.
		if (!Ball.hidden && this.phase == 10 && this.action != 17 && this.action != 18 && this.action != 105 && this.number != 11 && this.action != 2 && this.onStage && Ball.action == 1)
		{
			if (other.gameObject.tag == "team0" || other.gameObject.tag == "team1")
			{
				if (this.phase == 10)
				{
					Player player = other.gameObject.GetComponent("Player") as Player;
					if ((player.action == 1 || player.action == 0 || player.action == 15) && (this.action == 1 || this.action == 0 || this.action == 15))
					{
						// When both players are standing, running or controlling, there is a
						// 4-in-50 (8%) chance that the other player falls for 25 to 34 steps. The
						// foul is then charged to this player's team.
						if (UnityEngine.Random.Range(0f, 50f) < 4f)
						{
							player.action = 13;
							player.speed = 0f;
							player.naction = 25 + UnityEngine.Random.Range(0, 10);
							player.animation.CrossFade("fall");
							if (this.nballtouched <= 0 || UnityEngine.Random.Range(0f, 4f) < 1f)
							{
								float aux = UnityEngine.Random.Range(0f, 1f);
								// Card level: aux ≤ 0.6 gives 0, aux ≤ 0.85 gives 1 unless the
								// fouler is the last defender, and everything else gives 2.
								// Example: aux 0.7 gives 1, or 2 for a last defender.
								int card = (aux <= 0.6f) ? 0 : ((aux <= 0.85f && !this.lastDef(this.teamindex, this.number)) ? 1 : 2);
								this.ballScript.exitnumber = this.number;
								this.ballScript.setFault(this.teamindex, player.x, player.z, this.x, this.z, card);
							}
						}
						else
						{
							// Without a fall the two controllers push apart along the contact
							// direction by 2.5 × speed. This player's own push back runs in both
							// cases.
							CharacterController characterController = other.gameObject.GetComponent("CharacterController") as CharacterController;
							characterController.Move(new Vector3(other.moveDirection.x * 2.5f * this.speed, 0f, other.moveDirection.z * 2.5f * this.speed));
						}
						this.controller.Move(new Vector3(-other.moveDirection.x * 2.5f * this.speed, 0f, -other.moveDirection.z * 2.5f * this.speed));
					}
					else if (UnityEngine.Random.Range(0, 10) < 6 && player.action == 3 && (this.action == 1 || this.action == 0 || this.action == 15))
					{
						this.action = 13;
						this.speed = 0f;
						this.naction = 30 + UnityEngine.Random.Range(0, 20);
						base.animation.CrossFade("fall");
						if (player.nballtouched <= 0 || UnityEngine.Random.Range(0f, 2.5f) < 1f)
						{
							float aux = UnityEngine.Random.Range(0f, 1f);
							int card = (aux <= 0.6f) ? 0 : ((aux <= 0.85f && !this.lastDef(player.teamindex, player.number)) ? 1 : 2);
							this.ballScript.exitnumber = player.number;
							this.ballScript.setFault(player.teamindex, this.x, this.z, player.x, player.z, card);
						}
					}
					else if (UnityEngine.Random.Range(0, 10) < 7 && this.action == 3 && (player.action == 1 || player.action == 0 || player.action == 15))
					{
						player.action = 13;
						player.speed = 0f;
						player.naction = 30 + UnityEngine.Random.Range(0, 20);
						player.animation.CrossFade("fall");
						if (this.nballtouched <= 0 || UnityEngine.Random.Range(0f, 2.5f) < 1f)
						{
							float aux = UnityEngine.Random.Range(0f, 1f);
							int card = (aux <= 0.6f) ? 0 : ((aux <= 0.85f && !this.lastDef(this.teamindex, this.number)) ? 1 : 2);
							this.ballScript.exitnumber = this.number;
							this.ballScript.setFault(this.teamindex, player.x, player.z, this.x, this.z, card);
						}
					}
				}
			}
			// Ball contact only matters for number 0 on stage. Nothing more happens while the ball
			// is held, or while the keeper tackles, falls, stands up, prepares or makes a dive, or
			// has the ball in hand (100 and up).
			if (other.gameObject.tag == "ball" && this.number == 0 && this.onStage)
			{
				this.nballtouched = 7;
				if (Ball.hidden || this.action == 3 || this.action == 14 || this.action == 13 || this.action == 18 || this.action == 17 || this.action >= 100)
				{
					return;
				}
				// A catch happens here on contact, under the same rules as the pick-up in move,
				// but only when no kick was just made, nstill is 0 and Ball.butcountdown is 0.
				if (this.njustsent <= 0 && this.nstill <= 0 && Ball.butcountdown == 0 && this.number == 0 && Mathf.Abs(this.x) < 17f && Mathf.Abs(this.z) > 37f)
				{
					if (Mathf.Abs(this.ball.position.z) < limitz && Ball.action == 1)
					{
						this.playerBall.renderer.enabled = true;
						float bdx = this.ball.position.x - this.x;
						float bdz = this.ball.position.z - this.z;
						this.roty = Mathf.Atan2(bdx, bdz);
						this.speed = 0f;
						this.action = 0;
						this.naction = 0;
						this.action = 101;
						this.naction = 20;
						this.speed = 0f;
						base.animation.CrossFade("pickball");
						this.ball.renderer.enabled = false;
						Ball.hidden = true;
						for (int i = 1; i < 11; i++)
						{
							GameManager.team1Players[i].aimx = GameManager.team1Players[i].orix;
							GameManager.team1Players[i].aimz = GameManager.team1Players[i].oriz;
							GameManager.team2Players[i].aimx = GameManager.team2Players[i].orix;
							GameManager.team2Players[i].aimz = GameManager.team2Players[i].oriz;
							float pace1 = UnityEngine.Random.Range(0f, 1f);
							float pace2 = UnityEngine.Random.Range(0f, 1f);
							GameManager.team1Players[i].speed = ((pace1 <= 0.4f) ? 0.1f : 0.18f) * GameManager.team1Players[i].kspeed;
							GameManager.team2Players[i].speed = ((pace2 <= 0.4f) ? 0.1f : 0.18f) * GameManager.team2Players[i].kspeed;
							GameManager.team1Players[i].animation["run"].speed = 3.7f * GameManager.team1Players[i].speed;
							GameManager.team2Players[i].animation["run"].speed = 3.7f * GameManager.team2Players[i].speed;
							GameManager.team1Players[i].action = 30;
							GameManager.team2Players[i].action = 30;
							GameManager.team1Players[i].nstill = 0;
							GameManager.team2Players[i].nstill = 0;
							GameManager.team1Players[i].animation.CrossFade((pace1 <= 0.4f) ? "walk" : "run");
							GameManager.team2Players[i].animation.CrossFade((pace2 <= 0.4f) ? "walk" : "run");
							GameManager.team1Players[i].roty = Mathf.Atan2(GameManager.team1Players[i].aimx - GameManager.team1Players[i].x, GameManager.team1Players[i].aimz - GameManager.team1Players[i].z);
							GameManager.team1Players[i].sroty = Mathf.Sin(GameManager.team1Players[i].roty);
							GameManager.team1Players[i].croty = Mathf.Cos(GameManager.team1Players[i].roty);
							GameManager.team2Players[i].roty = Mathf.Atan2(GameManager.team2Players[i].aimx - GameManager.team2Players[i].x, GameManager.team2Players[i].aimz - GameManager.team2Players[i].z);
							GameManager.team2Players[i].sroty = Mathf.Sin(GameManager.team2Players[i].roty);
							GameManager.team2Players[i].croty = Mathf.Cos(GameManager.team2Players[i].roty);
						}
						return;
					}
				}
				// Otherwise the keeper starts to dribble. Holder ids are number + teamindex × 11,
				// so number 3 of team 1 is 14. Ball.nholded gives a 40-step window during which
				// another holder cannot take over.
				this.nballtouched = 5;
				if (Ball.nholded > 0 && Ball.holded != 0)
				{
					return;
				}
				// A falling or tackling holder who touches the ball again clears the window
				// instead of keeping the ball.
				if ((this.action == 3 || this.action == 14 || this.action == 13) && Ball.holded == this.number + this.teamindex * 11)
				{
					Ball.nholded = 0;
					return;
				}
				Ball.holded = this.number + this.teamindex * 11;
				Ball.nholded = 40;
				if (this.action == 16)
				{
					this.ball.rigidbody.velocity = Vector3.zero;
					this.receiveball = 0;
				}
				// Only one player may be in control (15) at a time, so every other controller on
				// both teams is reset to 0.
				foreach (Player player2 in GameManager.team1Players)
				{
					if (player2.action == 15)
					{
						player2.action = 0;
					}
				}
				foreach (Player player2 in GameManager.team2Players)
				{
					if (player2.action == 15)
					{
						player2.action = 0;
					}
				}
				this.naction = 0;
				this.action = 15;
				// Sideways dribble target. For |x| between 6 and 29 the keeper goes 0 to 3 units
				// further out; beyond 29 he goes 0 to 3 back in; near the centre he goes to 0 to 6
				// on his own side. The int Range excludes its upper bound.
				if (Mathf.Abs(this.x) > 6f && Mathf.Abs(this.x) < 29f)
				{
					this.aimx = this.x + UnityEngine.Random.Range(0, 4) * ((this.x <= 0f) ? (-1) : 1);
				}
				else if (Mathf.Abs(this.x) > 29f)
				{
					this.aimx = this.x - UnityEngine.Random.Range(0, 4) * ((this.x <= 0f) ? (-1) : 1);
				}
				else
				{
					this.aimx = UnityEngine.Random.Range(0, 7) * ((this.x <= 0f) ? (-1) : 1);
				}
				// Forward target is 10 units in the attack direction. If that would reach limitz,
				// the 10 is scaled by |(50.5 × direction − z) / limitz|.
				this.aimz = this.z + 10f * this.direction * ((this.z + 10f * this.direction) * this.direction >= limitz ? (Mathf.Abs((50.5f * this.direction - this.z) / limitz)) : 1f);
				float dx = this.aimx - this.x;
				float dz = this.aimz - this.z;
				this.aimroty = Mathf.Atan2(dx, dz);
				this.setDRotY();
				// The ball is placed 0.8 ahead on the current facing with its velocity zeroed.
				// Facing comes from sroty/croty, which setDRotY does not refresh here.
				float ballx = this.x + this.sroty * 0.8f;
				float ballz = this.z + this.croty * 0.8f;
				this.ball.rigidbody.velocity = Vector3.zero;
				this.ball.position = new Vector3(ballx, this.ball.position.y, ballz);
				base.animation.CrossFade("run");
				this.speed = UnityEngine.Random.Range(0.12f, 0.18f) * this.kspeed;
				base.animation["run"].speed = 3.7f * this.speed;
				this.engage = true;
			}
		}
	}

	/// <summary>
	/// Projects the ball in a straight line from its position, in up to 31 steps of (pfx, pfz) ×
	/// 0.016. The walk stops as soon as the distance to the keeper starts growing, so mind holds
	/// the closest approach and path[n-1] its point. Example: pfz 50 gives steps of 0.8 in z.
	/// </summary>
	private void simulatePath()
	{
		int steps = 32;
		Vector3[] path = new Vector3[steps];
		path[0] = this.ball.position;
		Vector3 diff = new Vector3(this.pfx, 0f, this.pfz) * 0.016f;
		float mind = 10000f;
		int n = 1;
		for (int i = 1; i < steps; i++)
		{
			n = i;
			path[i] = path[i - 1] + diff;
			float d = Vector3.Distance(new Vector3(path[i].x, 0f, path[i].z), new Vector3(this.x, 0f, this.z));
			if (d > mind)
			{
				break;
			}
			mind = d;
		}
		// A pass closer than 0.4 already reaches the keeper, so he just stands (0). Otherwise he
		// runs to the closest point as action 16, which move sends to getballgoal.
		if (mind > 0.4f && mind < 1000f)
		{
			Debug.Log("ball path distance:" + mind);
			this.action = 16;
			this.aimx = path[n - 1].x;
			this.aimz = path[n - 1].z;
			float dx = this.aimx - this.x;
			float dz = this.aimz - this.z;
			this.update = false;
			this.roty = Mathf.Atan2(dx, dz);
			if (this.action != 4)
			{
				this.action = 16;
			}
			base.animation.CrossFade("run");
			this.speed = UnityEngine.Random.Range(0.16f, 0.18f) * this.kspeed;
			this.naction = -1;
			this.nstill = 0;
			this.oldpos = this.player.position;
			return;
		}
		this.action = 0;
	}

	/// <summary>
	/// Decides whether to dive at a shot. It only acts when not already diving (17), within |x|
	/// &lt; 19.8 and deeper than |z| 36.25 on the keeper's own side. Every other exit sets action
	/// 0.
	/// </summary>
	private void prepareStop()
	{
		if (this.action == 17)
		{
			return;
		}
		if (Mathf.Abs(this.x) < 19.8f && ((this.z > 36.25f && this.direction == -1) || (this.z < -36.25f && this.direction == 1)))
		{
			// The dive is cancelled when the shot force bshootfx/bshootfz points away from his
			// goal, or sideways toward the side the ball already sits more than 5 beyond.
			if ((this.bshootfz > 0f && this.direction == 1) || (this.bshootfz < 0f && this.direction == -1) || (this.bshootfx > 0f && this.ball.position.x > 5f) || (this.bshootfx < 0f && this.ball.position.x < -5f))
			{
				this.action = 0;
				return;
			}
			Vector3 diff = new Vector3(this.bshootfx, 0f, this.bshootfz) * 0.004f;
			// The path is only simulated once the ball is closer than half its speed, and once per
			// shot, guarded by stopdone.
			if (Vector3.Distance(base.transform.position, this.ball.position) < this.ball.rigidbody.velocity.magnitude / 2f && !this.stopdone)
			{
				int steps = 40;
				Vector3[] path = new Vector3[steps];
				float d = 2f;
				path[0] = this.ball.position;
				float mind = 1000f;
				// Scales the step length into the range 1 to 2 by dividing or multiplying by 1.5.
				// Example: length 3.6 becomes 2.4 and then 1.6.
				while (diff.magnitude > 2f)
				{
					diff /= 1.5f;
					Debug.Log("@@@@@@@@@@@@@@@@@segVelocity:" + diff);
				}
				while (diff.sqrMagnitude < 1f)
				{
					diff *= 1.5f;
					Debug.Log("@@@@@@@@@@@@@@@@@segVelocity:" + diff);
				}
				int n = -1;
				// Walks at most 39 steps and stops when the path comes within 2 of the keeper or
				// starts to move away. d and path[n] then describe the stopping point.
				for (int i = 1; i < steps; i++)
				{
					n = i;
					path[i] = path[i - 1] + diff;
					d = Vector3.Distance(path[i], new Vector3(this.x, 0f, this.z));
					if (d < 2f || d > mind)
					{
						break;
					}
					mind = d;
				}
				if (n < steps)
				{
					this.action = 0;
					float angle = Mathf.Atan2(this.x - path[n].x, this.y - path[n].z);
					if (angle < 0f)
					{
						angle += Mathf.PI;
					}
					// A direction 1 keeper dives when the gap d is between 0.9 and 6, toward the
					// side of path[n]. A direction -1 keeper uses 0.25 to 8 and swaps the clip
					// names, since he faces the other way. Sideways speed is the x gap / 35 per
					// step, so 3.5 gives 0.1. goalStop then runs for 120 steps.
					if (this.direction == 1)
					{
						if (d > 0.9f && d < 6f && path[n].x > this.x)
						{
							base.animation.CrossFade("goalright");
							this.goaldir = 1;
							this.speed = Mathf.Abs(path[n].x - this.x) / 35f;
							this.action = 17;
							this.naction = 120;
							this.stopdone = true;
							// The keeper turns to face the incoming ball: its velocity heading
							// plus π, brought back under π.
							this.roty = Mathf.Atan2(this.ball.rigidbody.velocity.x, this.ball.rigidbody.velocity.z) + Mathf.PI;
							if (this.roty > Mathf.PI)
							{
								this.roty -= 2f * Mathf.PI;
								return;
							}
						}
						else if (d > 0.9f && d < 6f && path[n].x < this.x)
						{
							base.animation.CrossFade("goalleft");
							this.goaldir = -1;
							this.speed = Mathf.Abs(path[n].x - this.x) / 35f;
							this.action = 17;
							this.naction = 120;
							this.stopdone = true;
							this.roty = Mathf.Atan2(this.ball.rigidbody.velocity.x, this.ball.rigidbody.velocity.z) + Mathf.PI;
							if (this.roty > Mathf.PI)
							{
								this.roty -= 2f * Mathf.PI;
								return;
							}
						}
						else
						{
							this.speed = 0f;
							this.action = 0;
							return;
						}
					}
					else if (d > 0.25f && d < 8f && path[n].x > this.x)
					{
						base.animation.CrossFade("goalleft");
						this.goaldir = -1;
						this.speed = Mathf.Abs(path[n].x - this.x) / 35f;
						this.action = 17;
						this.naction = 120;
						this.stopdone = true;
						this.roty = Mathf.Atan2(this.ball.rigidbody.velocity.x, this.ball.rigidbody.velocity.z) - Mathf.PI;
						if (this.roty > Mathf.PI)
						{
							this.roty += 2f * Mathf.PI;
							return;
						}
					}
					else if (d > 0.25f && d < 8f && path[n].x < this.x)
					{
						base.animation.CrossFade("goalright");
						this.goaldir = 1;
						this.speed = Mathf.Abs(path[n].x - this.x) / 35f;
						this.action = 17;
						this.naction = 120;
						this.stopdone = true;
						this.roty = Mathf.Atan2(this.ball.rigidbody.velocity.x, this.ball.rigidbody.velocity.z) - Mathf.PI;
						if (this.roty > Mathf.PI)
						{
							this.roty += 2f * Mathf.PI;
							return;
						}
					}
					else
					{
						this.speed = 0f;
						this.action = 0;
						return;
					}
				}
				else
				{
					this.action = 0;
				}
				return;
			}
			// A ball already deeper than the keeper ends the wait.
			if (Mathf.Abs(this.ball.position.z) > Mathf.Abs(this.z))
			{
				this.action = 0;
				return;
			}
		}
		else
		{
			this.action = 0;
		}
	}

	/// <summary>
	/// Moves the keeper through a 120-step dive. Each step widens the collider from 0.4 toward 2.4
	/// and lowers it from 2 toward 0.8 in equal amounts. Example: naction 60 gives radius ≈ 1.42
	/// and height ≈ 1.39. He moves at right angles to roty, to the side given by goaldir, and the
	/// default shape comes back when naction reaches 0.
	/// </summary>
	private void goalStop()
	{
		int duration = 120;
		this.controller.radius = 0.4f + 2f / duration * (duration - this.naction + 1);
		this.controller.height = 2f - 1.2f / duration * (duration - this.naction + 1);
		float heading = this.roty + Mathf.PI / 2f * this.goaldir;
		if (heading > Mathf.PI)
		{
			heading -= 2f * Mathf.PI;
		}
		if (heading < -Mathf.PI)
		{
			heading += 2f * Mathf.PI;
		}
		float movex = Mathf.Sin(heading) * this.speed;
		float movez = Mathf.Cos(heading) * this.speed;
		this.controller.Move(new Vector3(movex, 0f, movez));
		this.naction--;
		if (this.naction <= 0)
		{
			this.action = 0;
			base.animation.CrossFade("still");
			this.controller.radius = 0.4f;
			this.controller.height = 2f;
		}
	}

	/// <summary>
	/// Used for action 124 in two stages. In kickphase 1 the keeper walks to aimx/aimz. In
	/// kickphase 2 he stands and moves by GameManager.jspeed and jroty until GameManager.shooting.
	/// Then he dives for 100 steps at speed 0.1, to the side given by the sign of jroty and his
	/// direction.
	/// </summary>
	protected void hstop()
	{
		if (this.kickphase == 1)
		{
			if (this.nsame > 0)
			{
				this.nsame--;
				if (this.nsame == 0)
				{
					this.roty = Mathf.Atan2(this.aimx - this.player.position.x, this.aimz - this.player.position.z);
				}
				this.croty = Mathf.Cos(this.roty);
				this.sroty = Mathf.Sin(this.roty);
			}
			else
			{
				this.roty = Mathf.Atan2(this.aimx - this.player.position.x, this.aimz - this.player.position.z);
			}
			this.croty = Mathf.Cos(this.roty);
			this.sroty = Mathf.Sin(this.roty);
			float movex = this.sroty * this.speed;
			float movez = this.croty * this.speed;
			this.controller.Move(new Vector3(movex, 0f, movez));
			// Movement under 0.6 of its speed while trying to move means the keeper is blocked. It turns
			// by ±27° and holds that course for 18 steps, or 43 steps when beyond z 54.5.
			if (Mathf.Abs(this.x1 - this.x) + Mathf.Abs(this.z1 - this.z) < this.speed * 0.6f && this.speed > 0f && this.nsame < 14 && this.phase != 1)
			{
				float angle = Mathf.Atan2(this.aimx - this.x, this.aimz - this.z);
				if (angle > Mathf.PI)
				{
					angle -= 2f * Mathf.PI;
				}
				this.roty += ((UnityEngine.Random.Range(0f, 1f) <= 0.5f) ? (-1) : 1) * Mathf.PI / 2f * 0.3f;
				this.x1 = 0f;
				this.z1 = 0f;
				this.nsame = 18 + ((Mathf.Abs(this.z) > 54.5f) ? 25 : 0);
			}
			// Within 1 of the aim the keeper switches to kickphase 2 and faces Ball.bfx/bfz.
			// Between 1 and 3 he slows to a walk of 0.03 to 0.08 × kspeed.
			if (Vector3.Distance(new Vector3(this.aimx, 0f, this.aimz), base.transform.position) < 1f)
			{
				this.kickphase = 2;
				float dx = Ball.bfx - this.x;
				float dz = Ball.bfz - this.z;
				this.roty = Mathf.Atan2(dx, dz);
				base.animation.CrossFade("still");
			}
			float dist = Vector3.Distance(new Vector3(this.aimx, 0f, this.aimz), base.transform.position);
			if (dist < 3f && dist > 1f)
			{
				base.animation.CrossFade("walk");
				this.speed = UnityEngine.Random.Range(0.03f, 0.08f) * this.kspeed;
				base.animation["walk"].speed = 15f * this.speed;
			}
		}
		if (this.kickphase == 2)
		{
			if (!GameManager.shooting)
			{
				this.speed = GameManager.jspeed;
				// jroty only replaces the facing above speed 0.02. Above 0.1 the keeper runs,
				// above 0.02 he walks, and below that he stops and faces Ball.bfx/bfz.
				if (this.speed > 0.02f)
				{
					this.roty = GameManager.jroty;
				}
				this.croty = Mathf.Cos(this.roty);
				this.sroty = Mathf.Sin(this.roty);
				if (this.speed > 0.1f)
				{
					base.animation.CrossFade("run");
					base.animation["run"].speed = 3.7f * this.speed;
					float movex = this.sroty * this.speed;
					float movez = this.croty * this.speed;
					// On a penalty the z move is replaced by the keeper's distance from his goal
					// line, which holds the keeper on that line while it moves sideways.
					this.controller.Move(new Vector3(movex, 0f, Ball.isPenalty ? (-limitz * this.direction - this.z) : movez));
				}
				else if (this.speed > 0.02f)
				{
					base.animation.CrossFade("walk");
					base.animation["walk"].speed = 15f * this.speed;
					float movex = this.sroty * this.speed;
					float movez = this.croty * this.speed;
					this.controller.Move(new Vector3(movex, 0f, Ball.isPenalty ? (-limitz * this.direction - this.z) : movez));
				}
				else
				{
					this.speed = 0f;
					float dx = Ball.bfx - this.x;
					float dz = Ball.bfz - this.z;
					this.roty = Mathf.Atan2(dx, dz);
					base.animation.CrossFade("still");
				}
			}
			else
			{
				this.action = 17;
				if ((this.direction == -1 && GameManager.jroty > 0f && GameManager.jroty < Mathf.PI) || (this.direction == 1 && GameManager.jroty < 0f && GameManager.jroty > -Mathf.PI))
				{
					base.animation.CrossFade("goalleft");
					this.goaldir = -1;
					this.speed = 0.1f;
					this.action = 17;
					this.naction = 100;
					this.stopdone = true;
					this.roty = Mathf.Atan2(this.ball.rigidbody.velocity.x, this.ball.rigidbody.velocity.z) - Mathf.PI;
					if (this.roty > Mathf.PI)
					{
						this.roty += 2f * Mathf.PI;
						return;
					}
				}
				else
				{
					base.animation.CrossFade("goalright");
					this.goaldir = 1;
					this.speed = 0.1f;
					this.action = 17;
					this.naction = 100;
					this.stopdone = true;
					this.roty = Mathf.Atan2(this.ball.rigidbody.velocity.x, this.ball.rigidbody.velocity.z) + Mathf.PI;
					if (this.roty > Mathf.PI)
					{
						this.roty -= 2f * Mathf.PI;
						return;
					}
				}
			}
		}
	}

	/// <summary>
	/// Moves one step at speed along the cached sroty/croty, turning first through setRotY while
	/// droty is non-zero. It also handles blocked movement, leaving the pitch and arrival.
	/// </summary>
	private void run()
	{
		if (this.droty != 0f)
		{
			this.setRotY();
		}
		this.controller.Move(new Vector3(this.sroty * this.speed, 0f, this.croty * this.speed));
		// A ball met on the way is caught during the move (101): he holds it.
		if (this.action >= 100)
		{
			return;
		}
		// After a detour, nsame counts down and then points the keeper back at his aim. If he
		// moved less than 0.6 × speed, he turns ±135° and holds that for 25 steps, or 50 beyond
		// limitz.
		if (this.nsame > 0)
		{
			this.nsame--;
			if (this.nsame <= 0)
			{
				this.roty = Mathf.Atan2(this.aimx - this.x, this.aimz - this.z);
				this.croty = Mathf.Cos(this.roty);
				this.sroty = Mathf.Sin(this.roty);
			}
		}
		else if (Mathf.Abs(this.x1 - this.player.position.x) + Mathf.Abs(this.z1 - this.player.position.z) < this.speed * 0.6f && this.nsame <= 0)
		{
			this.roty += ((UnityEngine.Random.Range(0f, 1f) <= 0.5f) ? (-1) : 1) * Mathf.PI / 2f * 1.5f;
			if (this.roty > Mathf.PI)
			{
				this.roty -= 2f * Mathf.PI;
			}
			this.croty = Mathf.Cos(this.roty);
			this.sroty = Mathf.Sin(this.roty);
			this.droty = 0f;
			this.x1 = 0f;
			this.z1 = 0f;
			this.nsame = 25 + ((Mathf.Abs(this.z) > limitz) ? 25 : 0);
		}
		// Leaving |x| 35 or |z| limitz ends the run (action 0), except during a detour or a dive.
		if (this.x < -35f && this.nsame == 0 && this.action != 18 && this.action != 17)
		{
			this.action = 0;
		}
		if (this.x > 35f && this.nsame == 0 && this.action != 18 && this.action != 17)
		{
			this.action = 0;
		}
		if (this.z > limitz && this.nsame == 0 && this.action != 18 && this.action != 17)
		{
			this.action = 0;
		}
		if (this.z < -limitz && this.nsame == 0 && this.action != 18 && this.action != 17)
		{
			this.action = 0;
		}
		// Within 0.5 of the aim the keeper stops, faces the ball and clears naction.
		if (Vector3.Distance(new Vector3(this.aimx, 0f, this.aimz), base.transform.position) < 0.5f)
		{
			this.roty = Mathf.Atan2(this.ball.position.x - this.x, this.ball.position.z - this.z);
			this.croty = Mathf.Cos(this.roty);
			this.sroty = Mathf.Sin(this.roty);
			this.action = 0;
			this.speed = 0f;
			this.naction = 0;
		}
	}

	/// <summary>
	/// Makes the keeper chase the ball head-on at 0.2 per step for action 16. If one more step
	/// would leave him farther from the ball, the chase ends: action 0 with nstill 10. Past x ±35
	/// or z ±54 he turns back toward the pitch within ±π/8, then runs as action 1 with nsame 125
	/// and naction 50.
	/// </summary>
	protected void getballgoal()
	{
		if (this.nsame > 0)
		{
			this.nsame--;
		}
		else if (Mathf.Abs(this.x1 - this.x) + Mathf.Abs(this.z1 - this.z) < 0.02f && this.speed > 0f && this.nsame == 0 && this.phase != 1)
		{
			this.roty = -this.roty + UnityEngine.Random.Range(-Mathf.PI / 4f, Mathf.PI / 4f);
			this.x1 = 0f;
			this.z1 = 0f;
			this.naction = 40;
			this.nsame = 15;
		}
		// The facing is recomputed toward the ball every step, replacing any turn chosen by the
		// stuck check above.
		this.roty = Mathf.Atan2(this.ball.position.x - this.x, this.ball.position.z - this.z);
		this.speed = 0.2f;
		float movex = Mathf.Sin(this.roty) * this.speed;
		float movez = Mathf.Cos(this.roty) * this.speed;
		if (Vector3.Distance(new Vector3(this.player.position.x + movex, 0f, this.player.position.z + movez), this.ball.position) > Vector3.Distance(new Vector3(this.player.position.x, 0f, this.player.position.z), this.ball.position))
		{
			this.action = 0;
			this.nstill = 10;
			this.update = false;
		}
		this.controller.Move(new Vector3(movex, 0f, movez));
		if (this.x < -35f && this.nsame == 0)
		{
			this.roty = Mathf.PI / 2f + UnityEngine.Random.Range(-Mathf.PI / 8f, Mathf.PI / 8f);
			this.naction = 50;
			this.nsame = 125;
			this.action = 1;
			base.animation.CrossFade("run");
			this.speed = UnityEngine.Random.Range(0.1f, 0.15f) * this.kspeed;
		}
		if (this.x > 35f && this.nsame == 0)
		{
			this.roty = -Mathf.PI / 2f + UnityEngine.Random.Range(-Mathf.PI / 8f, Mathf.PI / 8f);
			this.naction = 50;
			this.nsame = 125;
			this.action = 1;
			base.animation.CrossFade("run");
			this.speed = UnityEngine.Random.Range(0.1f, 0.15f) * this.kspeed;
		}
		if (this.z > 54f && this.nsame == 0)
		{
			this.roty = Mathf.PI + UnityEngine.Random.Range(-Mathf.PI / 8f, Mathf.PI / 8f);
			this.naction = 50;
			this.nsame = 125;
			this.action = 1;
			base.animation.CrossFade("run");
			this.speed = UnityEngine.Random.Range(0.1f, 0.15f) * this.kspeed;
		}
		if (this.z < -54f && this.nsame == 0)
		{
			this.roty = UnityEngine.Random.Range(-Mathf.PI / 8f, Mathf.PI / 8f);
			this.naction = 50;
			this.nsame = 125;
			this.action = 1;
			base.animation.CrossFade("run");
			this.speed = UnityEngine.Random.Range(0.1f, 0.15f) * this.kspeed;
		}
		// Within 0.15 of aimx/aimz the speed drops to 0.05.
		if (Vector3.Distance(new Vector3(this.aimx, 0f, this.aimz), this.player.position) < 0.15f)
		{
			this.speed = 0.05f;
		}
		this.oldpos = this.player.position;
	}

	/// <summary>
	/// After the 20-step pick-up, the keeper holds the ball still (100) for a random 50 to 119
	/// steps.
	/// </summary>
	private void pickballgoal()
	{
		this.naction--;
		if (this.naction <= 0)
		{
			this.naction = UnityEngine.Random.Range(50, 120);
            this.action = 100;
        }
	}

	/// <summary>
	/// Keeps the ball at height 1.4 over the keeper for naction steps, then releases it as a pass
	/// or a clearance. Everyone is reset to phase 10, action 0, and Ball.action 1 reopens play.
	/// </summary>
	private void sendballgoal()
	{
		this.naction--;
		this.ball.position = new Vector3(this.x, 1.4f, this.z);
		if (this.naction <= 0)
		{
			float dx = 0f;
			float dz = 0f;
			Player[] team;
			if (this.teamindex == 0)
			{
				team = GameManager.team1Players;
			}
			else
			{
				team = GameManager.team2Players;
			}
			// Scans teammates downward from a random index 1 to 8. The first one whose bdist is
			// above 25 and under 1200 + reach (reach 0 to 799), who is not number 0 or 11, and who
			// stands ahead of the ball in the attack direction is chosen. The continue skips
			// anyone not ahead.
			float reach = UnityEngine.Random.Range(0, 800);
			float force = 0f;
			Player receiver = null;
			int first = 1 + (int)Mathf.Floor(UnityEngine.Random.Range(0f, 7.99f));
			for (int i = first; i > 0; i--)
			{
				Player mate = team[i];
				if (mate.number != 11 && mate.number != 0 && mate.bdist > 25f && mate.bdist < 1200f + reach)
				{
					if (mate.transform.position.z <= this.ball.position.z || this.direction != 1)
					{
						if (mate.transform.position.z >= this.ball.position.z || this.direction != -1)
						{
							continue;
						}
					}
					dx = mate.transform.position.x - this.x;
					dz = mate.transform.position.z - this.z;
					Ball.gon = false;
					this.broty = Mathf.Atan2(dx, dz);
					float dist = Vector3.Distance(base.transform.position, mate.transform.position);
					// Pass strength grows with distance. Example: distance 20 with kforce 1 gives
					// force 127 and lift 35 to 37. The receiver's nsame is 4 × distance and the
					// keeper's nstill is 10 × distance.
					force = 95f * this.kforce + dist * 1.6f * this.kforce;
					this.shootfy = UnityEngine.Random.Range(30, 33) + dist * 0.25f;
					receiver = mate;
					receiver.nsame = (int)dist * 4;
					this.nstill = (int)dist * 10;
					Debug.Log("goal to player:" + first + " force:" + force + " bdist:" + mate.bdist + " sqrt:" + Mathf.Sqrt(mate.bdist));
					break;
				}
			}
			// With no receiver, the keeper clears toward a random x between -12 and 11 on the
			// halfway line, with force 100 to 112 × kforce and lift 34 to 37.
			if (force == 0f)
			{
				dx = UnityEngine.Random.Range(-12, 12) - this.x;
				dz = 0f - this.z;
				this.broty = Mathf.Atan2(dx, dz);
				force = 100f * this.kforce + UnityEngine.Random.Range(0, 13) * this.kforce;
				this.shootfy = UnityEngine.Random.Range(34, 38);
				Ball.gon = false;
				Debug.Log("goal degage");
				this.nstill = 20;
			}
			Ball.action = 1;
			for (int j = 0; j < 11; j++)
			{
				GameManager.team1Players[j].phase = 10;
				GameManager.team2Players[j].phase = 10;
				GameManager.team1Players[j].action = 0;
				GameManager.team2Players[j].action = 0;
			}
			this.roty = this.broty;
			float ballx = this.x + Mathf.Sin(this.broty) * 2.4f;
			float ballz = this.z + Mathf.Cos(this.broty) * 2.4f;
			this.shootfx = Mathf.Sin(this.roty) * force;
			this.shootfz = Mathf.Cos(this.roty) * force;
			// The receiver chases the ball as action 16 and gets the shot force in pfx/pfz for his
			// own path projection.
			if (receiver != null)
			{
				Debug.Log("actionGetBall:" + receiver.number);
				receiver.action = 16;
				receiver.pfx = this.shootfx;
				receiver.pfz = this.shootfz;
				receiver.animation.CrossFade("run");
			}
			this.nshoot = 20;
			Ball.hidden = false;
			this.ball.renderer.enabled = true;
			this.playerBall.renderer.enabled = false;
			// The ball is released 2.4 ahead at height 1.4 and pushed with the x/z force × 4 and
			// the lift × 2. njustsent 30 stops the keeper reacting to it again at once.
			this.ball.position = new Vector3(ballx, 1.4f, ballz);
			this.ball.rigidbody.AddForce(this.shootfx * 4f, this.shootfy * 2f, this.shootfz * 4f);
			this.naction = 10;
			this.action = 0;
			this.goalrecule = 1;
			this.naction = 20;
			this.speed = 0f;
			base.animation.CrossFade("still");
			this.njustsent = 30;
		}
	}

	public void send()
	{
	}

	/// <summary>
	/// Carries the ball at a run. It ends in the side throw (104, 20 steps) when the keeper leaves
	/// |x| ≤ 16 or comes nearer than |z| 38, or by chance. Example: |x| 5 and 10 from limitz gives
	/// an upper bound of 0.3, so about a 3.3% chance per step.
	/// </summary>
	private void runballgoal()
	{
		this.controller.Move(new Vector3(this.sroty * this.speed, 0f, this.croty * this.speed));
		if (UnityEngine.Random.Range(0f, 1f / Mathf.Abs(this.x) + 1f / Mathf.Abs(limitz - this.z)) < 0.01 || Mathf.Abs(this.x) > 16f || Mathf.Abs(this.z) < 38f)
		{
			this.action = 104;
			base.animation.CrossFade("goalsidethrow");
			this.naction = 20;
		}
	}

	/// <summary>
	/// Walking version of runballgoal with its own bracketing of the chance. Example: |x| 5 and 10
	/// from limitz gives an upper bound near 0.196, so about 5.1% per step.
	/// </summary>
	private void walkballgoal()
	{
		this.controller.Move(new Vector3(this.sroty * this.speed, 0f, this.croty * this.speed));
		if (UnityEngine.Random.Range(0f, 1f / (Mathf.Abs(this.x) + 1f / Mathf.Abs(limitz - this.z))) < 0.01 || Mathf.Abs(this.x) > 16f || Mathf.Abs(this.z) < 38f)
		{
			this.action = 104;
			base.animation.CrossFade("goalsidethrow");
			this.naction = 20;
		}
	}

	/// <summary>
	/// Once the hold time runs out, each step has a 10% chance to start moving. The heading is π +
	/// atan2(r, z) with r an int from -20 to 19. The keeper runs (103) with chance 5 / (|x| +
	/// |limitz − z|), capped at certain, and otherwise walks (102). Example: 3 + 12 gives a
	/// one-in-three run.
	/// </summary>
	private void stillballgoal()
	{
		this.naction--;
		if (this.naction <= 0 && UnityEngine.Random.Range(0, 10) < 1)
		{
			this.roty = Mathf.PI + Mathf.Atan2(UnityEngine.Random.Range(-20, 20), this.z);
			this.croty = Mathf.Cos(this.roty);
			this.sroty = Mathf.Sin(this.roty);
			if (UnityEngine.Random.Range(0f, Mathf.Abs(this.x) + Mathf.Abs(limitz - this.z)) < 5f)
			{
				base.animation.CrossFade("run");
				this.speed = UnityEngine.Random.Range(0.1f, 0.15f) * this.kspeed;
				base.animation["run"].speed = 3.7f * this.speed;
				this.action = 103;
				return;
			}
			base.animation.CrossFade("walk");
			this.speed = UnityEngine.Random.Range(0.04f, 0.08f) * this.kspeed;
			base.animation["walk"].speed = 15f * this.speed;
			this.action = 102;
		}
	}

	/// <summary>
	/// Runs the 52-step lay-down dive onto the ball. The keeper faces the ball until he holds it.
	/// Speed is 0.3 × kspeed above step 16, eases off as (naction − 6) / 100 × 2.4 (12 gives
	/// 0.144), and is 0 from step 8 down. Within 1.6 he takes the ball.
	/// </summary>
	private void laydowngoal()
	{
		this.naction--;
		if (!this.playerBall.renderer.enabled)
		{
			this.roty = Mathf.Atan2(this.ball.position.x - this.x, this.ball.position.z - this.z);
			this.croty = Mathf.Cos(this.roty);
			this.sroty = Mathf.Sin(this.roty);
		}
		if (this.naction > 16)
		{
			this.speed = 0.3f * this.kspeed;
		}
		else if (this.naction > 8)
		{
			this.speed = (this.naction - 6) / 100f * 2.4f;
		}
		else
		{
			this.speed = 0f;
		}
		float movex = this.sroty * this.speed;
		float movez = this.croty * this.speed;
		this.controller.Move(new Vector3(movex, 0f, movez));
		if (Vector3.Distance(this.player.position, this.ball.position) < 1.6f)
		{
			this.ball.renderer.enabled = false;
			this.playerBall.renderer.enabled = true;
			Ball.hidden = true;
		}
		// When the clip ends outside |z| 36, the ball is dropped and a foul is charged to the
		// keeper's own team at his spot, with card 1 only if lastDef holds. Holding the ball moves
		// him to action 100 and sends all outfield players home. Otherwise he returns to 0.
		if (!base.animation.isPlaying)
		{
			if (Mathf.Abs(this.z) < 36f)
			{
				this.ball.renderer.enabled = true;
				this.playerBall.renderer.enabled = false;
				Ball.hidden = false;
				int card = (!this.lastDef(this.teamindex, this.number)) ? 0 : 1;
				this.ballScript.exitnumber = this.number;
				this.ballScript.setFault(this.teamindex, this.x, this.z, this.x, this.z, card);
				return;
			}
			if (Ball.hidden)
			{
				this.naction = UnityEngine.Random.Range(50, 120);
				this.action = 100;
				for (int i = 1; i < 11; i++)
				{
					GameManager.team1Players[i].aimx = GameManager.team1Players[i].orix;
					GameManager.team1Players[i].aimz = GameManager.team1Players[i].oriz;
					GameManager.team2Players[i].aimx = GameManager.team2Players[i].orix;
					GameManager.team2Players[i].aimz = GameManager.team2Players[i].oriz;
					float pace1 = UnityEngine.Random.Range(0f, 1f);
					float pace2 = UnityEngine.Random.Range(0f, 1f);
					GameManager.team1Players[i].speed = ((pace1 <= 0.4f) ? 0.1f : 0.18f) * GameManager.team1Players[i].kspeed;
					GameManager.team2Players[i].speed = ((pace2 <= 0.4f) ? 0.1f : 0.18f) * GameManager.team2Players[i].kspeed;
					GameManager.team1Players[i].animation["run"].speed = 3.7f * GameManager.team1Players[i].speed;
					GameManager.team2Players[i].animation["run"].speed = 3.7f * GameManager.team2Players[i].speed;
					GameManager.team1Players[i].action = 30;
					GameManager.team2Players[i].action = 30;
					GameManager.team1Players[i].nstill = 0;
					GameManager.team2Players[i].nstill = 0;
					GameManager.team1Players[i].animation.CrossFade((pace1 <= 0.4f) ? "walk" : "run");
					GameManager.team2Players[i].animation.CrossFade((pace2 <= 0.4f) ? "walk" : "run");
					GameManager.team1Players[i].roty = Mathf.Atan2(GameManager.team1Players[i].aimx - GameManager.team1Players[i].x, GameManager.team1Players[i].aimz - GameManager.team1Players[i].z);
					GameManager.team2Players[i].roty = Mathf.Atan2(GameManager.team2Players[i].aimx - GameManager.team2Players[i].x, GameManager.team2Players[i].aimz - GameManager.team2Players[i].z);
					GameManager.team1Players[i].croty = Mathf.Cos(GameManager.team1Players[i].roty);
					GameManager.team1Players[i].sroty = Mathf.Sin(GameManager.team1Players[i].roty);
					GameManager.team2Players[i].croty = Mathf.Cos(GameManager.team2Players[i].roty);
					GameManager.team2Players[i].sroty = Mathf.Sin(GameManager.team2Players[i].roty);
				}
				return;
			}
			this.action = 0;
		}
	}

	/// <summary>
	/// Tells whether player number of team tindex is that team's deepest: no teammate 1 to 10 has a
	/// strictly larger |z|, so ties still count. Number 0 always gives false. The player is looked
	/// up as team[number], so the array index must equal the player number.
	/// </summary>
	public bool lastDef(int tindex, int number)
	{
		bool result = false;
		if (number == 0)
		{
			return false;
		}
		Player[] team;
		if (tindex == 0)
		{
			team = GameManager.team1Players;
		}
		else
		{
			team = GameManager.team2Players;
		}
		result = true;
		for (int i = 1; i < 11; i++)
		{
			if (Mathf.Abs(team[i].z) > Mathf.Abs(team[number].z))
			{
				result = false;
			}
		}
		return result;
	}
}
