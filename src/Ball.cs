/*
 * Runs the match ball each physics step and sets up every stoppage around it. FixedUpdate keeps
 * the ball in a box around the pitch and records its current and previous x/z. It steers the ball
 * along a guided path and, when the ball crosses a touchline or goal line, calls setSidekick,
 * setCorner or set6metre. A player who touches the ball takes it, and the ball is pinned just
 * ahead of them. setFault marks a foul as pending; doFault places walls, takers, keepers and
 * referees once the nfault countdown reaches zero. Almost all state is static and shared with
 * GameManager, Player and the referees. The restart methods go ahead only while action is 1 and
 * team1Players[0].phase is 10, and each one sets action to another value, so a second restart
 * cannot start on top of the first.
 */
using UnityEngine;

public class Ball : MonoBehaviour { 
	/// <summary>
	/// Half-extents of the pitch: the ball is out for a throw-in once |x| passes limitx, and limitz
	/// is the goal-line z used to place keepers and to limit forward aims.
	/// </summary>
	public const float limitz = 52.5f;
	public const float limitx = 34;
	public const float limitgoalx = 3.57f;
	public Transform ball;
	public static int holder = 0;
	public static int holderteam = 0;
	public static int[] nextholder;
	public static int holder0 = 0;
	/// <summary>
	/// Steps left after a goal. Values from 1 to 100 are counted down in FixedUpdate, and reaching
	/// 0 resets everyone for the kick-off. setCelebrate with no scorer starts it at 99.
	/// </summary>
	public static int butcountdown = 0;
	public static bool changedDirection = false;
	/// <summary>
	/// Identifies the holder as number + teamindex * 11, so player 4 of team 1 is 15.
	/// </summary>
	public static int holded = 0;
	/// <summary>
	/// Lockout in physics steps. While it is above zero, collisions cannot take the ball; a pickup
	/// sets it to 20.
	/// </summary>
	public static int nholded = 0;
	public static int ballshooted = 0;
	public static float gx0 = 0, gx1 = 0;
	public static float gz0 = 0, gz1 = 0;
	public static float gfx = 0;
	public static float gfz = 0;
	public static float gdx = 0, gdz = 0;
	public static bool gon = false;
	public static bool gxmaster = false;
	public static int action = 0;
	public static bool isPenalty = false;
	public static int kickdirection = 0;
	/// <summary>
	/// 0 or 1, taken from the team tag of the last player who collided with the ball. It decides
	/// corner or goal kick and who takes a throw-in.
	/// </summary>
	public static int	lastTouched = 0;
	public static int lastPlayerTouched = 0;
	/// <summary>
	/// Number of the player chosen to take the current restart.
	/// </summary>
	public static int kicknumber = 0;
	bool cornerdone = false;
	/// <summary>
	/// bfx/bfz is the restart spot. bpx/bpz keeps the original foul spot, because doFault may move
	/// bfx/bfz to the penalty spot. bfwz is the z of the last wall player placed.
	/// </summary>
	public static float bfx = 0, bfz = 0, bpx = 0, bpz = 0, bfwz = 0;
	public static float bfcard = 0;
	public static bool movewy = false;
	public static int nwall = 0;
	/// <summary>
	/// 0 means no foul, -1 means a foul is pending after setFault, and a positive value counts down
	/// in FixedUpdate, calling doFault when it reaches 0.
	/// </summary>
	public static int nfault = 0;
	public static int bfindex = 0, bfdirection = 0;
	public Player scorer, exiter;
	public int exitnumber;
	public static int lastscorer;
	public CameraScript cameraScript;
	/// <summary>
	/// Current (x, z) and previous (x1, z1) ball position, sampled once per visible physics step.
	/// </summary>
	public static float x=0,z=0,x1=0,z1=0;
	public AudioClip poteauClip, adClip, desaprobClip, siffletClip;
	public AudioClip passClip, shootClip;
	public static float volume = 1.6f;
	public static int phase = 1;
	/// <summary>
	/// While true, the ball is parked at y = -1 with zero velocity.
	/// </summary>
	public static bool hidden = false;
	public PopupBoxCS popupBox;
	
	// Use this for initialization
	void Start () {
		hidden = false;
		// Takes the first object tagged MainCamera; with no such object the array index throws.
		cameraScript = (CameraScript) GameObject.FindGameObjectsWithTag("MainCamera")[0].GetComponent(typeof(CameraScript));
		ball = transform;
		nextholder = new int[2];
		nextholder[0] = 0;
		nextholder[1] = 0;
		butcountdown = 0;
		holded = 0;
		// Centre spot at resting height 0.216, the same position the kick-off reset uses. action 1
		// is the open-play state every restart method checks for.
		ball.position = new Vector3(0,0.216f,0);
		action = 1;
		movewy = false;
		phase = 1;
	}

	void FixedUpdate () {
		// Lifts a ball that has dropped below ground to y = 1 and clamps x/z to 2 units beyond
		// limitx and limitz, so (40, -0.3, -60) becomes (36, 1, -54.5). Skipped while hidden,
		// because hiding puts the ball below ground on purpose.
		if (transform.position.y < 0 && !hidden) {
			float x0, y0 = 1, z0;
			x0 = transform.position.x;
			z0 = transform.position.z;
			if (x0 < -36) x0 = -36;
			if (x0 > 36) x0 = 36;
			if (z0 < -54.5) z0 = -54.5f;
			if (z0 > 54.5) z0 = 54.5f;
			transform.position = new Vector3(x0,y0,z0);
		}

		// Hidden ball is held at y = -1 each step. A post-goal countdown between 1 and 100 ends
		// hiding, shows the ball again and hides the playerBall of team1Players[0] and [1].
		if (hidden) {
			ball.rigidbody.velocity = Vector3.zero;
			ball.position = new Vector3(ball.position.x, -1 ,ball.position.z);
			if (butcountdown > 0 && butcountdown <= 100) {
				Ball.hidden = false;
				ball.renderer.enabled = true;
				GameManager.team1Players[0].playerBall.renderer.enabled = false;
				GameManager.team1Players[1].playerBall.renderer.enabled = false;
			}
		} else {
			// The previous values are saved before sampling, so x1/z1 always lag x/z by exactly
			// one step.
			x1 = x;
			z1 = z;
			x = transform.position.x;
			z = transform.position.z;

			// Negative values (a pending foul) are left alone; only a positive count is
			// decremented, and doFault runs on the step it hits 0.
			if (nfault > 0) {
				nfault -= 1;
				if (nfault == 0) {
					doFault();
				}
			}

			// After a wall is built, a ball higher than 1.5 and beyond |bfwz| - 1 in z is pushed
			// down by a force that grows with |bfwz| and is dropped 0.75 per step. For example,
			// bfwz 40 gives a force of -860. The flag clears once the ball sits between 1.5 and 2,
			// and stays set while the ball is at or below 1.5.
			if (movewy) {
				if (ball.position.y > 1.5f) {
					if (Mathf.Abs(ball.position.z) > Mathf.Abs(bfwz) - 1) {
						ball.rigidbody.AddForce(0,-60f - Mathf.Abs(bfwz) * 20f,0);
						ball.position = new Vector3(ball.position.x, ball.position.y - 0.75f, ball.position.z);
					}
					if (ball.position.y < 2) {
						movewy = false;
					}
				}
			}

			// While team1Players[1] is in phase 3, the guided move, out-of-bounds checks and goal
			// countdown are all skipped.
			if (GameManager.team1Players[1].phase == 3) return;

			// Guided move along a line through the origin. With gxmaster, x drives: z is set to
			// gz0*gfz*x/(gx0*gfx), so gx0 = 10, gz0 = 20, gfx = gfz = 1 and x = 5 give z = 10. The
			// path continues only while the distance left to gx1 keeps shrinking against gdx;
			// otherwise gon is cleared and the ball is left alone. Without gxmaster the roles of x
			// and z swap.
			if (gon) {
				float xx = ball.position.x;
				float zz = ball.position.z;
				float aimx = xx;
				float aimz = zz;
				if (gxmaster) {
					if (Mathf.Abs(gx1 - xx) < Mathf.Abs(gdx)) {
						aimz = gz0 * gfz * xx / (gx0 * gfx);
						gdx = gx1-xx;
						aimx = xx;
					} else {
						gon = false;
					}
				} else {
					if (Mathf.Abs(gz1 - zz) < Mathf.Abs(gdz)) {
						aimx = gx0 * gfx * zz / (gz0 * gfz);
						gdz = gz1-zz;
						aimz = zz;
					} else {
						gon = false;
					}
				}
				if (gon) {
					ball.position = new Vector3(aimx,ball.position.y,aimz);
				}
			}

			// In a development build, while the up arrow key is held, a foul is raised at the ball
			// on team1Players[10], using exiter slot 10.
			if (Debug.isDebugBuild && Input.GetKey("up")) {
				exitnumber = 10;
				setFault((transform.position.z > 0 ? 1 : 0), transform.position.x, transform.position.z, GameManager.team1Players[10].x, GameManager.team1Players[10].z, 0);
			}

			// The pickup lockout ticks down one per visible step.
			if (nholded > 0) nholded -= 1;

			// setSidekick ignores repeat calls while action is no longer 1, so a ball that stays
			// out starts only one throw-in.
			if (Mathf.Abs(ball.position.x) > limitx) setSidekick();
			// Near goal line (z < -52.9): it counts as out only when |x| is beyond 3.53, which is
			// outside the posts. Any z below -53.5 is out wherever x is. A corner when the side that
			// touched the ball last defends this goal, else a goal kick.
			if (ball.position.z < -52.9f && Mathf.Abs(x) > 3.53f || ball.position.z < -53.5f) {
				if (butcountdown <= 0) {
					if ((lastTouched == 0 ? GameManager.team1Players[1] : GameManager.team2Players[1]).direction == 1)
						setCorner(-1);
					else
						set6metre(1);
				}
			}
			// Mirror of the check above for the +z goal line: a corner toward +1 if the last
			// toucher's side attacks toward -z, else a goal kick for the side defending this end.
			if (ball.position.z > 52.9f && Mathf.Abs(x) > 3.53f || ball.position.z > 53.5f) {
				if (butcountdown == 0) {
					if ((lastTouched == 0 ? GameManager.team1Players[1] : GameManager.team2Players[1]).direction == -1)
						setCorner(1);
					else
						set6metre(-1);
				}
			}
			// Post-goal countdown; the reset below runs on the step it reaches 0.
			if (butcountdown > 0 && butcountdown <= 100) {
				butcountdown -= 1;
				if (butcountdown <= 0) {
					// Every player re-aims for the kick-off. The scoring team and anyone numbered
					// below 9 use orix/oriz; numbers 9 and up on the other team use orix2/oriz2.
					// For example, with lastscorer 0, a team-1 player numbered 9 goes to orix2.
					for (int i=0; i < 11; i++) {
						GameManager.team1Players[i].phase = 1;
						GameManager.team2Players[i].phase = 1;
						GameManager.team1Players[i].aimx = (lastscorer == GameManager.team1Players[i].teamindex || GameManager.team1Players[i].number < 9 ? GameManager.team1Players[i].orix : GameManager.team1Players[i].orix2);
						GameManager.team1Players[i].aimz = (lastscorer == GameManager.team1Players[i].teamindex || GameManager.team1Players[i].number < 9 ? GameManager.team1Players[i].oriz : GameManager.team1Players[i].oriz2);
						GameManager.team2Players[i].aimx = (lastscorer == GameManager.team2Players[i].teamindex || GameManager.team2Players[i].number < 9 ? GameManager.team2Players[i].orix : GameManager.team2Players[i].orix2);
						GameManager.team2Players[i].aimz = (lastscorer == GameManager.team2Players[i].teamindex || GameManager.team2Players[i].number < 9 ? GameManager.team2Players[i].oriz : GameManager.team2Players[i].oriz2);
						// A forward on the team that did not score takes the kick-off.
						GameManager.team1Players[i].engage = (lastscorer != GameManager.team1Players[i].teamindex && GameManager.team1Players[i].number >= 9);
						GameManager.team2Players[i].engage = (lastscorer != GameManager.team2Players[i].teamindex && GameManager.team2Players[i].number >= 9);
						GameManager.team1Players[i].speed = 0.18f;
						GameManager.team2Players[i].speed = 0.18f;
						GameManager.team1Players[i].action = 1;
						GameManager.team2Players[i].action = 1;
						GameManager.team1Players[i].nstill = 0;
						GameManager.team2Players[i].nstill = 0;
						GameManager.team1Players[i].animation.CrossFade("run");
						GameManager.team2Players[i].animation.CrossFade("run");
						// Heading is Atan2(dx, dz), so 0 faces +z; its sine and cosine are cached
						// for movement.
						GameManager.team1Players[i].roty = Mathf.Atan2(GameManager.team1Players[i].aimx - GameManager.team1Players[i].x, GameManager.team1Players[i].aimz - GameManager.team1Players[i].z);
						GameManager.team1Players[i].sroty = Mathf.Sin(GameManager.team1Players[i].roty);
						GameManager.team1Players[i].croty = Mathf.Cos(GameManager.team1Players[i].roty);
						GameManager.team2Players[i].roty = Mathf.Atan2(GameManager.team2Players[i].aimx - GameManager.team2Players[i].x, GameManager.team2Players[i].aimz - GameManager.team2Players[i].z);
						GameManager.team2Players[i].sroty = Mathf.Sin(GameManager.team2Players[i].roty);
						GameManager.team2Players[i].croty = Mathf.Cos(GameManager.team2Players[i].roty);
					}
					// The three referees walk back to their origin points with action 7.
					for (int i=0; i < 3; i++) {
						GameManager.referees[i].phase = 1;
						GameManager.referees[i].aimx = GameManager.referees[i].orix;
						GameManager.referees[i].aimz = GameManager.referees[i].oriz;
						GameManager.referees[i].speed = 0.18f;
						GameManager.referees[i].action = 7;
						GameManager.referees[i].nstill = 0;
						GameManager.referees[i].animation.CrossFade("run");
						GameManager.referees[i].roty = Mathf.Atan2(GameManager.referees[i].aimx - GameManager.referees[i].x, GameManager.referees[i].aimz - GameManager.referees[i].z);
						GameManager.referees[i].sroty = Mathf.Sin(GameManager.referees[i].roty);
						GameManager.referees[i].croty = Mathf.Cos(GameManager.referees[i].roty);
					}
					// Restarts the clock with pausetime 10, puts the ball back on the centre spot
					// and points the camera at it.
					GameManager.starttime = Time.time;
					GameManager.pausetime = 10;
					ball.rigidbody.velocity = Vector3.zero;
					ball.position = new Vector3(0,0.216f,0);
					cameraScript.target = transform;
					action = 1;
				}
			}
		}
	}
	/// <summary>
	/// Adds a force to the ball's rigidbody in the default force mode.
	/// </summary>
	public void	applyForce(float xforce, float yforce, float zforce) {
		ball.rigidbody.AddForce(xforce, yforce, zforce);
	}
	void OnCollisionEnter(Collision other) {
		// Sounds play only when the "sound" preference is 1, which is also its default.
		// Advertising-board hits sound only below height 1.3.
		if (other.gameObject.tag == "poteau" && PlayerPrefs.GetInt("sound",1) == 1) {
			AudioSource.PlayClipAtPoint(poteauClip, transform.position, volume);
		}
		if (other.gameObject.tag == "ad" && transform.position.y < 1.3f && PlayerPrefs.GetInt("sound",1) == 1) {
			AudioSource.PlayClipAtPoint(adClip, transform.position, volume);
		}
		if (other.gameObject.tag == "team0" || other.gameObject.tag == "team1") {
			// lastTouched is updated before any other check, so it changes even when the touch
			// does not take the ball.
			if (other.gameObject.tag == "team0") lastTouched = 0; else lastTouched = 1;
			// Assumes every object tagged team0 or team1 carries a Player component.
			Player otherplayer = other.gameObject.GetComponent("Player") as Player;
			// Possession needs a visible ball, open play, a player numbered below 11 in action 15,
			// 1, 16 or 4, and a ball within 2 units.
			if (!hidden && action == 1 && otherplayer.number < 11) {
			if (otherplayer.action == 15 || otherplayer.action == 1 || otherplayer.action == 16 || otherplayer.action == 4) 
				if (Vector3.Distance(ball.position, otherplayer.transform.position) < 2) 
				{
					// nballtouched is set even when the lockout below blocks the pickup.
					otherplayer.nballtouched = 5;
					if (nholded > 0) return;
					if (otherplayer.action == 3 || otherplayer.action == 14 || otherplayer.action == 13) {
						if (Ball.holded == otherplayer.number + otherplayer.teamindex * 11) {
							Ball.nholded = 0;
							return;
						}
					}
					Ball.holded = otherplayer.number + otherplayer.teamindex * 11;
					// Here nholded is already zero or less. A player already in action 15 touching
					// it again starts no lockout; anyone else starts 20 steps.
					if (Ball.nholded <= 0 && otherplayer.action != 15) Ball.nholded = 20;
					if (action == 16) {
						ball.rigidbody.velocity = Vector3.zero;
						otherplayer.receiveball = 0;
					}
					// Clears action 15 from every player so that only the new toucher holds it.
					foreach (Player player in GameManager.team1Players) {
						if (player.action == 15) player.action = 0;
					}
					foreach (Player player in GameManager.team2Players) {
						if (player.action == 15) player.action = 0;
					}
					otherplayer.action = 15;
					otherplayer.naction = 0;
					// An AI holder picks a new target. With |x| between 6 and 29 it shifts 0 to 3
					// units toward the centre (x = 10 gives 7 to 10). Beyond 29 it shifts 0 to 3
					// units outward. Within 6 of the centre it goes to 0 to 6 units on the other
					// side.
					if (!otherplayer.hcontrolled) {
						if (Mathf.Abs(otherplayer.x) > 6 && Mathf.Abs(otherplayer.x) < 29)
							otherplayer.aimx = otherplayer.x + UnityEngine.Random.Range(0,4) * (otherplayer.x > 0 ? -1 : 1);
						else if (Mathf.Abs(otherplayer.x) > 29)
							otherplayer.aimx = otherplayer.x - UnityEngine.Random.Range(0,4) * (otherplayer.x > 0 ? -1 : 1);
						else
							otherplayer.aimx = UnityEngine.Random.Range(0,7) * (otherplayer.x > 0 ? -1 : 1);
						// Normally aims 10 units ahead in its direction. If the ball's z plus 10
						// would reach limitz, the step is scaled down. For example, direction 1,
						// ball z 45 and player z 44: 55 is not below 52.5, so the factor is |(50.5
						// - 44) / 52.5| ≈ 0.124 and aimz ≈ 45.24.
						otherplayer.aimz = otherplayer.z + 10 * otherplayer.direction * ((z + 10 * otherplayer.direction) * otherplayer.direction < limitz ? 1 : Mathf.Abs((50.5f * otherplayer.direction - otherplayer.z) / limitz));
						float xlength = otherplayer.aimx - otherplayer.x;
						float zlength = otherplayer.aimz - otherplayer.z;
						otherplayer.aimroty = Mathf.Atan2(xlength,zlength);
						otherplayer.setDRotY();
					}
					// Ball is stopped and pinned 0.8 units ahead along the player's current
					// heading.
					float x0 = otherplayer.x + otherplayer.sroty * 0.8f;
					float z0 = otherplayer.z + otherplayer.croty * 0.8f;
					ball.rigidbody.velocity = Vector3.zero;
					ball.position = new Vector3(x0, ball.position.y ,z0);
					otherplayer.animation.CrossFade("run");
					// Dribbling pace is 0.14 to 0.18 times kspeed times 0.75, with the run
					// animation at 3.7 times speed. For example, 0.16 * 1 * 0.75 = 0.12 gives an
					// animation speed of 0.444.
					otherplayer.speed = UnityEngine.Random.Range(0.14f, 0.18f) * otherplayer.kspeed * 0.75f;
					otherplayer.animation["run"].speed = 3.7f * otherplayer.speed;
				}
			}
		}
	}
	public void setCorner(int direction) {
		// kickdirection is recorded even when the guard below rejects the call.
		kickdirection = direction;
		if (action != 1 || GameManager.team1Players[0].phase != 10) return;
		Player[] otherteam, myteam;
		// The side whose direction equals the argument attacks that end and takes the corner
		// (otherteam); myteam defends.
		if (GameManager.team1Players[1].direction == direction) {
			otherteam = GameManager.team1Players;
			myteam = GameManager.team2Players;
		} else {
			otherteam = GameManager.team2Players;
			myteam = GameManager.team1Players;
		}
		foreach (Player player in myteam) {
			if (player.number >= 11) continue;
			// Defending keeper stands 0.5 to 1.5 inside its own goal line within ±2 of centre.
			// Outfielders numbered below 6 pull in to orix/3 and move a third of the way from oriz
			// toward the goal line; the rest use orix/1.5 and go the full way.
			if (player.number == 0) {
				player.aimx = UnityEngine.Random.Range(-2f,2f);
				player.aimz = (limitz - UnityEngine.Random.Range(0.5f,1.5f)) * -player.direction;
			} else {
				player.aimx = player.orix / (player.number < 6 ? 3 : 1.5f) + UnityEngine.Random.Range(0.5f,2.5f);
				player.aimz = player.oriz + (limitz * direction - player.oriz) / (player.number < 6 ? 3 : 1) + UnityEngine.Random.Range(0.5f,1.5f)* player.direction;
			}
			float xlength = player.aimx - player.x;
			float zlength = player.aimz - player.z;
			player.roty = Mathf.Atan2(xlength,zlength);
			player.croty = Mathf.Cos(player.roty);
			player.sroty = Mathf.Sin(player.roty);
			player.action = 9;
			player.speed = UnityEngine.Random.Range(0.14f, 0.2f); 
			player.animation.CrossFade("run");
			player.animation["run"].speed = 3.7f * player.speed;
		}
		int l = 0;
		// Taker is first drawn from indices 1 to 4, then redrawn from 1 to 9 while off stage. For
		// up to 20 redraws it is also rejected when standing beyond |z| 50.5 on the wrong side of
		// x from the ball.
		Player lplayer = otherteam[UnityEngine.Random.Range(1,5)];
		while (!lplayer.onStage || ((l < 20) && (Mathf.Abs(lplayer.z) > 50.5f && ((lplayer.x < 5 && transform.position.x > 0) || (lplayer.x > -5 && transform.position.x < 0))))) {
			lplayer = otherteam[UnityEngine.Random.Range(1,10)];
			l++;
		}
		bfx = transform.position.x;
		// Taker runs to the corner flag (x ±36, z 51.5 * direction); its run animation speed is
		// 0.075 / speed, inversely to the other players.
		lplayer.aimx = 36 * (transform.position.x > 0 ? 1 : -1);
		lplayer.aimz = 51.5f * direction;
		float xxlength = lplayer.aimx - lplayer.x;
		float zzlength = lplayer.aimz - lplayer.z;
		lplayer.roty = Mathf.Atan2(xxlength,zzlength);
		lplayer.croty = Mathf.Cos(lplayer.roty);
		lplayer.sroty = Mathf.Sin(lplayer.roty);
		lplayer.action = 109;
		lplayer.speed = UnityEngine.Random.Range(0.14f, 0.2f);
		lplayer.kickphase = 1;
		lplayer.animation.CrossFade("run");
		lplayer.animation["run"].speed = 0.075f / lplayer.speed;
		kicknumber = lplayer.number;

		foreach (Player player in otherteam) {
			if (player.number == lplayer.number || player.number >= 11 || player.number == 0) continue;
			player.aimx = player.orix / 3 + UnityEngine.Random.Range(-1.5f,1.5f);
			// Attackers other than the taker and keeper advance from startz toward the goal line
			// by a fraction: divisor 8 for numbers up to 5, 3.5 for 6 to 8, and 5 for 9 and 10,
			// times 1.25 to 2.25. For example, number 9 with startz -10 and direction 1 aims
			// between 5.6 and 18.1.
			player.aimz = player.startz + (limitz * direction - player.startz) / ((player.number <= 5 ? 8 : 3.5f) + (player.number < 9 ? 0 : 1.5f)) * UnityEngine.Random.Range(1.25f,2.25f);
			xxlength = player.aimx - player.x;
			zzlength = player.aimz - player.z;
			player.roty = Mathf.Atan2(xxlength,zzlength);
			player.croty = Mathf.Cos(player.roty);
			player.sroty = Mathf.Sin(player.roty);
			player.action = 9;
			player.speed = UnityEngine.Random.Range(0.14f, 0.2f);
			player.speed = UnityEngine.Random.Range(0.14f, 0.2f);
			player.animation.CrossFade("run");
			player.animation["run"].speed = 3.7f * player.speed;
		}
		// Loop covers referee 0 only, who moves to its orix at z 34.5 toward the corner's end.
		for (int i = 0; i < 1; i++) {
			GameManager.referees[i].aimx = GameManager.referees[i].orix;
			GameManager.referees[i].aimz = 34.5f * direction;
			GameManager.referees[i].speed = 0.18f;
			GameManager.referees[i].action = 9;
			GameManager.referees[i].nstill = 0;
			GameManager.referees[i].animation.CrossFade("run");
			GameManager.referees[i].roty = Mathf.Atan2(GameManager.referees[i].aimx - GameManager.referees[i].x, GameManager.referees[i].aimz - GameManager.referees[i].z);
			GameManager.referees[i].sroty = Mathf.Sin(GameManager.referees[i].roty);
			GameManager.referees[i].croty = Mathf.Cos(GameManager.referees[i].roty);
		}
		// From here, every restart method's guard rejects calls until action returns to 1.
		action = 9;
		// Referees 1 and 2 aim 3 units from the ball's z. If that passes |50.5|, they are pulled
		// back to ±46.5: ball z 52 gives 55, which becomes 46.5. Heading is along z only.
		for (int i = 1; i < 3; i++) {
			GameManager.referees[i].action = 29;
			GameManager.referees[i].liftdirection = otherteam[1].direction;
			GameManager.referees[i].kickphase = 1;
			float ballz = ball.position.z;
			GameManager.referees[i].aimz = ballz + (z > ballz ? -3 : 3);
			if (Mathf.Abs(GameManager.referees[i].aimz) > 50.5f) GameManager.referees[i].aimz = (GameManager.referees[i].aimz > 50.5f ? 46.5f : -46.5f);
			GameManager.referees[i].aimroty = Mathf.Atan2(0, GameManager.referees[i].aimz - GameManager.referees[i].z);
			GameManager.referees[i].setDRotY();
		}
		// One-time help popup when the human side takes its first corner; the texts come from
		// GameManager.textes for the current language.
		if (GameManager.teamcontrolled == otherteam[1].teamindex && PlayerPrefs.GetInt("firstcorner",0) != 1) {
			popupBox.Show(GameManager.textes[Menu3D.ilang][7], GameManager.textes[Menu3D.ilang][21] + GameManager.textes[Menu3D.ilang][22],"OK", "");
			PlayerPrefs.SetInt("firstcorner", 1);
		}
	}
	/// <summary>
	/// Starts a foul: a whistle, referee 0 running to the spot, and every player not in action 13,
	/// 14 or 3 frozen (-2). card is 0 for none; values above 0 give a card. It is only accepted
	/// when no foul is pending, no keeper holds the ball and it is within 5 units of the spot.
	/// </summary>
	public void setFault(int faultteamindex, float blx, float blz, float px, float pz, int card) {
		if (action != 1 || hidden || GameManager.team1Players[0].phase != 10) return;
		// The whistle sounds even when the distance or pending checks below then reject the foul.
		if (PlayerPrefs.GetInt("sound", 1) == 1)
			AudioSource.PlayClipAtPoint(siffletClip,transform.position,volume);
		if (nfault == 0 && Vector3.Distance(ball.position, new Vector3(blx, 0, blz)) < 5) {
			// -1 marks the foul as pending. FixedUpdate does not decrement negative values, so
			// doFault waits until nfault is made positive.
			nfault = -1;
			bfx = blx;
			bfz = blz;
			bpx = blx;
			bpz = blz;
			bfindex = faultteamindex;
			Player[] otherteam, myteam;
			// myteam is the side whose teamindex equals bfindex; exiter is taken from it at
			// exitnumber, which callers must set beforehand.
			if (GameManager.team1Players[1].teamindex != bfindex) {
				otherteam = GameManager.team1Players;
				myteam = GameManager.team2Players;
			} else {
				otherteam = GameManager.team2Players;
				myteam = GameManager.team1Players;
			}
			exiter = myteam[exitnumber];
			bfcard = card;
			// A card value of 2 becomes 1 for numbers 0 and 11; a player already in action -2 gets
			// no card.
			if (exiter.number == 0 || exiter.number == 11)
				if (bfcard == 2) bfcard = 1;
			if (exiter.action == -2) bfcard = 0;
			bfdirection = otherteam[1].direction;
			Player referee = GameManager.referees[0];
			float xr = (card == 0 ? bfx : bpx), zr = (card == 0 ? bfz : bpz);
			if (PlayerPrefs.GetInt("sound",1) == 1) if (card > 0) AudioSource.PlayClipAtPoint(desaprobClip,transform.position,volume);
			// Referee aims 3 units from the spot on its own side in each axis, and switches to the
			// far side when that passes |x| 32 or |z| 47.5. For example, spot x 30 with the
			// referee at 33 gives 33, which becomes 27. naction is 20 per unit of distance, so 5
			// units gives 100.
			referee.aimx = xr + (referee.x > xr ? -3 : 3);
			referee.aimz = zr + (referee.z > zr ? -3 : 3);
			if (Mathf.Abs(referee.aimx) > 32) referee.aimx = xr + (referee.x > xr ? 3 : -3);
			if (Mathf.Abs(referee.aimz) > 47.5f) referee.aimz = zr + (referee.z > zr ? 3 : -3);
			referee.naction = (int) (20 * Vector3.Distance(new Vector3(referee.aimx,0,referee.aimz), new Vector3(referee.x, 0, referee.z)));
			referee.roty = Mathf.Atan2(referee.aimx - referee.x, referee.aimz - referee.z);
			referee.croty = Mathf.Cos(referee.roty);
			referee.sroty = Mathf.Sin(referee.roty);
			referee.animation.CrossFade("run");
			// kickphase is 2 when a card is shown, else 1.
			referee.kickphase = 1 + (bfcard > 0 ? 1 : 0);
			referee.action = 27;
			referee.speed = UnityEngine.Random.Range(0.13f, 0.18f) * referee.kspeed;
			cameraScript.target = referee.transform;
			referee.animation["run"].speed = 3.7f * referee.speed;
			foreach (Player player in GameManager.team1Players) {
				if (player.action == 13 || player.action == 14 || player.action == 3) continue;
				player.action = -2;
			}
			foreach (Player player in GameManager.team2Players) {
				if (player.action == 13 || player.action == 14 || player.action == 3) continue;
				player.action = -2;
			}
			action = 12;
		}
	}
	public void doFault() {
		Player[] otherteam, myteam;
		// Here otherteam is the side at fault (teamindex equal to bfindex) and myteam is the
		// fouled side, the reverse of setFault's naming.
		if (GameManager.team1Players[1].teamindex == bfindex) {
			myteam = GameManager.team2Players;
			otherteam = GameManager.team1Players;
		} else {
			myteam = GameManager.team1Players;
			otherteam = GameManager.team2Players;
		}
		// Penalty when |x| < 19.8 and the spot lies beyond |z| 36.25 in the half the faulting side
		// defends. The spot then moves to x 0, z 41.8 times the fouled side's direction. For
		// example, bfz -40 against a faulting side with direction 1 gives z -41.8.
		if (Mathf.Abs(bfx) < 19.8f && ((bfz > 36.25f && otherteam[0].direction == -1) || (bfz < -36.25f && otherteam[0].direction == 1))) {
			isPenalty = true; bfx = 0; bfz = 41.8f * myteam[0].direction;
		} else isPenalty = false;
		bool isyourfault = false;
		int n=0;
		// Walks the faulting side from index 10 down to 0, so the keeper is placed last, after
		// earlier iterations have already moved the ball to the spot.
		for (int i = 10; i >= 0; i -= 1) {
			Player myplayer = otherteam[i];
			if (myplayer.number >= 11) continue;
			myplayer.nwblocked = 0;
			if (myplayer.number == 0) {
				// On a penalty the keeper stands on the goal line and its x factor becomes 0,
				// giving x 0. Otherwise, x follows the ball's x, scaled down when the keeper
				// stands within 1 of the line.
				myplayer.aimz = (isPenalty ? -limitz * myplayer.direction : (limitz - UnityEngine.Random.Range(0.5f,1.5f)) * -myplayer.direction);
				myplayer.aimx = ball.position.x * ((limitz - Mathf.Abs(myplayer.aimz) > 1) ? 1 : limitz - Mathf.Abs(myplayer.aimz)) / ((limitz - Mathf.Abs(ball.position.z) > 1) ? 1 : limitz - Mathf.Abs(ball.position.z));
				myplayer.action = 12;
				// A human-controlled keeper gets action 124 and the on-screen marker.
				if (myplayer.teamindex == GameManager.teamcontrolled) {
					myplayer.action = 124;
					isyourfault = true;
					myplayer.kickphase = 1;
					MarkScript.target = myplayer.transform;
				}
			} else {
				// Outfielders move from orix toward the spot's x by 1/1.5 to 1/2.5 of the gap.
				// Numbers 6 and up close 2/3 of the z gap to the spot and lower numbers 1/3, with
				// ±1.5 of noise.
				myplayer.aimx = myplayer.orix - (myplayer.orix - bfx) / (2.5f - UnityEngine.Random.Range(0.0f,1.0f));
				myplayer.aimz = myplayer.oriz + (bfz - myplayer.oriz) / (myplayer.number >= 6 ? 1.5f : 3) + UnityEngine.Random.Range(-1.5f,1.5f);
				myplayer.action = 12;
				if (isPenalty) {
					// On a penalty, anyone aimed beyond |z| 36 is put 1 to 8 units outside the
					// area line.
					if (Mathf.Abs(myplayer.aimz) > 36) myplayer.aimz = -36 * myplayer.direction + myplayer.direction * UnityEngine.Random.Range(1f,8f);
				} else {
					// Wall size is 5 minus floor(|ball x| / 9), only for spots more than 17.5 into
					// the faulting side's half, else 0. For example, x 10 gives 4.
					nwall = (5 - (int) Mathf.Abs(ball.position.x / 9)) * ((bfz > 17.5f && myplayer.direction == -1) || (bfz < -17.5f && myplayer.direction == 1) ? 1 : 0);
					if (n < nwall) {
						n ++;
						// Wall centre is 10 units from the spot toward the middle of the defended
						// goal. Members alternate sides 1.2 units apart: the 1st at the centre,
						// the 2nd and 3rd at ±1.2, the 4th at 2.4. The 1st waits 460 steps and
						// each later one 200 more.
						float dody = Mathf.Atan2(0 - bfx, -limitz * myplayer.direction - bfz);
						float wx = bfx + 10 * Mathf.Sin(dody);
						float wz = bfz + 10 * Mathf.Cos(dody);
						int wj = (int) Mathf.Floor(n / 2);
						float dwody =  dody + Mathf.PI / 2 * (n % 2 != 0 ? -1 : 1);
						myplayer.aimx = wx + Mathf.Sin(dwody) * 1.2f * (wj);
						myplayer.aimz = wz + Mathf.Cos(dwody) * 1.2f * (wj);
						myplayer.action = 11;
						myplayer.naction = 260 + n * 200;
						myplayer.nwblocked = 4;
						bfwz = myplayer.aimz;
						movewy = true;
					} else if (Vector3.Distance(new Vector3(bfx,0,bfz),new Vector3(myplayer.aimx,0,myplayer.aimz)) < 14.5f) {
						myplayer.roty = Mathf.Atan2(myplayer.aimx - bfx, myplayer.aimz - bfz);
						myplayer.aimx = bfx + (15 + UnityEngine.Random.Range(0.0f , 4)) * Mathf.Sin(myplayer.roty);
						myplayer.aimz = bfz + (15 + UnityEngine.Random.Range(0.0f , 4)) * Mathf.Cos(myplayer.roty);
					}
				}
			}
			// All aims are clamped inside |z| 52.1 and |x| 33.6.
			if (Mathf.Abs(myplayer.aimz) > 52.1f) myplayer.aimz = 52.1f * (myplayer.aimz > 0 ? 1 : -1);
			if (Mathf.Abs(myplayer.aimx) > 33.6f) myplayer.aimx = 33.6f * (myplayer.aimx > 0 ? 1 : -1);
			float xlength = myplayer.aimx - myplayer.x;
			float zlength = myplayer.aimz - myplayer.z;
			myplayer.roty = Mathf.Atan2(xlength,zlength);
			myplayer.croty = Mathf.Cos(myplayer.roty);
			myplayer.sroty = Mathf.Sin(myplayer.roty);
			myplayer.speed = UnityEngine.Random.Range(0.14f, 0.2f); 
			myplayer.animation.CrossFade("run");
			myplayer.animation["run"].speed = 3.7f * myplayer.speed;
			// Ball is put on the spot, stopped, and followed by the camera; this repeats each
			// iteration with the same values.
			ball.position = new Vector3(bfx,0.2515f,bfz);
			ball.rigidbody.velocity = Vector3.zero;
			ball.rigidbody.angularVelocity = Vector3.zero;
			cameraScript.target = ball.transform;
		}
		Player fplayer;
		int l = 0;
		// Taker is drawn from the fouled side like the corner taker, but for up to 10 redraws it
		// is rejected when standing ahead of the spot in its attacking direction.
		fplayer = myteam[UnityEngine.Random.Range(1,5)];
		while (!fplayer.onStage || ((l < 10) && ((fplayer.z > bfz && fplayer.direction == 1) || (fplayer.z < bfz && fplayer.direction == -1)))) {
			fplayer = myteam[UnityEngine.Random.Range(1,10)];
			l++;
		}
		// Taker stands 3 units behind the spot on the line to the goal it attacks. For example,
		// spot (0, 30) with direction 1 gives heading 0 and an aim of (0, 27).
		float dodayy = Mathf.Atan2(0 - bfx, limitz * fplayer.direction - bfz);
		fplayer.aimx = bfx - Mathf.Sin(dodayy) * 3;
		fplayer.aimz = bfz - Mathf.Cos(dodayy) * 3;
		float xlen = fplayer.aimx - fplayer.x;
		float zlen = fplayer.aimz - fplayer.z;
		fplayer.roty = Mathf.Atan2(xlen,zlen);
		fplayer.croty = Mathf.Cos(fplayer.roty);
		fplayer.sroty = Mathf.Sin(fplayer.roty);
		// One of four action codes, chosen by penalty or not and by human or AI taker.
		fplayer.action = (!isPenalty ? (fplayer.teamindex != GameManager.teamcontrolled ? 112 : 212) : (fplayer.teamindex != GameManager.teamcontrolled ? 111 : 211));
		fplayer.speed = UnityEngine.Random.Range(0.14f, 0.2f);
		fplayer.kickphase = 1;
		fplayer.animation.CrossFade("run");
		fplayer.animation["run"].speed = 0.075f / fplayer.speed;
		kicknumber = fplayer.number;
		if (fplayer.teamindex == GameManager.teamcontrolled) {
			MarkScript.target = fplayer.transform;
			fplayer.action = (isPenalty ? 211 : action = 212);
		}
		// Fouled side: the keeper goes to its goal centre; other outfielders spread from the spot
		// by startz, are clamped to ±49.5, then follow the penalty-area rule or the 14.5 push-out.
		foreach (Player player in myteam) {
			if (player.number == 0) {
				player.aimz = -limitz * player.direction;
				player.aimx = 0;
				player.action = 12;
			} else if (player.number != fplayer.number && player.number < 11 && player.number != 0) {
				player.aimx = player.orix - (player.orix - bfx) / (2.6f - UnityEngine.Random.Range(0.0f,1.0f));
				player.aimz = bfz + player.startz / (player.number >= 6 ? 6 : 10) + UnityEngine.Random.Range(0.5f,1.5f) * player.direction;
				if (player.aimz > 49.5f) player.aimz = 49.5f;
				if (player.aimz < -49.5f) player.aimz = -49.5f;
				if (isPenalty) {
					if (Mathf.Abs(player.aimz) > 36) player.aimz = 36 * player.direction - player.direction * UnityEngine.Random.Range(1f,8f);
				} else if (Vector3.Distance(new Vector3(bfx,0,bfz),new Vector3(player.aimx,0,player.aimz)) < 14.5f) {
					player.roty = Mathf.Atan2(player.aimx - bfx, player.aimz - bfz);
					player.aimx = bfx + (14.5f + UnityEngine.Random.Range(0.0f , 2)) * Mathf.Sin(player.roty);
					player.aimz = bfz + (14.5f + UnityEngine.Random.Range(0.0f , 2)) * Mathf.Cos(player.roty);
				}
				if (Mathf.Abs(player.aimz) > 52.1f) player.aimz = 52.1f * (player.aimz > 0 ? 1 : -1);
				if (Mathf.Abs(player.aimx) > 33.6f) player.aimx = 33.6f * (player.aimx > 0 ? 1 : -1);
				xlen = player.aimx - player.x;
				zlen = player.aimz - player.z;
				player.roty = Mathf.Atan2(xlen, zlen);
				player.croty = Mathf.Cos(player.roty);
				player.sroty = Mathf.Sin(player.roty);
				player.action = 12;
				player.speed = UnityEngine.Random.Range(0.14f, 0.2f);
				player.speed = UnityEngine.Random.Range(0.14f, 0.2f); 
				player.animation.CrossFade("run");
				player.animation["run"].speed = 3.7f * player.speed;
			}
		}
		for (int j = 0; j < 1; j++) {
			// Referee 0 stands 8 units off the spot in x, on the side away from the last sampled
			// ball x, and 8 units farther from centre in z. The x side flips past |x| 32. On a
			// penalty it uses the fixed spot (9, ∓42).
			float aimx = bfx + (x > bfx ? -8 : 8);
			float aimz = bfz + (bfz < 0 ? -8 : 8);
			if (Mathf.Abs(aimx) > 32) aimx = bfx + (x > bfx ? 8 : -8);
			if (isPenalty) {
				aimx = 9;
				aimz = 42 * (bfz > 0 ? -1 : 1);
			}
			GameManager.referees[j].aimx = aimx;
			GameManager.referees[j].aimz = aimz;
			GameManager.referees[j].speed = 0.18f;
			GameManager.referees[j].action = 12;
			GameManager.referees[j].nstill = 0;
			GameManager.referees[j].animation.CrossFade("run");
			GameManager.referees[j].roty = Mathf.Atan2(GameManager.referees[j].aimx - GameManager.referees[j].x, GameManager.referees[j].aimz - GameManager.referees[j].z);
			GameManager.referees[j].sroty = Mathf.Sin(GameManager.referees[j].roty);
			GameManager.referees[j].croty = Mathf.Cos(GameManager.referees[j].roty);
		}
		// The first-time free-kick help is shown when the human side takes it; a human keeper
		// facing the kick gets other texts. Both mark "firststart".
		if (GameManager.teamcontrolled == fplayer.teamindex && PlayerPrefs.GetInt("firststart",0) != 1) {
			PlayerPrefs.SetInt("firststart", 1);
			popupBox.Show(GameManager.textes[Menu3D.ilang][7], GameManager.textes[Menu3D.ilang][18] + GameManager.textes[Menu3D.ilang][19] + GameManager.textes[Menu3D.ilang][20],"OK", "");
		} else if (isyourfault) {
			PlayerPrefs.SetInt("firststart", 1);
			popupBox.Show(GameManager.textes[Menu3D.ilang][7], GameManager.textes[Menu3D.ilang][23] + GameManager.textes[Menu3D.ilang][24],"OK", "");
		}
	}
	public void setSidekick() {
		float xlength, zlength;
		if (action != 1 || GameManager.team1Players[0].phase != 10) return;
		Player[] otherteam, myteam;
		// myteam is the side that touched last; the other side takes the throw-in.
		if (GameManager.team1Players[1].teamindex != lastTouched) {
			otherteam = GameManager.team1Players;
			myteam = GameManager.team2Players;
		} else {
			otherteam = GameManager.team2Players;
			myteam = GameManager.team1Players;
		}
		bfx = ball.position.x;
		bfz = ball.position.z;
		foreach (Player player in myteam) {
			if (player.number < 11 && player.number != 0) {
				// Outfielders move toward the touchline at 34.6: for example, with the ball at
				// positive x and orix 10, a divisor of 1.5 gives 34.6 - 24 / 1.5 = 18.6.
				player.aimx = 34.6f * (ball.position.x > 0 ? 1 : -1) - (limitx * (ball.position.x > 0 ? 1 : -1) - player.orix) / UnityEngine.Random.Range(1.0f,1.9f);
				player.aimz = ball.position.z - (ball.position.z - (player.oriz + player.startz) / 2) / UnityEngine.Random.Range(1.2f,2.2f);
				// z closes the gap to the ball by dividing it by 1.2 to 2.2: ball 20, player 0 and
				// divisor 2 give 10.
				player.aimz = ball.position.z - (ball.position.z - player.z) / UnityEngine.Random.Range(1.2f,2.2f);
				xlength = player.aimx - player.x;
				zlength = player.aimz - player.z;
				player.roty = Mathf.Atan2(xlength,zlength);
				player.croty = Mathf.Cos(player.roty);
				player.sroty = Mathf.Sin(player.roty);
				player.action = 10;
				player.speed = UnityEngine.Random.Range(0.14f, 0.2f); 
				player.animation.CrossFade("run");
				player.animation["run"].speed = 3.7f * player.speed;
			}
			if (player.number == 0) {
				// Keeper goes to x 0, 0.5 to 1.5 inside its own goal line.
				player.aimz = (limitz - UnityEngine.Random.Range(0.5f,1.5f)) * -player.direction;
				player.aimx = 0;
				player.action = 10;
				xlength = player.aimx - player.x;
				zlength = player.aimz - player.z;
				player.roty = Mathf.Atan2(xlength,zlength);
				player.croty = Mathf.Cos(player.roty);
				player.sroty = Mathf.Sin(player.roty);
				player.action = 10;
				player.speed = UnityEngine.Random.Range(0.14f, 0.2f);
				player.animation.CrossFade("run");
				player.animation["run"].speed = 3.7f * player.speed;
			}
		}
		action = 10;
		Player lplayer;
		// Taker is GameManager.closer for the last-touching side's index, or index 1 when that is
		// 0 or 11 or more, redrawn from 1 to 9 while off stage.
		lplayer = otherteam[(GameManager.closer[lastTouched] == 0 || GameManager.closer[lastTouched] >= 11) ? 1 : GameManager.closer[lastTouched]];
		while (!lplayer.onStage) {
			lplayer = otherteam[UnityEngine.Random.Range(1,10)];
		}
		// Taker goes to x ±35.2 at the ball's z.
		lplayer.aimx = 35.2f* (ball.position.x > 0 ? 1 : -1);
		lplayer.aimz = ball.position.z;
		xlength = lplayer.aimx - lplayer.x;
		zlength = lplayer.aimz- lplayer.z;
		lplayer.roty = Mathf.Atan2(xlength,zlength);
		lplayer.croty = Mathf.Cos(lplayer.roty);
		lplayer.sroty = Mathf.Sin(lplayer.roty);
		lplayer.action = 110;
		lplayer.speed = UnityEngine.Random.Range(0.14f, 0.2f); 
		lplayer.kickphase = 1;
		lplayer.animation.CrossFade("run");
		lplayer.animation["run"].speed = 0.075f / lplayer.speed;
		kicknumber = lplayer.number;
		if (lplayer.teamindex == GameManager.teamcontrolled) {
			MarkScript.target = lplayer.transform;
		}

		foreach (Player player in otherteam) {
			if (player.number != lplayer.number && player.number < 11 && player.number != 0) {
				player.aimx = 36.6f* (ball.position.x > 0 ? 1 : -1) - (limitx * (ball.position.x > 0 ? 1 : -1) - player.orix) / UnityEngine.Random.Range(1.2f,2.2f);
				player.aimz = ball.position.z - (ball.position.z - player.z) / UnityEngine.Random.Range(1.3f,2.3f);
				xlength = player.aimx - player.x;
				zlength = player.aimz- player.z;
				player.roty = Mathf.Atan2(xlength,zlength);
				player.croty = Mathf.Cos(player.roty);
				player.sroty = Mathf.Sin(player.roty);
				player.action = 10;
				player.speed = UnityEngine.Random.Range(0.14f, 0.2f);
				player.speed = UnityEngine.Random.Range(0.14f, 0.2f); 
				player.animation.CrossFade("run");
				player.animation["run"].speed = 3.7f * player.speed;
			}
		}
		// Only referee 0 moves, toward the touchline on the ball's side.
		for (int i = 0; i < 1; i++) {
			GameManager.referees[i].aimx = 36.6f* (ball.position.x > 0 ? 1 : -1) - (36.6f * (ball.position.x > 0 ? 1 : -1) - GameManager.referees[i].orix) / UnityEngine.Random.Range(1.2f,2.2f);
			GameManager.referees[i].aimz = ball.position.z - (ball.position.z - GameManager.referees[i].z) / UnityEngine.Random.Range(1.3f,2.3f);
			GameManager.referees[i].speed = 0.18f;
			GameManager.referees[i].action = 10;
			GameManager.referees[i].nstill = 0;
			GameManager.referees[i].animation.CrossFade("run");
			GameManager.referees[i].roty = Mathf.Atan2(GameManager.referees[i].aimx - GameManager.referees[i].x, GameManager.referees[i].aimz - GameManager.referees[i].z);
			GameManager.referees[i].sroty = Mathf.Sin(GameManager.referees[i].roty);
			GameManager.referees[i].croty = Mathf.Cos(GameManager.referees[i].roty);
		}
		for (int i = 1; i < 3; i++) {
			GameManager.referees[i].action = 29;
			GameManager.referees[i].liftdirection = otherteam[1].direction;
			GameManager.referees[i].kickphase = 1;
			float ballz = ball.position.z;
			GameManager.referees[i].aimz = ballz + (z > ballz ? -3 : 3);
			if (Mathf.Abs(GameManager.referees[i].aimz) > 50.5f) GameManager.referees[i].aimz = (GameManager.referees[i].aimz > 50.5f ? 46.5f : -46.5f);
			GameManager.referees[i].roty = Mathf.Atan2(0, GameManager.referees[i].aimz - GameManager.referees[i].z);
			GameManager.referees[i].croty = Mathf.Cos(GameManager.referees[i].roty);
			GameManager.referees[i].sroty = Mathf.Sin(GameManager.referees[i].roty);
		}
		if (GameManager.teamcontrolled == otherteam[1].teamindex && PlayerPrefs.GetInt("firststart",0) != 1) {
			popupBox.Show(GameManager.textes[Menu3D.ilang][7], GameManager.textes[Menu3D.ilang][18] + GameManager.textes[Menu3D.ilang][19],"OK", "");
			PlayerPrefs.SetInt("firststart", 1);
		}
	}
	public void set6metre(int direction) {
		float xlength, zlength;
		kickdirection = direction;
		if (action != 1 || GameManager.team1Players[0].phase != 10) return;
		Player[] otherteam, myteam;
		// myteam is the side whose direction equals the argument; its keeper takes the kick from
		// 51.5 * -direction, the goal line it defends.
		if (GameManager.team1Players[1].direction != direction) {
			otherteam = GameManager.team1Players;
			myteam = GameManager.team2Players;
		} else {
			otherteam = GameManager.team2Players;
			myteam = GameManager.team1Players;
		}
		foreach (Player player in myteam) {
			if (player.number >= 11) continue;
			player.aimx = player.orix;
			player.aimz = player.oriz;
			xlength = player.aimx - player.x;
			zlength = player.aimz - player.z;
			player.roty = Mathf.Atan2(xlength,zlength);
			player.croty = Mathf.Cos(player.roty);
			player.sroty = Mathf.Sin(player.roty);
			player.action = 23;
			player.speed = UnityEngine.Random.Range(0.14f, 0.2f);
			player.animation.CrossFade("run");
			player.animation["run"].speed = 3.7f * player.speed;
		}

		// Keeper stands at x 6.5 on the ball's side of the goal.
		float x0 = 8 * (ball.position.x > 0 ? 1 : -1);
		myteam[0].aimx = x0 - 1.5f * (ball.position.x > 0 ? 1 : -1);
		myteam[0].aimz = 51.5f * -direction;
		xlength = myteam[0].aimx - myteam[0].x;
		zlength = myteam[0].aimz - myteam[0].z;
		myteam[0].roty = Mathf.Atan2(xlength,zlength);
		myteam[0].croty = Mathf.Cos(myteam[0].roty);
		myteam[0].sroty = Mathf.Sin(myteam[0].roty);
		myteam[0].action = 123;
		myteam[0].speed = UnityEngine.Random.Range(0.14f, 0.2f);
		myteam[0].kickphase = 1;
		myteam[0].animation.CrossFade("run");
		myteam[0].animation["run"].speed = 3.7f * myteam[0].speed;
		kicknumber = myteam[0].number;
		// The keeper's CharacterController is set to radius 0.4, height 2.
		CharacterController ccont = (CharacterController) myteam[0].GetComponent("CharacterController");
		ccont.radius = 0.4f;
		ccont.height = 2f;
		foreach (Player player in otherteam) {
			if (player.number == myteam[0].number || player.number >= 11) continue;
			player.aimx = player.orix;
			// Other side's players go to orix at z halfway between startz and oriz.
			player.aimz = (player.startz + player.oriz) / 2;
			xlength = player.aimx - player.x;
			zlength = player.aimz - player.z;
			player.roty = Mathf.Atan2(xlength,zlength);
			player.croty = Mathf.Cos(player.roty);
			player.sroty = Mathf.Sin(player.roty);
			player.action = 23;
			player.speed = UnityEngine.Random.Range(0.14f, 0.2f);
			player.speed = UnityEngine.Random.Range(0.14f, 0.2f);
			player.animation.CrossFade("run");
			player.animation["run"].speed = 3.7f * player.speed;
		}
		action = 23;
	}
	public void setCelebrate(int teamindex, int playernumber) {
		if (action != 1 || GameManager.team1Players[0].phase != 10) return;
		Player[] myplayers, otherplayers;
		if (teamindex == 0) {
			myplayers = GameManager.team1Players;
			otherplayers = GameManager.team2Players;
		} else {
			myplayers = GameManager.team2Players;
			otherplayers = GameManager.team1Players;
		}
		// The conceding side's players, except number 0, are frozen with action -2.
		foreach (Player player in otherplayers) {
			if (player.number != 0) player.action = -2;
		}
		// A playernumber of -1 means no scorer runs off, and the 99-step countdown to the kick-off
		// reset starts at once.
		if (playernumber != -1) {
			scorer = myplayers[playernumber];
			// Scorer celebrates for 200 to 279 steps, running to x ±30 and 25 units back against
			// its direction.
			scorer.naction = 200 + UnityEngine.Random.Range(0,80);
			scorer.nroll = 0;
			scorer.aimx = (scorer.x > 0 ? 30 : -30);
			scorer.aimz = scorer.z - 25 * scorer.direction;
			float xxlength = scorer.aimx - scorer.x;
			float zzlength = scorer.aimz - scorer.z;
			scorer.aimroty = Mathf.Atan2(xxlength,zzlength);
			scorer.setDRotY();
			scorer.action = 25;
			scorer.speed = UnityEngine.Random.Range(0.16f, 0.2f);
			scorer.animation.CrossFade("run");
			scorer.animation["run"].speed = 3.7f * scorer.speed;
			cameraScript.target = scorer.transform;
		} else {
			scorer = null;
			butcountdown = 99;
		}
		foreach (Player player in myplayers) {
			if (player.number == 0 || player.number >= 11 || player.number == playernumber) continue;
			// With a scorer, each teammate has a 56% chance to run after them (action 24), using
			// the scorer's speed for the animation; otherwise they stand still (action 26) with a
			// 0 to 39 step delay.
			if (UnityEngine.Random.Range(0.0f,1.0f) < 0.56f && scorer != null) {
				player.action = 24;
				player.speed = UnityEngine.Random.Range(0.14f, 0.185f);
				player.animation["run"].speed = 3.7f * scorer.speed;
				player.naction = 10;
				player.animation.CrossFade("run");
			} else {
				player.action = 26;
				player.speed = 0;
				player.naction = UnityEngine.Random.Range(0,40);
			}
		}
		action = 24;
	}
	
}
