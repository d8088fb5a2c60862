/*
 * Drives a football player's per-frame behaviour: running, repositioning, keeping and releasing
 * the ball, set pieces and celebrations. Each per-action method handles one value of action and
 * may switch it to hand over to another. The methods share fields: the position copies x and z,
 * the heading roty with its cached croty and sroty, and the countdowns nsame, naction, nshoot and
 * kickphase. They move the body by (sroty, 0, croty) times speed through CharacterController.Move.
 * Kicks take two steps: control, hcontrol, reprise or a set-piece method fills shootfx, shootfy
 * and shootfz, then shoot, head, bycicle or vole apply them when nshoot reaches 7.
 */
using UnityEngine;

public class Player : MonoBehaviour {

	/// <summary>
	/// Action codes live in one int space.
	/// </summary>
	public const int actionWait = -1;
	public const int actionWaitStill = -2;
	public const int actionRun = 1;
	public const int actionShoot = 2;
	public const int actionTacle = 3;
	public const int actionReprise = 4;
	public const int actionBodyControl = 5;
	public const int actionFootControl = 6;
	public const int actionReplace = 7;
	public const int actionAttack = 8;
	public const int actionCorner = 9;
	public const int actionSidekick = 10;
	public const int actionWallFreethrow = 11;
	public const int actionFreethrow = 12;
	public const int actionFall = 13;
	public const int actionStand = 14;
	public const int actionControl = 15;
	public const int actionGetBall = 16;
	public const int actionGoalStop = 17;
	public const int actionPrepareStop = 18;
	public const int actionHead = 19;
	public const int actionBycicle = 20;
	public const int actionVole = 21;
	public const int actionVoleRight = 22;
	public const int action6metre = 23;
	public const int actionCelebrate = 24;
	public const int actionGoalCelebrate = 25;
	public const int actionHandCelebrate = 26;
	public const int actionRefFault = 27;
	public const int actionExit = 28;
	public const int actionLiftFlag = 29;	
	public const int actionWaitBall = 30;
	/// <summary>
	/// Most kick codes sit 100 above the matching placement code: corner 9 to 109, sidekick 10 to
	/// 110, freethrow 12 to 112, 6metre 23 to 123. The H codes add another 100 to the penalty and
	/// freethrow kicks (111 to 211, 112 to 212).
	/// </summary>
	public const int actionKickCorner = 109;
	public const int actionKickSidekick = 110;
	public const int actionKickPenalty = 111;
	public const int actionKickFreethrow = 112;
	public const int actionHKickPenalty = 211;
	public const int actionHKickFreethrow = 212;	
	public const int actionKick6metre = 123;
	public const int actionHGoalStop = 124;	
	public AudioClip passClip;
	public AudioClip shootClip;
	/// <summary>
	/// Start sets phase 1 (phaseIn), and sendkickball sets phasePlay on every player. Several stuck
	/// checks are skipped while phase is 1, and exit only makes its stuck turn in phasePlay.
	/// </summary>
	public const int phaseWait = 0;
	public const int phaseIn = 1;
	public const int phaseOut = 2;
	public const int phaseWaitBall = 3;
	public const int phasePlay = 10;
	/// <summary>
	/// Field bounds in world units. Shots aim at z = direction*limitz, and the goal-end decisions
	/// measure distance from it. The values ending in 2 are outer lines: past them the movement
	/// methods turn the player back in. limitx bounds the x used in pass weighting and in the
	/// sideline re-aim.
	/// </summary>
	public const float limitz = 52.5f;
	public const float limitx = 34f;
	public const float limitz2 = 53.5f;
	public const float limitx2 = 35.5f;	
	public const float limitgoalx = 3.57f;
	public static float reactivity = 0.5f;
    /// <summary>
    /// Compared with |shootfx| + |shootfz|, a sum that depends on the kick's angle. A force of 800
    /// straight down the field sums to 800 and plays the pass clip. The same 800 at 45 degrees sums
    /// to about 1131 and plays the shoot clip.
    /// </summary>
    private float goalShootForce = 950f; // to determine if shoot or pass to play different audio
	/// <summary>
	/// +1 or -1: the z sign of the goal this player attacks. Shots aim at z = direction*limitz, and
	/// the six-metre ball is placed at -47*direction.
	/// </summary>
	public int direction;
	public int type;
	/// <summary>
	/// 0 or 1. It selects team1Players or team2Players as the own team and the other array for
	/// opponents. It also offsets the holder id number + teamindex*11, so player 7 of index 1 is
	/// 18.
	/// </summary>
	public int teamindex;
	/// <summary>
	/// Frames left to keep the current heading. While it is positive the movement methods skip the
	/// stuck turn, and when it counts down to 0 they turn toward (aimx, aimz). Stuck turns set it
	/// to 25-50 and edge turns to 125.
	/// </summary>
	public int nsame;
	public int nstill;
	/// <summary>
	/// Set to 20 when a kick is prepared. shoot, head, bycicle and vole decrement it and apply the
	/// ball force when it reaches 7, thirteen calls later.
	/// </summary>
	public int nshoot;
	/// <summary>
	/// General frame timer whose meaning depends on action. It holds the set-piece wait in
	/// kickphase 2, the 250-frame chase window of getball, the celebration windows and the exit
	/// countdown.
	/// </summary>
	public int naction;
	public int nroll;
	public int nrun;
	public int nphase;
	public int phase;
	/// <summary>
	/// Current behaviour code. Negative values and 0 are waiting or neutral states. Other players'
	/// methods overwrite it directly, for example to hand a receiver actionGetBall or to reset
	/// everyone after a set piece.
	/// </summary>
	public int action;
	/// <summary>
	/// Set to this object's own transform in Start.
	/// </summary>
	public Transform player;
	public Transform ball;
	public int zdir;
	/// <summary>
	/// Per-team index. run and getball's first pickup test accept only numbers 2-10. Penalty and
	/// free-kick takers give number 0 afterjump instead of resetting its action.
	/// </summary>
	public int number;
	public int teamholder;
	public int holder;
	
	public float startx;
	public float starty;
	public float startz;

	public float orix;
  	public float oriy;
  	public float oriz;
  	public float orix2;
  	public float oriz2;
  	
	/// <summary>
	/// Cached position read by most methods in place of transform.position. Start places the body
	/// at (x, y, z), and exit is the only method here that copies the transform back into x and z.
	/// </summary>
	public float x;
	public float y;
	public float z;
 	/// <summary>
 	/// Reference point for the stuck test, |x1 - position.x| + |z1 - position.z| below a threshold.
 	/// Each stuck turn resets it to (0, 0).
 	/// </summary>
 	public float x1;
	public float y1;
	public float z1;
 	public float x2;
	public float y2;
	public float z2;

	/// <summary>
	/// Target point on the ground. Movement methods re-aim at it when a hold expires, walk within 3
	/// of it and stop on arrival.
	/// </summary>
	public float aimx;
	public float aimy;
	public float aimz;

	/// <summary>
	/// Multipliers on kick force and running speed; 1 leaves the base numbers unchanged.
	/// </summary>
	public float kforce = 1f;
	public float kspeed = 1f;
	/// <summary>
	/// shootforce keeps the last kick's horizontal magnitude. shootfx and shootfz are its
	/// components along the heading and shootfy is the lift; the release methods apply all three
	/// with AddForce.
	/// </summary>
	public float shootforce;
	public float shootfx;
	public float shootfy;
	public float shootfz;
	public bool toshoot;
	
	/// <summary>
	/// Displacement per Move call, not per second, because CharacterController.Move takes an
	/// offset.
	/// </summary>
	public float speed;
	public float speedx;
	public float speedy;
	public float speedz;
	/// <summary>
	/// Only read here. It is compared with thresholds such as 24, 25, 400 and 1200, and
	/// sendkickball takes its square root as a distance.
	/// </summary>
	public float bdist;

	public float startrotx;
	public float startroty;
	public float startrotz;
	
	/// <summary>
	/// Heading in radians from Atan2(dx, dz), so 0 faces +z and π/2 faces +x. croty and sroty are
	/// its cached cosine and sine, and Move uses them, not roty itself.
	/// </summary>
	public float rotx;
	public float roty;
	public float rotz;

	/// <summary>
	/// Per-call turning step of ±0.05 set by setDRotY and applied by setRotY. A nonzero value means
	/// a gradual turn toward aimroty is still running.
	/// </summary>
	public float droty;
	public float aimroty;
	
	public float speedrotx;
	public float speedroty;
	public float speedrotz;

	/// <summary>
	/// Raised when control, hcontrol or getball give up the ball.
	/// </summary>
	public bool update;
	public CharacterController controller;
	public Vector3 oldpos;
	public float olddist;

	public int reprisephase;
	/// <summary>
	/// Set-piece stage: 1 walks to the aim, 2 waits with the ball pinned, 3 runs up and kicks.
	/// sixmetreKick sets 4 once it has kicked.
	/// </summary>
	public int kickphase;
	/// <summary>
	/// control sets it on a pass receiver to ten times the pass distance.
	/// </summary>
	public int receiveball;
	public int liftdirection;

	public int balltouch;
	public int goaldir;
	public int goalrecule;
	public bool stopdone;
	/// <summary>
	/// Predicted kick force written into the opposing team's element 0 at the same moment it is put
	/// in actionPrepareStop and stopdone is cleared.
	/// </summary>
	public float bshootfx;
	public float bshootfz;
	/// <summary>
	/// Written only through another player's reference when a pass targets this one, as a copy of
	/// the kick force. Methods here that compute pfx and pfz use locals with the same names.
	/// </summary>
	public float pfx;
	public float pfz;
	
	/// <summary>
	/// Kick heading for the set pieces and sendkickball. control and hcontrol use a local variable
	/// of the same name instead.
	/// </summary>
	public float broty;
	public float croty;
	public float sroty;
	
	/// <summary>
	/// Next team index that control tries as a pass target. Negative values address team[fk + 11].
	/// </summary>
	public int fk;
	public int njustsent;
	
	public int nballtouched;
	public int nwblocked;
	
	public Ball ballScript;
	/// <summary>
	/// Cleared by exit when the player leaves the field.
	/// </summary>
	public bool onStage;
	public CameraScript cameraScript;
	/// <summary>
	/// When true, control passes at once to index 9 or 10 and clears the flag on itself and on the
	/// target.
	/// </summary>
	public bool engage;
	
	/// <summary>
	/// Selects setRotY's joystick branch, which snaps to GameManager.jroty instead of the ball or
	/// the aim point.
	/// </summary>
	public bool hcontrolled;
	public int ncontrol;
	/// <summary>
	/// Set to 200 on number 0 players when a penalty or free kick is taken.
	/// </summary>
	public int afterjump;
	public int nwait;
	
	/// <summary>
	/// Hand-held ball bone found by name in Start. It is shown only while a sidekick is being
	/// taken, and sendkickball hides it again.
	/// </summary>
	public Transform playerBall;
	public bool paused;
	
	// Use this for initialization
	void Start () {
		// Runs once before the first frame. It locates the shared ball, the camera script and the
		// hand bone, then starts the player running at 0.18 from (x, y, z). Some fields are
		// assigned twice, such as action, naction and ball, and the later value is the one that
		// stays.
		paused = false;
		// Depth-first search of this player's own hierarchy. It returns null when no bone has that
		// name, so the result is checked before hiding it.
		playerBall = SearchHierarchyForBone(transform,"qiu");
		if(playerBall != null) {
			playerBall.renderer.enabled = false;
		}
		// Needs at least one object tagged ball and one tagged MainCamera carrying CameraScript,
		// because indexing [0] on an empty array throws.
		ball = GameObject.FindGameObjectsWithTag ("ball")[0].transform;
		cameraScript = (CameraScript) GameObject.FindGameObjectsWithTag ("MainCamera")[0].GetComponent(typeof(CameraScript));
		ballScript = (Ball) ball.GetComponent (typeof(Ball));
		goalrecule = 1;
		teamholder = -1;
		naction = -1;
		action = 0;
		player = this.transform;
		speed = 0;
		speedx = 0;
		speedy = 0;
		speedz = 0;
		speedrotx = 0;
		speedroty = 0;
		speedrotz = 0;
		phase = 1;
		action = actionRun;

		animation.wrapMode = WrapMode.Once ;
		// Only numbers 1-10 loop the knees and armsup poses used by goalCelebrate, celebrate and
		// handCelebrate.
		if(number<11 && number!=0)
		{
			animation["knees"].wrapMode = WrapMode.Loop;
		}
		if(number<11 && number!=0)
		{
			animation["armsup"].wrapMode = WrapMode.Loop;
		}
		animation["run"].wrapMode = WrapMode.Loop;
		animation ["walk"] .wrapMode = WrapMode.Loop;
		animation.Stop ();
		
		speed = 0.18f;
		animation.CrossFade ("run");
		naction = 1;

		// Snaps the body to the preset (x, y, z) before the controller first moves it.
		player.position = new Vector3 (x,y,z);
		ball = GameObject.FindWithTag ("ball").transform;
		
		nstill = 0;
		controller = this.GetComponent ("CharacterController") as CharacterController;
		nsame = 0;
		oldpos = player.position;
		// Starting at 10 makes control's pass scan begin at the last index of the team array.
		fk = 10;
		balltouch = 0;
		
	}
	
	/// <summary>
	/// Starts or continues a gradual turn toward aimroty by a fixed 0.05 rad in whichever direction
	/// is shorter. It stores the step in droty so setRotY keeps turning on later calls. Both angles
	/// are first raised by about 2π when not positive, then roty is wrapped back below π. Example:
	/// roty 0.2 and aimroty 6.0 differ by 5.8, more than π, so droty is -0.05 and roty becomes
	/// 0.15, turning through zero.
	/// </summary>
	public void setDRotY()
	{
		aimroty=aimroty>0?aimroty:aimroty+6.283f;
		roty=roty>0?roty:roty+6.283f;
		float dif=aimroty-roty;
		// A positive difference under π turns positive and one over π turns negative, mirrored for
		// negative differences; 0.1 halved is the step.
		droty=(dif>0?(dif>Mathf.PI?-0.1f:0.1f):(dif<-Mathf.PI?0.1f:-0.1f))*0.5f;
		roty+=droty;
		roty=roty<3.14159f?roty:roty-6.283f;
		croty = Mathf.Cos (roty);
		sroty = Mathf.Sin (roty);
	}
	
	/// <summary>
	/// Applies droty each call and keeps both angles in [0, 2π). Within 0.75 rad of aimroty the
	/// turn ends. An AI player then snaps to face the ball if it is its team's closer, or else its
	/// aim point; it also clears droty and holds that heading 5 frames. A joystick-controlled
	/// player snaps to GameManager.jroty and keeps droty.
	/// </summary>
	public void setRotY()
	{
		aimroty=aimroty>0?aimroty:aimroty+6.283f;
		aimroty=aimroty<6.283?aimroty:aimroty-6.283f;
		roty+=droty;
		roty=roty<0?roty+6.283f:roty;
		roty=roty>6.283?roty-6.283f:roty;
		if(!hcontrolled)
		{
			if(Mathf.Abs(aimroty-roty)<0.75f)
			{
				// Only the team's closer snaps to the ball; everyone else snaps to their aim
				// point.
				if(GameManager.closer[teamindex]==number)
					roty=Mathf.Atan2((ball.position.x-x),(ball.position.z-z));
				else
					roty=Mathf.Atan2((aimx-x),(aimz-z));
				droty=0;
				nsame=5;
			}
		}
		else if(Mathf.Abs(aimroty-roty)<0.75f)
		{
			roty=GameManager.jroty;
		}
		croty = Mathf.Cos (roty);
		sroty = Mathf.Sin (roty);
	}
	
	/// <summary>
	/// Per-frame AI movement without the ball: steer, move, keep the heading or break out of being
	/// stuck, try to take a loose ball, stay inside the field and slow down near the aim point. The
	/// team's closer chases the ball directly, and others follow aimx and aimz.
	/// </summary>
	protected void run()
	{
		// The closer steers straight at the ball every frame unless a hold is running, so a stuck
		// turn is not undone on the next frame.
		if(GameManager.closer[teamindex]==number && nsame<=0)
		{
			roty=Mathf.Atan2((ball.position.x-x),(ball.position.z-z));
			croty = Mathf.Cos (roty);
			sroty= Mathf.Sin (roty);
		}
		else if(droty!=0.0f)
		{
			setRotY();
		}

		// Move is relative: one call shifts the body by speed along the heading and slides along
		// colliders. The returned flags are not read.
		CollisionFlags flags = controller.Move ( new Vector3 (sroty*speed,0,croty*speed));

		if(nsame>0)
		{
			nsame--;
			if(nsame<=0)
			{
				roty=Mathf.Atan2((aimx-x),(aimz-z));
				croty = Mathf.Cos (roty);
				sroty = Mathf.Sin (roty);
			}
		}
		else if(Mathf.Abs(x1-player.position.x)+Mathf.Abs(z1-player.position.z)<speed*0.6f && nsame<=0) // when try to set up new direction, choose one turning side at random 
		{
			// Progress since (x1, z1) below 0.6 times speed counts as stuck. The player turns 135
			// degrees (π/2 times 1.5) either way, wraps above π, holds 25 frames (50 beyond a goal
			// line) and zeroes the reference point. Example: roty 2.5 turning positive gives
			// 4.856, wrapped to -1.427.
			roty = roty + (Random.Range (0.0f, 1.0f) > 0.5f ? 1 : -1) * Mathf.PI / 2.0f*1.5f;
			if(roty>Mathf.PI)
				roty-=2.0f*Mathf.PI;
			croty = Mathf.Cos (roty);
			sroty = Mathf.Sin (roty);
			droty=0;
			x1 = 0;
			z1 = 0;

			nsame = 25 + ((Mathf.Abs (z) > limitz) ? 25 : 0);
			// The opposing team's closer, looked up by using its closer value as an array index.
			Player refscript=null;
			if(teamindex==0)
				refscript = GameManager.team2Players[GameManager.closer[1]];
			else
				refscript = GameManager.team1Players[GameManager.closer[0]];
			
			if(Ball.hidden==false)
			{
				// A loose ball is claimed only while that opponent is in control, running,
				// chasing, reprise or the neutral state 0.
				if(refscript.action==actionControl || refscript.action==actionRun || refscript.action==actionGetBall || refscript.action == actionReprise ||  refscript.action == 0 )
				{
					// The ball must be within 2.25, and only numbers 2-10 may take it.
					if( Vector3.Distance(ball.position,player.position)<2.25f && number>1 && number<11)
					{
						nballtouched=5;
						// The early return also skips the edge and arrival checks below for this
						// frame.
						if(Ball.nholded>0) // friend only
							return;
						// A tackling, standing or falling player that already holds the ball just
						// clears nholded instead of taking the ball again.
						if(action==actionTacle || action == actionStand || action == actionFall) // friend and enemy
						{
							if(Ball.holded==(number+teamindex*11)) // same player: no reset
							{
								Ball.nholded=0;
								return;
							}
						}
						// The holder id for 4 on team index 1 is 15. nholded restarts at 20 only
						// once it has run out.
						Ball.holded=(number+teamindex*11);
						if(Ball.nholded<=0)
							Ball.nholded=20;
							
						// Only one player across both teams may be in actionControl, so all others
						// drop to 0 before this one takes it.
						foreach(Player f in GameManager.team1Players) if(f.action == actionControl ) f.action = 0;
						foreach(Player f in GameManager.team2Players) if(f.action == actionControl ) f.action = 0;
						action=actionControl;
						naction=0;
	
						// The ball is set one unit ahead along the heading at its current height,
						// and its velocity is cleared.
						float bx = player.position.x + sroty * 1f;
						float bz = player.position.z + croty * 1f;
						float by = ball.position.y;
						ball.rigidbody.velocity = Vector3.zero;
						ball.position = new Vector3 (bx, by, bz);

						animation.CrossFade ("run");
						// Dribble speed is 0.14-0.18 times kspeed times 0.85, and the run clip
						// plays at 3.7 times speed. For example 0.16 becomes 0.136, which gives a
						// clip speed of about 0.50.
						speed = Random.Range (0.14f, 0.18f)*kspeed*0.85f;
						animation["run"].speed = 3.7f * speed;
					}
				}
			}
		}

		// Past x = -35.5 the player heads back along +x (π/2) with up to 22.5 degrees of random
		// spread, holds it 125 frames and runs at 0.1-0.15. The four edge checks fire only when
		// nsame is 0, so a running hold can carry the player further out first.
		if (x < -limitx2 && nsame == 0) { // when encounter an outer limit, set up new direction, prohibits go beyond
			roty = Mathf.PI / 2.0f + Random.Range (-Mathf.PI / 8.0f, Mathf.PI / 8.0f);
			croty = Mathf.Cos (roty);
			sroty = Mathf.Sin (roty);
			naction=50;
			nsame = 125;
			animation.CrossFade ("run");

			speed = Random.Range (0.1f, 0.15f)*kspeed;
		}
		if (x > limitx2 && nsame == 0) {
			roty = -Mathf.PI / 2.0f + Random.Range (-Mathf.PI / 8.0f, Mathf.PI / 8.0f);
			croty = Mathf.Cos (roty);
			sroty = Mathf.Sin (roty);
			naction=50;
			nsame = 125;
			animation.CrossFade ("run");

			speed = Random.Range (0.1f, 0.15f)*kspeed;
		}
		// Heading π faces -z, back from the positive end; the last check uses a heading near 0,
		// which faces +z.
		if (z > limitz2 && nsame == 0) {
			roty = Mathf.PI + Random.Range (-Mathf.PI / 8.0f, Mathf.PI / 8.0f);
			croty = Mathf.Cos (roty);
			sroty = Mathf.Sin (roty);
			naction=50;
			nsame = 125;
			animation.CrossFade ("run");

			speed = Random.Range (0.1f, 0.15f)*kspeed;
		}
		if (z < -limitz2 && nsame == 0) {
			roty =  Random.Range (-Mathf.PI / 8.0f, Mathf.PI / 8.0f);
			croty = Mathf.Cos (roty);
			sroty = Mathf.Sin (roty);
			naction=50;
			nsame = 125;
			animation.CrossFade ("run");

			speed = Random.Range (0.1f, 0.15f)*kspeed;
		}
		
		// The aim point is taken at height 0 and compared with the full transform position, so
		// body height adds to this distance.
		float aimdist = Vector3.Distance(new Vector3(aimx, 0, aimz), base.transform.position);

		// Within 0.5 of the aim the player faces the ball and stops. A ball holder keeps
		// actionControl and everyone else drops to 0; naction resets only for numbers below 20.
		if (aimdist < 0.5f) {
			roty = Mathf.Atan2 ((ball.position.x - x), (ball.position.z - z));
			croty = Mathf.Cos (roty);
			sroty = Mathf.Sin (roty);
			if(action != actionControl)
				action = 0;		
			speed = 0f;
			if(number<20)
				naction=0;
		} 
		else if (aimdist < 3f && GameManager.closer[teamindex] != number) {
			animation.CrossFade ("walk");
			speed = Random.Range (0.03f, 0.08f)*kspeed;
			animation["walk"].speed = 15f * speed;
		}

	}

	/// <summary>
	/// Moves along the current cached heading at plain speed without steering. croty, sroty and
	/// speed must already be set.
	/// </summary>
	protected void hrun()
	{
		CollisionFlags flags = controller.Move ( new Vector3 (sroty*speed,0,croty*speed));
	}
	
	/// <summary>
	/// Walk toward (aimx, aimz) with the same steering, stuck turn and edge handling as run, but
	/// with no ball pickup. On arrival action becomes 0 and roty is pointed at the ball. croty and
	/// sroty keep the old heading until they are next recomputed.
	/// </summary>
	protected void replace()
	{
		if(droty!=0)
		{
			setRotY();
		}
		else if(nsame<=0)
		{
			roty=Mathf.Atan2((aimx-x),(aimz-z));
			croty = Mathf.Cos (roty);
			sroty = Mathf.Sin (roty);
		}
		// These locals hide the pfx and pfz fields, which stay untouched here.
		float pfx=sroty*speed;
		float pfz=croty*speed;
		controller.Move ( new Vector3 (pfx,0,pfz));

		if(nsame>0)
		{
			nsame--;
			if(nsame==0)
			{
				roty=Mathf.Atan2((aimx-x),(aimz-z));
			}
			croty = Mathf.Cos (roty);
			sroty = Mathf.Sin (roty);
		}
		else if(Mathf.Abs(x1-player.position.x)+Mathf.Abs(z1-player.position.z)<speed*0.6f && nsame<=0) // when try to set up new direction, choose one turning side at random 
		{
		    roty = roty + (Random.Range (0.0f, 1.0f) > 0.5f ? 1 : -1) * Mathf.PI / 2.0f*1.5f;
		    if(roty>Mathf.PI)
		   		roty-=2.0f*Mathf.PI;
			croty = Mathf.Cos (roty);
			sroty = Mathf.Sin (roty);
			droty=0;
			x1 = 0;
			z1 = 0;

			nsame = 25 + ((Mathf.Abs (z) > limitz) ? 25 : 0);
		}
		
		if (x < -limitx2 && nsame == 0) { // when encounter an outer limit, set up new direction, prohibits go beyond
			roty = Mathf.PI / 2.0f + Random.Range (-Mathf.PI / 8.0f, Mathf.PI / 8.0f);
			croty = Mathf.Cos (roty);
			sroty = Mathf.Sin (roty);
			naction=50;
			nsame = 125;
			animation.CrossFade ("run");

			speed = Random.Range (0.1f, 0.15f)*kspeed;
		}
		if (x > limitx2 && nsame == 0) {
			roty = -Mathf.PI / 2.0f + Random.Range (-Mathf.PI / 8.0f, Mathf.PI / 8.0f);
			croty = Mathf.Cos (roty);
			sroty = Mathf.Sin (roty);
			naction=50;
			nsame = 125;
			animation.CrossFade ("run");

			speed = Random.Range (0.1f, 0.15f)*kspeed;
		}
		if (z > limitz2 && nsame == 0) {
			roty = Mathf.PI + Random.Range (-Mathf.PI / 8.0f, Mathf.PI / 8.0f);
			croty = Mathf.Cos (roty);
			sroty = Mathf.Sin (roty);
			naction=50;
			nsame = 125;
			animation.CrossFade ("run");

			speed = Random.Range (0.1f, 0.15f)*kspeed;
		}
		if (z < -limitz2 && nsame == 0) {
			roty =  Random.Range (-Mathf.PI / 8.0f, Mathf.PI / 8.0f);
			croty = Mathf.Cos (roty);
			sroty = Mathf.Sin (roty);
			naction=50;
			nsame = 125;
			animation.CrossFade ("run");

			speed = Random.Range (0.1f, 0.15f)*kspeed;
		}
		if (Vector3.Distance(new Vector3(aimx,0,aimz),base.transform.position) < 0.5f) 
		{
			action = 0;
			pfx = ball.position.x - x;
			pfz = ball.position.z - z;
			roty = Mathf.Atan2 (pfx, pfz);
		}
		float aimdist = Vector3.Distance(new Vector3(aimx, 0, aimz), base.transform.position);

		// The walk band here is 0.5 to 3 from the aim for every player, with no exception for the
		// closer.
		if (aimdist < 3f && aimdist > 0.5f) {
			animation.CrossFade ("walk");
			speed = Random.Range (0.03f, 0.08f)*kspeed;
			animation["walk"].speed = 15f * speed;
		}
	}
	
	/// <summary>
	/// AI decision for the ball holder. If the ball has strayed more than 2.5 away, control ends.
	/// Otherwise the player picks a clear, shot or pass toward the goal end, a pass, or a dribble.
	/// A positive pf after the decision means kick: the ball is set beside the foot, shootf* is
	/// filled and action switches to a kick state chosen by ball height. pf of 0 means dribble.
	/// </summary>
	protected void control()
	{
		Ball.lastPlayerTouched = number+teamindex*11;
		// Manhattan distance: dx 2 and dz 1 give 3, over 2.5, so control ends with action set to
		// actionRun and update raised.
		if(Mathf.Abs (ball.position.x - x) + Mathf.Abs (ball.position.z - z) > 2.5f) {
			action = actionRun;
			Ball.nholded=0;
			update = true;
			return;
		}
		nballtouched=5;
		Ball.lastTouched = teamindex;
		Player refscript;
		// Element 0 of the opposing array; it gets the early warning when a kick heads for goal.
		if(teamindex==0) 
			refscript = GameManager.team2Players[0];
		else 
			refscript = GameManager.team1Players[0];
			
		float pf=0;
		float px=0;
		float pfz=0;
		float poi = 0;
		float poj = 0;
		// Starts as the current heading, so a dribble that never picks a target leaves the heading
		// alone.
		float broty = roty;
		shootfy = 0;
		
		float ballx=ball.position.x;
		float ballz=ball.position.z;
		Player[] team;
		if(teamindex==0) team=GameManager.team1Players;
		else team=GameManager.team2Players;
		
		Player playershoot=null;
		// Goal-end play starts when the opponent's element 0 has bdist below 25, or when this
		// player is past |z| 26.25 on the attacked side.
		if(refscript.bdist<25 || (direction==1 && z>limitz/2.0f) || (direction==-1 && z<-limitz/2.0f)) // decision to shoot or clear ball as behind the half goal point
		{
			// The clearing zone widens toward halfway. The threshold 8.5 - (52.5 - |z|)/2.5 is 7.5
			// at |z| = 50 and 3.5 at |z| = 40. It drops to zero or below from |z| = 31.25 inward,
			// where every x qualifies.
			if(Mathf.Abs (x) > 8.5f - (limitz - Mathf.Abs (z)) / 2.5f) { // in corners let's clear
				aimx = 0;
				// The clear point is on the centreline, 3-6 short of the goal line because integer
				// Random.Range excludes 7, giving 46.5-49.5 for direction 1.
				aimz = (limitz - Random.Range (3, 7)) * direction;
				px = aimx - ball.position.x;
				pfz = aimz - ball.position.z;
				float randz = 46.5f * direction;
				float randx = 0;
				int rr = 10;
				// Scans indices 10 down to 5 for a teammate other than this player within 6 units
				// (squared distance under 36) of (0, 46.5*direction). The first match wins.
				for(int r=rr;r>4;r--) // at first quickly give once check to find still player relatively close enough
				{
					Player playerchoosen=team[r];
					float dst=Vector3.SqrMagnitude(playerchoosen.transform.position-new Vector3(randx,0.0f,randz));
					if(dst<36 && playerchoosen.number!=number)
					{	
						px = playerchoosen.transform.position.x - ball.position.x;
						pfz = playerchoosen.transform.position.z - ball.position.z;
						poi=playerchoosen.transform.position.x;
						poj=playerchoosen.transform.position.z;
						broty = Mathf.Atan2 (px, pfz);
						// Short cross force is 40 plus 7 per unit of distance, times kforce, so 12
						// units gives 124.
						pf = 40*kforce + Vector3.Distance(playerchoosen.transform.position,base.transform.position)*7*kforce;
						playershoot=playerchoosen;
						nstill=(int)playerchoosen.bdist;
						shootfy = Random.Range (50, 80);
						break;
					}
				}
				// With a receiver, the ball still goes toward the clear point (aimx, aimz). The
				// receiver is frozen in action 4 (actionReprise) with the still clip and nstill 0
				// to meet it.
				if(!(playershoot==null))
				{
					playershoot.animation.CrossFade("still");
					playershoot.nstill=0;
					playershoot.action=4;
					px = aimx - ball.position.x;
					pfz = aimz - ball.position.z;
					broty = Mathf.Atan2 (px, pfz);
					UnityEngine.Debug.Log("BALL CENTRE TO PLAYER");
				}
				else if(Random.Range(0,50)<1 || (direction==1 && z>(limitz-4.0f)) || (direction==-1 && z<(-limitz+4.0f)))
				{
					// Without a receiver the player shoots on a 1-in-50 roll or when within 4 of
					// the goal line. The target is 2.4-3.2 either side of centre, 1-4 short of the
					// line.
					aimx = Random.Range(2.4f, 3.2f) * (Random.Range (0.0f, 1.0f) > 0.5f ? 1 : -1);
					aimz = (limitz - Random.Range (1f, 4f)) * direction;
					poi = aimx;
					poj = aimz;
					px = aimx - ball.position.x;
					pfz = aimz - ball.position.z;
					broty = Mathf.Atan2 (px, pfz);
					// Force grows with distance from the line: at |z| = 45 it is 800 + 7.5*12 =
					// 890 with kforce 1.
					pf = 800*kforce + (limitz-Mathf.Abs (z)) * 12;
					shootfy = Random.Range (45, 90);
	
					if(!Ball.hidden)
					{
						// The opposing element 0 is warned only while it is further toward the
						// attacked end than this player. It stores the force components and is put
						// in actionPrepareStop.
						if( (direction == 1 && z < refscript.z) || ( direction == -1 && z > refscript.z) ) 
						{
 							refscript.bshootfx = Mathf.Sin (broty) * pf;
							refscript.bshootfz = Mathf.Cos (broty) * pf;
							refscript.stopdone = false;
							refscript.action = actionPrepareStop;
							refscript.nstill = 0;
							refscript.naction = -1;
							Debug.Log("BALL CENTRE TO GOAL");
						}
					}
				}
			} 
			else if(Random.Range (0.0f, Mathf.Abs (z)) < 7 || Mathf.Abs (z) > (limitz-10.0f) || refscript.bdist < 25) { // if can immediately score => shoot
				aimz = direction * limitz;
				aimx = Random.Range (2.4f, 3.2f) * (Random.Range (0.0f, 1.0f) > 0.5f ? 1 : -1);
				poi = aimx;
				poj = aimz;
				px = aimx - ball.position.x;
				pfz = aimz - ball.position.z;
				broty = Mathf.Atan2 (px, pfz);
				// Shot force at |z| = 40 is 800 + 12.5*8 = 900.
				pf = 800*kforce + (limitz-Mathf.Abs (z)) * 8;
				shootfy = Random.Range (45, 90);
				if(!Ball.hidden)
				{
					if( (direction == 1 && z < refscript.z) || ( direction == -1 && z > refscript.z) ) 
					{
 						refscript.bshootfx = Mathf.Sin (broty) * pf;
						refscript.bshootfz = Mathf.Cos (broty) * pf;
						refscript.stopdone = false;
						refscript.action = actionPrepareStop;
						refscript.nstill = 0;
						refscript.naction = -1;
						Debug.Log("BALL SHOOT GOAL");
					}
				}
			}
		}
		else if((engage ==true || Random.Range(0,10)==0)) // PASS	
		{
			shootfy=0;
			if(engage)
			{
				// With engage set, number 10 passes to index 9 and everyone else to index 10. The
				// target's engage is cleared so it does not pass straight back.
				if(number==10)
				{
					fk=9;
					team[fk].engage=false;
				}
				else
				{
					fk=10;
					team[fk].engage=false;
				}
			}
			// The loop body runs once, so each call tests the single candidate fk and then steps
			// fk down.
			for(int p=0;p<1;p++)
			{
				if(fk>=0)
				{
					Player playerchoosen=team[fk];
					// Candidate rules: Random.Range(0, 34 - |x|) < 10 favours players near the
					// touchline and is near-certain within 10 of it. bdist must be between 24 and
					// 1200. The player must be ahead of the ball toward direction, or pass a 10%
					// roll (only 9 of 0-9) with bdist below 400. engage skips all of this.
					if(engage || ((Random.Range(0.0f,limitx-Mathf.Abs(playerchoosen.x))<10 && playerchoosen.bdist<1200 && playerchoosen.bdist>24
					    && ((playerchoosen.transform.position.z>ball.position.z && direction==1)
					    || (playerchoosen.transform.position.z<ball.position.z && direction==-1)
					   	|| (Random.Range(0,10)>8 && playerchoosen.bdist<400)))))
					{
						engage=false;
						px = playerchoosen.transform.position.x - ball.position.x;
						pfz = playerchoosen.transform.position.z - ball.position.z;
						poi=playerchoosen.transform.position.x;
						poj=playerchoosen.transform.position.z;
						broty = Mathf.Atan2 (px, pfz);
						float target=Vector3.Distance(playerchoosen.transform.position,ball.position);
						// Pass force is 500 + 8 per unit, so 15 units gives 620 with kforce 1. The
						// receiver's nsame and receiveball scale with the same distance.
						pf = 500*kforce + target*8*kforce;
						playershoot=playerchoosen;
						playershoot.nsame=(int)target;
						playershoot.receiveball=(int)target*10;
						nstill=(int)target*2;
						// Integer Random.Range(0, 2) returns 0 or 1, so about half of these passes
						// stay on the ground and half get a lift of pf/10.
						shootfy = (pf / 10) * Random.Range (0, 2);
						// A lifted ball loses force in stages. Lift 62 is above 30, 45 and 60, so
						// pf drops by 62 + 37.2 + 24.8 = 124, from 620 to 496. Lift 50 crosses
						// only 30 and 45 and loses 50 + 30 = 80.
						pf = pf - shootfy * (shootfy > 30 ? 1 : 0) - shootfy * (shootfy > 45 ? 0.6f : 0) - shootfy * (shootfy > 60 ? 0.4f : 0) ;					
						break;
					}
				}
				else
				{
					// Negative fk maps to team[fk + 11], so -1 to -6 address indices 10 down to 5
					// again. These passes use a weaker force of 450 + 5 per unit and do not set
					// receiveball.
					Player playerchoosenwing=team[fk+11];
					if((Random.Range(0.0f,limitx-Mathf.Abs(playerchoosenwing.x))<10 && playerchoosenwing.bdist<1200 && playerchoosenwing.bdist>24
					   && ((playerchoosenwing.transform.position.z>ball.position.z && direction==1)
					   || (playerchoosenwing.transform.position.z<ball.position.z && direction==-1)
					   || (Random.Range(0,10)>8 && playerchoosenwing.bdist<400))))
					{
						px = playerchoosenwing.transform.position.x - ball.position.x;
						pfz = playerchoosenwing.transform.position.z - ball.position.z;
						poi=playerchoosenwing.transform.position.x;
						poj=playerchoosenwing.transform.position.z;
						broty = Mathf.Atan2 (px, pfz);
						float target=Vector3.Distance(playerchoosenwing.transform.position,ball.position);
						playershoot=playerchoosenwing;
						playershoot.nsame=(int)target;
						nstill=(int)target*2;
						pf = 450*kforce + target*5*kforce;
						shootfy = (pf / 10) * Random.Range (0, 2);
						pf = pf - shootfy * (shootfy > 30 ? 1 : 0) - shootfy * (shootfy > 45 ? 0.6f : 0) - shootfy * (shootfy > 60 ? 0.4f : 0) ;					
						break;
					}
				}
				// fk runs 10, 9 … 0, then -1 … -6, then wraps to 10. Over 17 calls each index is
				// tried once and indices 5-10 twice.
				fk--;
				if(fk<-6) 
					fk=10;
			}
		}

		// Kick: the hold is released, and the ball is stopped and set 0.6 ahead along the new
		// heading. The kick type then follows the ball's height.
		if (pf > 0) { // SHOOT
			Ball.nholded = 0;
			shootforce = pf;
			roty = broty;
			croty = Mathf.Cos (roty);
			sroty = Mathf.Sin (roty);
						
			ball.rigidbody.velocity = Vector3.zero;
			float bx = x + sroty * 0.6f;
			float bz = z + croty * 0.6f;
			ball.position = new Vector3 (bx, ball.position.y,bz);
			
			shootfx = sroty * pf;
			shootfz = croty * pf;
		
			// Below 0.3 is a ground kick. Below 0.6 is a volley with 1.2 times horizontal force,
			// and below 1.2 a bicycle kick with 0.8 horizontal and 1.3 lift. Anything higher is a
			// header with 0.45 horizontal and 1.5 lift.
			if (ball.position.y < 0.3f) { 
				action = actionShoot;
				animation.CrossFade ("shoot");
			} else if (ball.position.y < 0.6f) {
				if(direction==1)
				{
					if(transform.position.x > ((Component)player).transform.position.x) 
						((Component)player).animation.CrossFade ("repriseright");
					else 
						((Component)player).animation.CrossFade ("repriseleft");
				}
				else
				{
					if(transform.position.x > ((Component)player).transform.position.x) 
						((Component)player).animation.CrossFade ("repriseleft");
					else 
						((Component)player).animation.CrossFade ("repriseright");
				}
				shootfx*=1.2f;
				shootfz*=1.2f;
				shootfy*=1;
				action = actionVole;
			} else if (ball.position.y < 1.2f) {
			    shootfx*=0.8f;
				shootfz*=0.8f;
				shootfy*=1.3f;
	
			    ((Component)player).animation.CrossFade ("bicycle");
				action = actionBycicle;
			} else {
				action = actionHead;
				shootfx*=0.45f;
				shootfz*=0.45f;
				shootfy*=1.5f;
				((Component)player).animation.CrossFade ("heading");
			}
			// The release method applies the force when this reaches 7.
			nshoot = 20;
			
			// A chosen target point is copied into the Ball path fields (start, end, ratios and
			// differences), and gon is set. A target with either coordinate exactly 0 skips this.
			if(poi!=0 && poj!=0)
			{
				Ball.gx1 = poi;
				Ball.gz1 = poj;
				Ball.gx0 = ball.position.x;
				Ball.gz0 = ball.position.z;
				Ball.gfx = poi / ball.position.x;
				Ball.gfz = poj / ball.position.z;
				Ball.gdx = poi - ball.position.x;
				Ball.gdz = poj - ball.position.z;
				Ball.gon=true;
			}
			// The receiver chases the ball for a 250-frame window with the kick force copied into
			// its pfx and pfz, unless it was already set to action 4 above.
			if(playershoot!=null && playershoot.action!=4)
			{
				playershoot.naction=250;
				playershoot.action=actionGetBall;
				playershoot.pfx=shootfx;
				playershoot.pfz=shootfz;
				playershoot.animation.CrossFade("run");
			}
			// Any kick whose straight line reaches the attacked goal also warns the opposing
			// element 0, passes included.
			if(isPassToGoal () && !Ball.hidden)
			{
				if( (direction == 1 && z < refscript.z) || ( direction == -1 && z > refscript.z) ) 
				{
 					refscript.bshootfx = Mathf.Sin (broty) * pf;
					refscript.bshootfz = Mathf.Cos (broty) * pf;
					refscript.stopdone = false;
					refscript.action = actionPrepareStop;
					refscript.nstill = 0;
					refscript.naction = -1;
					Debug.Log("BALL SHOOT GOAL");
				}
			}
		}
		// Dribble: finish any turn, carry the ball one unit ahead, move, then handle holds, stuck
		// turns, occasional re-aims and the field edges.
		if (pf == 0) { // else DRIBLE

			if(droty!=0)
			{
				setRotY();
			}
	
			if (Vector3.Distance (ball.position, player.position) < 2.5f) 
			{
				float bx = x + sroty * 1f;
				float bz = z + croty * 1f;
				// A raised ball sinks 0.1 per frame while above 0.6; a lower ball keeps its
				// height.
				ball.position = new Vector3 (bx, (ball.position.y>0.6f?ball.position.y-0.1f:ball.position.y),bz);
			}
			CollisionFlags colFlags = controller.Move ( new Vector3 (sroty*speed,0,croty*speed)); // to stop audomatically when reaching a collision

			if(nsame>0)
			{
				nsame--;
				if(nsame<=0)
				{
					roty=Mathf.Atan2((aimx-x),(aimz-z));
					croty = Mathf.Cos (roty);
					sroty = Mathf.Sin (roty);
				}
			}
			else if(Mathf.Abs(x1-player.position.x)+Mathf.Abs(z1-player.position.z)<speed*0.6f && nsame<=0 && (Vector3.Distance (ball.position, player.position) < 1.2f)) // when try to set up new direction, choose one turning side at random, do not when got ball
			{
			    // Here the stuck turn also requires the ball within 1.2.
			    roty = roty + (Random.Range (0.0f, 1.0f) > 0.5f ? 1 : -1) * Mathf.PI / 2.0f*1.5f;
			    if(roty>Mathf.PI)
			    	roty-=2.0f*Mathf.PI;
				croty = Mathf.Cos (roty);
				sroty = Mathf.Sin (roty);
				droty=0;
				x1 = 0;
				z1 = 0;
				nsame = 25 + ((Mathf.Abs (z) > limitz) ? 25 : 0);
			} // sometimes, he leaves ball to change direction a little
			else if( Random.Range(0,35)==0 || Mathf.Abs(x)>(limitx-3.5f))
			{
				// New aim x: between 6 and 29 from centre the player drifts 0-3 further out,
				// beyond 29 comes 0-3 back in, and otherwise picks 0-6 on the current side.
				// Example: x = 10 gives 10-13, and x = 31 gives 28-31.
				if(Mathf.Abs(x)>6.0f && Mathf.Abs(x)<(limitx-5.0f))
					aimx = x+ Random.Range(0,4)*((x>0f)?1:-1);
				else if(Mathf.Abs(x)>(limitx-5.0f))
					aimx = x- Random.Range(0,4)*((x>0f)?1:-1);
				else
					aimx = Random.Range(0,7) * ((x>0f)?1:-1);

				// The aim moves 10 ahead toward direction unless that passes the goal line; then
				// the step shrinks by the factor |(50.5*direction - z)/52.5|. Example: direction 1
				// and z = 45 would give 55, past 52.5, so aimz = 45 + 10*0.105, about 46.05.
				aimz = z + 10 * direction * (((z + 10 * direction) * direction < limitz) ? 1.0f  :  UnityEngine.Mathf.Abs((50.5f * direction - z) / limitz));
				px = aimx - x;
				pfz = aimz - z;
				aimroty = UnityEngine.Mathf.Atan2 (px, pfz);
				// The new heading is reached gradually through setDRotY and later setRotY calls,
				// not snapped.
				setDRotY();
			}
			// A dribbler that stopped on arrival restarts at 0.12-0.18 times kspeed times 0.975.
			if (speed == 0f) { // if speed is 0, start running again
				animation.CrossFade ("run");
				
				speed = Random.Range (0.12f, 0.18f)*kspeed*0.975f;
				
				animation["run"].speed = 3.7f * speed;
			}
			// The ball is pinned again relative to (x, z) after the turn logic, so it follows any
			// new heading.
			if (Vector3.Distance (ball.position, player.position) < 2.5f) { // keep ball with player
				float bx = x + sroty * 1f;
				float bz = z + croty * 1f;
				ball.position = new Vector3 (bx, (ball.position.y>0.6f?ball.position.y-0.1f:ball.position.y),bz);
			}
			// Ball.holded is claimed again on every dribbling frame.
			Ball.holded = number+teamindex*11;
			
			// Reaching an edge also ends the dribble by switching to actionRun.
			if (x < -limitx2 && nsame == 0) { // when encounter an outer limit, set up new direction, prohibits go beyond
				roty = Mathf.PI / 2.0f + Random.Range (-Mathf.PI / 8.0f, Mathf.PI / 8.0f);
				naction=50;
				nsame = 125;
				croty = Mathf.Cos (roty);
 				sroty = Mathf.Sin (roty);
				action = actionRun;
				animation.CrossFade ("run");
				speed = Random.Range (0.1f, 0.15f)*kspeed;
			}
			if (x > limitx2 && nsame == 0) {
				roty = -Mathf.PI / 2.0f + Random.Range (-Mathf.PI / 8.0f, Mathf.PI / 8.0f);
				naction=50;
				nsame = 125;
				croty = Mathf.Cos (roty);
				sroty = Mathf.Sin (roty);
				action = actionRun;
				animation.CrossFade ("run");
				speed = Random.Range (0.1f, 0.15f)*kspeed;
			}
			if (z > limitz2 && nsame == 0) {
				roty = Mathf.PI + Random.Range (-Mathf.PI / 8.0f, Mathf.PI / 8.0f);
				naction=50;
				nsame = 125;
				croty = Mathf.Cos (roty);
				sroty = Mathf.Sin (roty);
				action = actionRun;
				animation.CrossFade ("run");

				speed = Random.Range (0.1f, 0.15f)*kspeed;
			}
			if (z < -limitz2 && nsame == 0) {
				roty =  Random.Range (-Mathf.PI / 8.0f, Mathf.PI / 8.0f);
				naction=50;
				nsame = 125;
				action = actionRun;
				animation.CrossFade ("run");

				speed = Random.Range (0.1f, 0.15f)*kspeed;
			}
		}
	}

	/// <summary>
	/// Ball holder under joystick control. A pending GameManager.shoot request is consumed once.
	/// jshootforce below 12 passes toward the teammate nearest a probe line along jroty, or clears;
	/// 12 or more shoots along jroty. Without a request the player dribbles along jroty at jspeed
	/// times 0.92. A ball more than 2.5 away ends control as in control.
	/// </summary>
	protected void hcontrol()
	{
		Ball.lastPlayerTouched = number+teamindex*11;
		if(Mathf.Abs (ball.position.x - x) + Mathf.Abs (ball.position.z - z) > 2.5f) {
			action = actionRun;
			Ball.nholded=0;
			update = true;
			return;
		}
		nballtouched=5;
		Ball.lastTouched = teamindex;
		Player refscript;
		if(teamindex==0) 
			refscript = GameManager.team2Players[0];
		else 
			refscript = GameManager.team1Players[0];
					
		float pf=0;
		float px=0;
		float pfz=0;
		float poi = 0;
		float poj = 0;
		float broty = roty;
		shootfy = 0;
		
		Player[] team;
		
		Player playershoot=null;
		if(teamindex==0) team=GameManager.team1Players;
		else 			team=GameManager.team2Players;
	   	// The flag is cleared immediately, so one request produces one kick.
	   	if(GameManager.shoot==true)
	   	{
	   		GameManager.shoot=false;
	   		if(GameManager.jshootforce<12) // passer
	   		{
	   			float alldir=GameManager.jroty;
	   			roty=alldir;
	   			croty=Mathf.Cos(alldir);
	   			sroty=Mathf.Sin(alldir);
	   			// Receiver search along jroty. The probe starts 5 ahead and moves 4*step per round
	   			// while step grows by 0.35. Teammates numbered below 11 are accepted within
	   			// 4*1.5*step. Probe distance and radius per round: 9 and 6, 14.4 and 8.1, 21.2 and
	   			// 10.2, 29.4 and 12.3.
	   			float mindist=100;
	   			float step=1;
	   			float bx=x+5*step*sroty;
	   			float bz=z+5*step*croty;
	   			for(int r=0;r<4;r++)
	   			{
	   				bx+=4*step*sroty;
	   				bz+=4*step*croty;
	   				float sstep=step*1.5f;
	   				foreach(Player playerchoosen in team)
	   				{
	   					if(playerchoosen.number!=number && playerchoosen.number<11)
	   					{
		   					float dst=Vector3.Distance(playerchoosen.transform.position,new Vector3(bx,0.0f,bz));
		   					if(dst<4f*sstep && dst<mindist)
		   					{
		   						mindist=dst;
		   						playershoot=playerchoosen;
								// A very close match, under 3*sstep, only ends this round's scan.
								// Later rounds can still replace it with a teammate nearer to
								// their probe than the best distance so far.
								if(dst<3f*sstep)
		   						{
									break;
		   						}
		   					}
	   					}
	   				}
	   				step+=0.35f;
	   			}
	   			if(!(playershoot==null))
				{
					UnityEngine.Debug.Log(" H PASSS  PLAYER FOUND:"+Time.deltaTime);
					px = playershoot.transform.position.x - ball.position.x;
					pfz = playershoot.transform.position.z - ball.position.z;
					poi=playershoot.transform.position.x;
					poj=playershoot.transform.position.z;
					broty = Mathf.Atan2 (px, pfz);
					// Pass force is 530 + 12 per unit of distance, so 10 units gives 650 with
					// kforce 1. The receiver gets the still clip here and the run clip below.
					pf = 530*kforce + Vector3.Distance(playershoot.transform.position,base.transform.position)*12*kforce;
					nstill=(int)playershoot.bdist;
					shootfy=UnityEngine.Random.Range(50,80);
					playershoot.animation.CrossFade("still");
				}
				else
				{
					// No teammate near the probe line: the ball is cleared along jroty with force
					// 730.
					UnityEngine.Debug.Log(" H PASSS DEGAGE  UNFOUND:"+Time.deltaTime);
	   				broty=GameManager.jroty;
	   				croty = Mathf.Cos (broty);
		   			sroty = Mathf.Sin (broty);
		   			pf = 730*kforce;
		   			shootfy=UnityEngine.Random.Range(45,90);
				}
	   			
	   		}
	   		else // shoot
	   		{
	   			// Shot along jroty with force jshootforce*40, so 20 gives 800.
	   			broty=GameManager.jroty;
	   			croty = Mathf.Cos (broty);
	   			nstill=50;
		   		sroty = Mathf.Sin (broty);
		   		pf = GameManager.jshootforce*40*kforce;
  				shootfy=UnityEngine.Random.Range(45,90);
  				if(!Ball.hidden)
				{
					if( (direction == 1 && z < refscript.z) || ( direction == -1 && z > refscript.z) ) 
					{
 						refscript.bshootfx = Mathf.Sin (broty) * pf;
						refscript.bshootfz = Mathf.Cos (broty) * pf;
						refscript.stopdone = false;
						refscript.action = actionPrepareStop;
						refscript.nstill = 0;
						refscript.naction = -1;
						Debug.Log("H SHOOT");
					}
				}
	   		}
	   	}
  		
		if (pf > 0) { // SHOOT
			Ball.nholded = 0;
			shootforce = pf;
			roty = broty;
			croty = Mathf.Cos (roty);
			sroty = Mathf.Sin (roty);
						
			ball.rigidbody.velocity = Vector3.zero;
			float bx = x + sroty * 0.6f;
			float bz = z + croty * 0.6f;
			ball.position = new Vector3 (bx, ball.position.y,bz);
			
			shootfx = sroty * pf;
			shootfz = croty * pf;
		
			if (ball.position.y < 0.3f) { 
				action = actionShoot;
				animation.CrossFade ("shoot");
			} else if (ball.position.y < 0.6f) {
				if(direction==1)
				{
					if(transform.position.x > ((Component)player).transform.position.x) 
						((Component)player).animation.CrossFade ("repriseright");
					else 
						((Component)player).animation.CrossFade ("repriseleft");
				}
				else
				{
					if(transform.position.x > ((Component)player).transform.position.x) 
						((Component)player).animation.CrossFade ("repriseleft");
					else 
						((Component)player).animation.CrossFade ("repriseright");
				}
				shootfx*=1.2f;
				shootfz*=1.2f;
				shootfy*=1;
				action = actionVole;
			} else if (ball.position.y < 1.2f) {
			    shootfx*=0.8f;
				shootfz*=0.8f;
				shootfy*=1.3f;
	
			    ((Component)player).animation.CrossFade ("bicycle");
				action = actionBycicle;
			} else {
				action = actionHead;
				shootfx*=0.45f;
				shootfz*=0.45f;
				shootfy*=1.5f;
				((Component)player).animation.CrossFade ("heading");
			}
			nshoot = 20;

			if(poi!=0 && poj!=0)
			{
				Ball.gx1 = poi;
				Ball.gz1 = poj;
				Ball.gx0 = ball.position.x;
				Ball.gz0 = ball.position.z;
				Ball.gfx = poi / ball.position.x;
				Ball.gfz = poj / ball.position.z;
				Ball.gdx = poi - ball.position.x;
				Ball.gdz = poj - ball.position.z;
				Ball.gon=true;
			}
			if(playershoot!=null)
			{
				playershoot.naction=250;
				playershoot.action=actionGetBall;
				playershoot.pfx=shootfx;
				playershoot.pfz=shootfz;
				playershoot.animation.CrossFade("run");
			}
			if(isPassToGoal () && !Ball.hidden) // if passed shoot hits goal
			{
				if( (direction == 1 && z < refscript.z) || ( direction == -1 && z > refscript.z) ) 
				{
 					refscript.bshootfx = Mathf.Sin (roty) * pf;
					refscript.bshootfz = Mathf.Cos (roty) * pf;
					refscript.stopdone = false;
					refscript.action = actionPrepareStop;
					refscript.nstill = 0;
					refscript.naction = -1;
					Debug.Log("BALL SHOOT GOAL");
				}
			}
			// Returning here skips the ball carry and Move at the end, so the kicker stays in
			// place this frame.
			return;
		}
		else if(pf==0) { // else DRIBLE

			if(droty!=0)
			{
				setRotY();
			}
	
			px=aimx-x;
			pfz=aimz-z;
			
			// Heading and speed come straight from input. The clip switches to run above 0.1 and
			// to walk above 0.02; below that the previous clip keeps playing.
			roty=GameManager.jroty;
			speed=GameManager.jspeed*0.92f;
			croty = Mathf.Cos (roty);
			sroty = Mathf.Sin (roty);
			if (speed > 0.1f) {
				animation.CrossFade ("run");
				animation["run"].speed = 3.7f * speed;
			}
			else if (speed > 0.02f) {
				animation.CrossFade ("walk");
				animation["walk"].speed = 15f * speed;
			}
		}
		
		// The ball is carried only within 1.4 here, tighter than the AI dribble's 2.5.
		if (Vector3.Distance (ball.position, player.position) < 1.4f) { // keep ball with player
			float bx = x + sroty * 1f;
			float bz = z + croty * 1f;
			ball.position = new Vector3 (bx, (ball.position.y>0.6f?ball.position.y-0.1f:ball.position.y),bz);
		}
		
		balltouch=3;
		controller.Move ( new Vector3 (sroty*speed,0,croty*speed));
	}
	
	/// <summary>
	/// Lunges along the cached heading at 1.8 times speed, without steering.
	/// </summary>
	protected void tacle()
	{
		float pfx=Mathf.Sin(roty) * speed;
		float pfz=Mathf.Cos(roty) * speed;
		controller.Move ( new Vector3 (sroty*speed*1.8f,0,croty*speed*1.8f));
	}
	
	/// <summary>
	/// Walks a player to its corner position. Holds and stuck turns work as in replace, except that
	/// with neither active it re-aims at (aimx, aimz) every frame. Within 1 of the spot it switches
	/// to action -1 (actionWait) with the still clip, and between 1 and 3 it walks.
	/// </summary>
	protected void corner()
	{
		if(droty!=0)
		{
			setRotY();
		}
		if(nsame>0)
		{
			nsame--;
			if(nsame==0)
			{
				roty=Mathf.Atan2((aimx-x),(aimz-z));
			}
			croty = Mathf.Cos (roty);
			sroty = Mathf.Sin (roty);
		}
		else if(Mathf.Abs(x1-player.position.x)+Mathf.Abs(z1-player.position.z)<speed*0.6f && nsame<=0) // when try to set up new direction, choose one turning side at random 
		{
		    // This turn is not wrapped into (-π, π]; only its sine and cosine are used afterward.
		    roty = roty + (Random.Range (0.0f, 1.0f) > 0.5f ? 1 : -1) * Mathf.PI / 2.0f*1.5f;
			x1 = 0;
			z1 = 0;
			// Holds 35 frames, or 50 beyond a goal line.
			nsame = 35 + ((Mathf.Abs (z) > limitz) ? 15 : 0);
		}
		else
		{
			roty=Mathf.Atan2((aimx-x),(aimz-z));
		}
		croty = Mathf.Cos (roty);
		sroty = Mathf.Sin (roty);
		float pfx=sroty * speed;
		float pfz=croty * speed;
		controller.Move ( new Vector3 (pfx,0,pfz));

		if (Vector3.Distance(new Vector3(aimx,0,aimz),base.transform.position) < 1f) 
		{
			action = -1;
			pfx = ball.position.x - x;
			pfz = ball.position.z - z;
			roty = Mathf.Atan2 (pfx, pfz);
			animation.CrossFade ("still");
		}
		float aimdist = Vector3.Distance(new Vector3(aimx, 0, aimz), base.transform.position);

		if (aimdist < 3f && aimdist > 1f) {
			animation.CrossFade ("walk");
			speed = Random.Range (0.03f, 0.08f)*kspeed;
			animation["walk"].speed = 15f * speed;
		}
	}
	
	/// <summary>
	/// Corner taker in three kickphase stages. Stage 1 walks to the aim, stage 2 waits 250 frames
	/// with the ball pinned at the corner spot, and stage 3 runs at the ball and kicks within 1.5
	/// of it. The kick goes toward the centre point when a teammate is near a random point in front
	/// of goal. Otherwise it goes in the direction from the corner to that point.
	/// </summary>
	protected void cornerKick()
	{
		if(droty!=0)
		{
			setRotY();
			// While a turn is still in progress nothing else happens this frame.
			if(droty!=0)
				return;
		}
		float pfx=0;
		float pfz=0;
		if(kickphase==1)
		{
			if(nsame>0)
			{
				nsame--;
				if(nsame==0)
				{
					roty=Mathf.Atan2((aimx-x),(aimz-z));
				}
				croty = Mathf.Cos (roty);
				sroty = Mathf.Sin (roty);
			}
			else
			{
				roty=Mathf.Atan2((aimx-x),(aimz-z));
			}
			croty = Mathf.Cos (roty);
			sroty = Mathf.Sin (roty);
			pfx=sroty * speed;
			pfz=croty * speed;
			controller.Move ( new Vector3 (pfx,0,pfz));

			if (Vector3.Distance(new Vector3(aimx,0,aimz),base.transform.position) < 0.5f) 
			{
				pfx = ball.position.x - x;
				pfz = ball.position.z - z;
				roty = Mathf.Atan2 (pfx, pfz);
				// At the spot the taker faces the ball and waits 250 frames.
				kickphase = 2;
				naction = 250;
				animation.CrossFade ("still");
			}
			else if(Mathf.Abs(x1-player.position.x)+Mathf.Abs(z1-player.position.z)<speed*0.6f && nsame<=0) // when try to set up new direction, choose one turning side at random 
			{
			    roty = roty + (Random.Range (0.0f, 1.0f) > 0.5f ? 1 : -1) * Mathf.PI / 2.0f*1.5f;
				x1 = 0;
				z1 = 0;
				nsame = 35;
			}
			oldpos=player.position;
		}
		else if(kickphase==2)
		{
			// Corner spot: x = ±33.4 on the side of Ball.bfx, z = 51.9*direction, resting height
			// 0.2515. Velocity and spin are zeroed every frame so physics cannot move the ball.
			ball.position = new Vector3 (33.4f*((Ball.bfx>0)?1:-1) ,0.2515f , 51.9f*direction);
			ball.rigidbody.velocity = Vector3.zero;
			ball.rigidbody.angularVelocity = Vector3.zero;
			naction--;
			if(naction<=0)
			{
				kickphase=3;
				speed=0.1f;
				animation.CrossFade("run");
				animation["run"].speed=3.7f*speed;
			}
		}
		else if(kickphase==3) // move towards ball
		{
			ball.position = new Vector3 (33.4f*((Ball.bfx>0)?1:-1) ,0.2515f , 51.9f*direction);
			ball.rigidbody.velocity = Vector3.zero;
			ball.rigidbody.angularVelocity = Vector3.zero;
			if( Vector3.Distance(ball.position,base.transform.position)<1.5f)
			{
				// Every player not in actionKickCorner drops to action 0, and
				// GameManager.referees[0] gets action 0 with naction 75.
				foreach(Player playerchoosen in GameManager.team1Players) if(playerchoosen.action != actionKickCorner) playerchoosen.action = 0;
				foreach(Player playerchoosen in GameManager.team2Players) if(playerchoosen.action != actionKickCorner) playerchoosen.action = 0;
				GameManager.referees[0].action = 0;
				GameManager.referees[0].naction = 75;

				Player[] team;
				if(teamindex==0) team=GameManager.team1Players;
				else team=GameManager.team2Players;
				
	   			// Centre point 3-6 short of the goal line; the kick goes here when a receiver is
	   			// found.
	   			aimx = 0;
				aimz = (limitz - Random.Range (3, 7)) * direction;
				pfx = aimx - ball.position.x;
				pfz = aimz - ball.position.z;
				roty = Mathf.Atan2 (pfx, pfz);
				croty = Mathf.Cos (roty);
				sroty = Mathf.Sin (roty);

		   		float pff=0;
	   			float poi = 0;
			   	float poj = 0;
	   			float randz=0;
   				float randx = 0;
	   			
				// Random point 36.5-42.5 toward the attacked goal, with integer x from -3 to 2.
				randz = Random.Range(36.5f,42.5f) * direction;
				randx = Random.Range (-3, 3);
				
				Player playershoot=null;
				// perms is 6-9, so indices perms down to 5 are tried. Each is accepted within 4
				// units on a 75% roll.
				int perms=Random.Range(6,10);
				for(int r=perms;r>4;r--) // at first quickly give once check to find still player relatively close enough
				{
					Player playerchoosen=team[r];
					float dst=Vector3.Distance(playerchoosen.transform.position,new Vector3(randx,0,randz));
					if(dst<4 && Random.Range(0.0f,1.0f)>0.25f && playerchoosen.number!=number)
					{
						pfx = playerchoosen.transform.position.x - ball.position.x;
						pfz = playerchoosen.transform.position.z - ball.position.z;
						poi=playerchoosen.transform.position.x;
						poj=playerchoosen.transform.position.z;
						broty = Mathf.Atan2 (pfx, pfz);
						playershoot=playerchoosen;
						nstill=(int)playerchoosen.bdist;
						break;
					}
				}
				// Force is 460-490 minus a third of the 90-130 lift, so 475 with lift 120 gives
				// 435.
				pff = Random.Range (460f, 490f)*kforce;
				shootfy = Random.Range (90f, 130f);
				pff-=shootfy/3;
				if(!(playershoot==null))
				{
					playershoot.animation.CrossFade("still");
					playershoot.nstill=0;
					playershoot.action=4;
					pfx = aimx - ball.position.x;
					pfz = aimz - ball.position.z;
					broty = Mathf.Atan2 (pfx, pfz);
					UnityEngine.Debug.Log("BALL corner TO PLAYER");
					
				}
				else 
				{
					// Without a receiver the direction is that of the vector from (±34, ±52.5) to
					// the random point, not from the ball's exact spot.
					broty = Mathf.Atan2 (randx - limitx*((ball.position.x>0)?1:-1), randz - limitz*direction);
				}
			   	
				if(pff>0)
				{
					shootforce = pff;
			   		roty=broty;
					croty = Mathf.Cos (roty);
					sroty = Mathf.Sin (roty);
			   		
			   		ball.rigidbody.velocity = Vector3.zero;
					// The taker is placed 0.9 behind the ball along the kick line, so the kick
					// animation starts at the ball.
					float bx = ball.position.x - sroty * 0.9f;
					float bz = ball.position.z - croty * 0.9f;
					player.position = new Vector3 (bx, player.position.y,bz);
			
					shootfx = sroty * pff;
					shootfz = croty * pff;
			   			
			   		action = actionShoot;
			   		animation.CrossFade ("shoot");
						
					nshoot = 20;
			   			
			   		Player refscript;
			   		if(teamindex==0) 
			   			refscript = GameManager.team2Players[0];
					else 
						refscript = GameManager.team1Players[0];
  			   			
		   			// The path fields are written even without a receiver, while poi and poj are
		   			// still 0.
		   			Ball.gx1 = poi;
					Ball.gz1 = poj;
					Ball.gx0 = ball.position.x;
					Ball.gz0 = ball.position.z;
					Ball.gfx = poi / ball.position.x;
					Ball.gfz = poj / ball.position.z;
					Ball.gdx = poi - ball.position.x;
					Ball.gdz = poj - ball.position.z;
					Ball.gon=true;
					if(!(playershoot==null) && playershoot.action!=4)
					{
						playershoot.naction=250;
						playershoot.action=actionGetBall;
						playershoot.pfx=shootfx;
						playershoot.pfz=shootfz;
						playershoot.animation.CrossFade("run");
					}
					if(isPassToGoal () && !Ball.hidden)
					{
						if( (direction == 1 && z < refscript.z) || ( direction == -1 && z > refscript.z) ) 
						{
 							refscript.bshootfx = Mathf.Sin (broty) * pff;
							refscript.bshootfz = Mathf.Cos (broty) * pff;
							refscript.stopdone = false;
							refscript.action = actionPrepareStop;
							refscript.nstill = 0;
							refscript.naction = -1;
							Debug.Log("BALL SHOOT GOAL");
						}
					}
				}
			}
			else
			{
				// Run-up: steer straight at the pinned ball each frame.
				roty=Mathf.Atan2(ball.position.x-x,ball.position.z-z);
				croty = Mathf.Cos (roty);
				sroty = Mathf.Sin (roty);
				pfx=sroty * speed;
				pfz=croty * speed;
				controller.Move ( new Vector3 (pfx,0,pfz));
			}
		}
	}
	
	/// <summary>
	/// Moves a player into free-kick position. Wall players (actionWallFreethrow) first count
	/// naction down and then set off at 0.2, after which they walk like the others. Walking players
	/// nudge sideways when blocked. They stop in actionWaitStill facing the kick spot (Ball.bfx,
	/// Ball.bfz) within 0.7 of the aim, or after repeated blocking.
	/// </summary>
	protected void freethrow()
	{
		if(droty!=0)
		{
			setRotY();
		}
		if(naction>0 && action == actionWallFreethrow)
		{
			naction--;
			if(naction<=0)
			{
				speed=0.2f;
				animation.CrossFade("run");
				animation["run"].speed=3.7f*speed;
			}
		}
		else
		{
			if(nsame>0)
			{
				nsame--;
				if(nsame==0)
				{
					roty=Mathf.Atan2((aimx-x),(aimz-z));
				}
				croty = Mathf.Cos (roty);
				sroty = Mathf.Sin (roty);
			}
			else
			{
				roty=Mathf.Atan2((aimx-x),(aimz-z));
			}
			croty = Mathf.Cos (roty);
			sroty = Mathf.Sin (roty);
			float pfx=sroty * speed;
			float pfz=croty * speed;
			controller.Move ( new Vector3 (pfx,0,pfz));

			// The player counts as blocked when under 0.06 from (x1, z1) while moving, outside
			// phase 1, with nsame below 14. It then nudges about 27 degrees (π/2 times 0.3) either
			// way and holds 18 frames, or 43 beyond a goal line.
			if(Mathf.Abs (x1 - x) + Mathf.Abs (z1 - z) < 0.06f && speed >0 && nsame < 14 && phase!=1)
			{
				float aimangle=Mathf.Atan2((aimx-x),(aimz-z));
				if(aimangle>Mathf.PI)
		   			aimangle-=2.0f*Mathf.PI;
				roty = roty + (Random.Range (0.0f, 1.0f) > 0.5f ? 1 : -1) * Mathf.PI / 2.0f*0.3f;
				x1 = 0;
				z1 = 0;  
				nsame = 18 + ((Mathf.Abs (z) > limitz) ? 25 : 0);

				// nwblocked counts these nudges. Once it falls to 1 the player gives up and waits
				// where it stands.
				if(nwblocked>1)
				{
					nwblocked--;
					if(nwblocked<=1)
					{
						action = actionWaitStill;
						pfx = Ball.bfx - x;
						pfz = Ball.bfz - z;
						roty = Mathf.Atan2 (pfx, pfz);
						animation.CrossFade ("still");
					}
				}
			}
			if (Vector3.Distance(new Vector3(aimx,0,aimz),base.transform.position) < 0.7f) 
			{
				action = actionWaitStill;
				pfx = Ball.bfx - x;
				pfz = Ball.bfz - z;
				roty = Mathf.Atan2 (pfx, pfz);
				animation.CrossFade ("still");
			}
			float aimdist = Vector3.Distance(new Vector3(aimx, 0, aimz), base.transform.position);
	
			if (aimdist < 3f && aimdist > 1f) {
				animation.CrossFade ("walk");
				speed = Random.Range (0.03f, 0.08f)*kspeed;
				animation["walk"].speed = 15f * speed;
			}
		}
	}
	
	/// <summary>
	/// Penalty taker. It walks to the aim, faces the goal centre (0, limitz*direction) and waits
	/// 500 frames with the ball pinned at (Ball.bfx, Ball.bfz). It then runs up and kicks toward x
	/// = ±2 or ±3 on the goal line.
	/// </summary>
	protected void penaltyKick()
	{
	
		Ball.lastPlayerTouched = number+teamindex*11;
		float pfx=0;
		float pfz=0;
		if(droty!=0)
		{
			setRotY();
		}
		if(kickphase==1)
		{
			if(nsame>0)
			{
				nsame--;
				if(nsame==0)
				{
					roty=Mathf.Atan2((aimx-x),(aimz-z));
				}
				croty = Mathf.Cos (roty);
				sroty = Mathf.Sin (roty);
			}
			else
			{
				roty=Mathf.Atan2((aimx-x),(aimz-z));
			}
			croty = Mathf.Cos (roty);
			sroty = Mathf.Sin (roty);
			pfx=sroty * speed;
			pfz=croty * speed;
			controller.Move ( new Vector3 (pfx,0,pfz));

			if (Vector3.Distance(new Vector3(aimx,0,aimz),base.transform.position) < 0.5f) 
			{
				pfx = 0 - x;
				pfz = (limitz)*direction - z;
				roty = Mathf.Atan2 (pfx, pfz);
				kickphase = 2;
				naction = 500;
				animation.CrossFade ("still");
			}
			else if(Mathf.Abs(x1-player.position.x)+Mathf.Abs(z1-player.position.z)<speed*0.6f && nsame<=0) // when try to set up new direction, choose one turning side at random 
			{
			    roty = roty + (Random.Range (0.0f, 1.0f) > 0.5f ? 1 : -1) * Mathf.PI / 2.0f*1.5f;
				x1 = 0;
				z1 = 0;
				nsame = 35 + ((Mathf.Abs (z) > limitz) ? 15 : 0);
			}
			oldpos=player.position;
		}
		else if(kickphase==2)
		{
			ball.position = new Vector3 (Ball.bfx ,0.2515f , Ball.bfz);
			ball.rigidbody.velocity = Vector3.zero;
			ball.rigidbody.angularVelocity = Vector3.zero;
			naction--;
			if(naction<=0)
			{
				kickphase=3;
				speed=0.1f;
				animation.CrossFade("run");
				animation["run"].speed=3.7f*speed;
			}
		}
		else if(kickphase==3) // move towards ball
		{
			ball.position = new Vector3 (Ball.bfx ,0.2515f , Ball.bfz);
			ball.rigidbody.angularVelocity = Vector3.zero;
			ball.rigidbody.velocity = Vector3.zero;
			if( Vector3.Distance(ball.position,base.transform.position)<1.5f)
			{
				// Every player except number 0 returns to action 0; number 0 players get afterjump
				// 200 instead.
				foreach(Player playerchoosen in GameManager.team1Players) if(playerchoosen.number!=0) playerchoosen.action = 0; else playerchoosen.afterjump=200;
				foreach(Player playerchoosen in GameManager.team2Players) if(playerchoosen.number!=0) playerchoosen.action = 0; else playerchoosen.afterjump=200;
				GameManager.referees[0].action = 0;
				GameManager.referees[0].naction = 75;

				Player[] team;
				if(teamindex==0) team=GameManager.team1Players;
				else team=GameManager.team2Players;
				
	   			aimx = 0;
				aimz = (limitz - Random.Range (3, 7)) * direction;
				pfx = aimx - ball.position.x;
				pfz = aimz - ball.position.z;
				roty = Mathf.Atan2 (pfx, pfz);
				croty = Mathf.Cos (roty);
				sroty = Mathf.Sin (roty);

		   		float pff=0;
	   			float poi = 0;
			   	float poj = 0;
	   			float randz=0;
   				float randx = 0;
	   			
				randz = (limitz)*direction;
				randx = Random.Range (2, 4)*((Random.Range (0.0f, 1.0f) > 0.5f)?1:-1);
				// Force is 460-490 minus a third of the 50-130 lift.
				pff = Random.Range (460f, 490f)*kforce;
				shootfy = Random.Range (50f, 130f);
				pff-=shootfy/3;
				// Direction from the ball to the chosen point beside the goal centre.
				broty = Mathf.Atan2 (randx - ball.position.x, randz - ball.position.z);
			   	
				if(pff>0)
				{
					shootforce = pff;
			   		roty=broty;
					croty = Mathf.Cos (roty);
					sroty = Mathf.Sin (roty);
			   		
			   		ball.rigidbody.velocity = Vector3.zero;
					float bx = ball.position.x - sroty * 0.9f;
					float bz = ball.position.z - croty * 0.9f;
					player.position = new Vector3 (bx, player.position.y,bz);
			
					shootfx = sroty * pff;
					shootfz = croty * pff;
			   			
			   		action = actionShoot;
			   		animation.CrossFade ("shoot");
						
					nshoot = 20;
			   			
			   		Player refscript;
			   		if(teamindex==0) 
			   			refscript = GameManager.team2Players[0];
					else 
						refscript = GameManager.team1Players[0];
			
  			   			
		   			Ball.gx1 = poi;
					Ball.gz1 = poj;
					Ball.gx0 = ball.position.x;
					Ball.gz0 = ball.position.z;
					Ball.gfx = poi / ball.position.x;
					Ball.gfz = poj / ball.position.z;
					Ball.gdx = poi - ball.position.x;
					Ball.gdz = poj - ball.position.z;
					Ball.gon=true;
					if(isPassToGoal () && !Ball.hidden)
					{
						if( (direction == 1 && z < refscript.z) || ( direction == -1 && z > refscript.z) ) 
						{
 							refscript.bshootfx = Mathf.Sin (broty) * pff;
							refscript.bshootfz = Mathf.Cos (broty) * pff;
							refscript.stopdone = false;
							refscript.action = actionPrepareStop;
							refscript.nstill = 0;
							refscript.naction = -1;
							Debug.Log("BALL SHOOT GOAL");
						}
					}
				}
			}
			else
			{
				roty=Mathf.Atan2(ball.position.x-x,ball.position.z-z);
				croty = Mathf.Cos (roty);
				sroty = Mathf.Sin (roty);
				pfx=sroty * speed;
				pfz=croty * speed;
				controller.Move ( new Vector3 (pfx,0,pfz));
			}
		}
	}
	
	/// <summary>
	/// Joystick penalty with the same stages as penaltyKick. The wait lasts 250 frames and only
	/// ends once GameManager.shoot is set, and the run-up clears that flag every frame. The kick
	/// follows jroty, with force and lift drawn as in penaltyKick.
	/// </summary>
	protected void hPenaltyKick()
	{
		Ball.lastPlayerTouched = number+teamindex*11;
		float pfx=0;
		float pfz=0;
		if(droty!=0)
		{
			setRotY();
		}
		if(kickphase==1)
		{
			if(nsame>0)
			{
				nsame--;
				if(nsame==0)
				{
					roty=Mathf.Atan2((aimx-x),(aimz-z));
				}
				croty = Mathf.Cos (roty);
				sroty = Mathf.Sin (roty);
			}
			else
			{
				roty=Mathf.Atan2((aimx-x),(aimz-z));
			}
			croty = Mathf.Cos (roty);
			sroty = Mathf.Sin (roty);
			pfx=sroty * speed;
			pfz=croty * speed;
			controller.Move ( new Vector3 (pfx,0,pfz));

			if (Vector3.Distance(new Vector3(aimx,0,aimz),base.transform.position) < 0.5f) 
			{
				pfx = 0 - x;
				pfz = (limitz)*direction - z;
				roty = Mathf.Atan2 (pfx, pfz);
				kickphase = 2;
				naction = 250;
				animation.CrossFade ("still");
			}
			else if(Mathf.Abs(x1-player.position.x)+Mathf.Abs(z1-player.position.z)<speed*0.6f && nsame<=0) // when try to set up new direction, choose one turning side at random 
			{
			    roty = roty + (Random.Range (0.0f, 1.0f) > 0.5f ? 1 : -1) * Mathf.PI / 2.0f*1.5f;
				x1 = 0;
				z1 = 0;
				nsame = 35 + ((Mathf.Abs (z) > limitz) ? 15 : 0);
			}
			oldpos=player.position;
		}
		else if(kickphase==2)
		{
			ball.position = new Vector3 (Ball.bfx ,0.2515f , Ball.bfz);
			ball.rigidbody.velocity = Vector3.zero;
			ball.rigidbody.angularVelocity = Vector3.zero;
			naction--;
			if(naction<=0 && GameManager.shoot)
			{
				kickphase=3;
				speed=0.1f;
				animation.CrossFade("run");
				animation["run"].speed=3.7f*speed;
			}
		}
		else if(kickphase==3) // move towards ball
		{
			GameManager.shoot=false;
			ball.position = new Vector3 (Ball.bfx ,0.2515f , Ball.bfz);
			ball.rigidbody.angularVelocity = Vector3.zero;
			ball.rigidbody.velocity = Vector3.zero;
			if( Vector3.Distance(ball.position,base.transform.position)<1.5f)
			{
				foreach(Player playerchoosen in GameManager.team1Players) if(playerchoosen.number!=0) playerchoosen.action = 0; else playerchoosen.afterjump=200;
				foreach(Player playerchoosen in GameManager.team2Players) if(playerchoosen.number!=0) playerchoosen.action = 0; else playerchoosen.afterjump=200;
				GameManager.referees[0].action = 0;
				GameManager.referees[0].naction = 75;

				Player[] team;
				if(teamindex==0) team=GameManager.team1Players;
				else team=GameManager.team2Players;
				
	   			aimx = 0;
				aimz = (limitz - Random.Range (3, 7)) * direction;
				pfx = aimx - ball.position.x;
				pfz = aimz - ball.position.z;
				roty = GameManager.jroty;
				croty = Mathf.Cos (roty);
				sroty = Mathf.Sin (roty);

		   		float pff=0;
	   			float poi = 0;
			   	float poj = 0;
	   			float randz=0;
   				float randx = 0;
	   			
				randz = (limitz)*direction;
				randx = Random.Range (2, 4)*((Random.Range (0.0f, 1.0f) > 0.5f)?1:-1);
				pff = Random.Range (460f, 490f)*kforce;
				shootfy = Random.Range (50f, 130f);
				pff-=shootfy/3;
				broty = GameManager.jroty;
				if(pff>0)
				{
					shootforce = pff;
					roty=broty;
					croty = Mathf.Cos (roty);
					sroty = Mathf.Sin (roty);
				   			
				   	ball.rigidbody.velocity = Vector3.zero;
					float bx = ball.position.x - sroty * 0.9f;
					float bz = ball.position.z - croty * 0.9f;
					player.position = new Vector3 (bx, player.position.y,bz);
				
					shootfx = sroty * pff;
					shootfz = croty * pff;
				   			
				   	action = actionShoot;
				   	animation.CrossFade ("shoot");
							
					nshoot = 20;
				   			
				   	Player refscript;
				   	if(teamindex==0) 
				   		refscript = GameManager.team2Players[0];
					else 
						refscript = GameManager.team1Players[0];
				
	  			   			
			   		Ball.gx1 = poi;
					Ball.gz1 = poj;
					Ball.gx0 = ball.position.x;
					Ball.gz0 = ball.position.z;
					Ball.gfx = poi / ball.position.x;
					Ball.gfz = poj / ball.position.z;
					Ball.gdx = poi - ball.position.x;
					Ball.gdz = poj - ball.position.z;
					Ball.gon=true;
					if(isPassToGoal () && !Ball.hidden)
					{
						if( (direction == 1 && z < refscript.z) || ( direction == -1 && z > refscript.z) ) 
						{
 							refscript.bshootfx = Mathf.Sin (broty) * pff;
							refscript.bshootfz = Mathf.Cos (broty) * pff;
							refscript.stopdone = false;
							refscript.action = actionPrepareStop;
							refscript.nstill = 0;
							refscript.naction = -1;
							Debug.Log("BALL SHOOT GOAL");
						}
					}
				}
			}
			else
			{
				roty=Mathf.Atan2(ball.position.x-x,ball.position.z-z);
				croty = Mathf.Cos (roty);
				sroty = Mathf.Sin (roty);
				pfx=sroty * speed;
				pfz=croty * speed;
				controller.Move ( new Vector3 (pfx,0,pfz));
			}
		}
	}
	
	/// <summary>
	/// Free-kick taker. It walks to the aim, faces the goal centre and waits with the ball pinned,
	/// then runs up. With the kick spot past 17.5 toward the attacked goal it shoots. Otherwise it
	/// kicks about 12 units forward, toward a point when a teammate is near.
	/// </summary>
	protected void freethrowKick()
	{
	
		Ball.lastPlayerTouched = number+teamindex*11;
		float pfx=0;
		float pfz=0;
		if(droty!=0)
		{
			setRotY();
		}
		if(kickphase==1)
		{
			if(nsame>0)
			{
				nsame--;
				if(nsame==0)
				{
					roty=Mathf.Atan2((aimx-x),(aimz-z));
				}
				croty = Mathf.Cos (roty);
				sroty = Mathf.Sin (roty);
			}
			else
			{
				roty=Mathf.Atan2((aimx-x),(aimz-z));
			}
			croty = Mathf.Cos (roty);
			sroty = Mathf.Sin (roty);
			pfx=sroty * speed;
			pfz=croty * speed;
			controller.Move ( new Vector3 (pfx,0,pfz));

			if (Vector3.Distance(new Vector3(aimx,0,aimz),base.transform.position) < 0.5f) 
			{
				pfx = 0 - x;
				pfz = (limitz)*direction - z;
				roty = Mathf.Atan2 (pfx, pfz);
				kickphase = 2;
				// The wait is 400 frames, plus 220 per wall player (Ball.nwall) when the kick spot
				// is past |z| 26.25. Three in the wall give 1060.
				naction = 400 + ((Mathf.Abs (Ball.bfz) > (limitz/2.0f)) ? (Ball.nwall*220) : 0);
				animation.CrossFade ("still");
			}
			else if(Mathf.Abs(x1-x) + Mathf.Abs(z1-z)<0.06f*speed && nsame == 0 && phase!=1) // when try to set up new direction, choose one turning side at random 
			{
			    // Here the stuck threshold is 0.06 times speed, not 0.6 times speed.
			    roty = roty + (Random.Range (0.0f, 1.0f) > 0.5f ? 1 : -1) * Mathf.PI / 2.0f*1.5f;
				x1 = 0;
				z1 = 0;
				nsame = 35 + ((Mathf.Abs (z) > limitz) ? 15 : 0);
			}
			oldpos=player.position;
		}
		else if(kickphase==2)
		{
			ball.position = new Vector3 (Ball.bfx ,0.2515f , Ball.bfz);
			ball.rigidbody.velocity = Vector3.zero;
			ball.rigidbody.angularVelocity = Vector3.zero;
			naction--;
			if(naction<=0)
			{
				kickphase=3;
				speed=0.1f;
				animation.CrossFade("run");
				animation["run"].speed=3.7f*speed;
			}
		}
		else if(kickphase==3) // move towards ball
		{
			ball.position = new Vector3 (Ball.bfx ,0.2515f , Ball.bfz);
			ball.rigidbody.velocity = Vector3.zero;
			ball.rigidbody.angularVelocity = Vector3.zero;
			if(Vector3.Distance(ball.position,base.transform.position)<1.5f)
			{
				foreach(Player playerchoosen in GameManager.team1Players) if(playerchoosen.number!=0) playerchoosen.action = 0; else playerchoosen.afterjump=200;
				foreach(Player playerchoosen in GameManager.team2Players) if(playerchoosen.number!=0) playerchoosen.action = 0; else playerchoosen.afterjump=200;
				GameManager.referees[0].action = 0;
				GameManager.referees[0].naction = 75;
				if((Ball.bfz > 17.5f && direction==1) || (Ball.bfz < -17.5f && direction==-1)) // pass to centre
				{
					Player[] team;
					if(teamindex==0) team=GameManager.team1Players;
					else team=GameManager.team2Players;
					
		   			aimx = 0;
					aimz = (limitz - Random.Range (3, 7)) * direction;
					pfx = aimx - ball.position.x;
					pfz = aimz - ball.position.z;
					roty = Mathf.Atan2 (pfx, pfz);
					croty = Mathf.Cos (roty);
					sroty = Mathf.Sin (roty);

			   		float pff=0;
		   			float poi = 0;
				   	float poj = 0;
		   			float randz=0;
	   				float randx = 0;
	   			
	   				randz = (limitz)*direction;
					// The goal-line target x is ±1 or ±2.
					randx = Random.Range (1, 3)*((Random.Range (0.0f, 1.0f) > 0.5f)?1:-1);
					// Force grows the further out the kick is taken. At |z| = 25 it is 515 +
					// 15.5*12 = 701, before subtracting a third of the 165-180 lift, about 57.
					pff = Random.Range (500f, 530f)*kforce+((40.5f)-Mathf.Abs (z)) * 12*kforce;
					shootfy = Random.Range (165f, 180f);
					pff-=shootfy/3;
					broty = Mathf.Atan2 (randx - ball.position.x, randz - ball.position.z);
				   			
				   	if(pff>0)
				   	{
				   		shootforce = pff;
				   		roty=broty;
						croty = Mathf.Cos (roty);
						sroty = Mathf.Sin (roty);
					   			
					   	ball.rigidbody.velocity = Vector3.zero;
						float bx = ball.position.x - sroty * 0.9f;
						float bz = ball.position.z - croty * 0.9f;
						player.position = new Vector3 (bx, player.position.y,bz);

						shootfx = sroty * pff;
						shootfz = croty * pff;
				   			
				   		action = actionShoot;
				   		animation.CrossFade ("shoot");
							
						nshoot = 20;
				   			
				   		Player refscript;
				   		if(teamindex==0) 
				   			refscript = GameManager.team2Players[0];
						else 
							refscript = GameManager.team1Players[0];
					
	  			   			
			   			Ball.gx1 = poi;
						Ball.gz1 = poj;
						Ball.gx0 = ball.position.x;
						Ball.gz0 = ball.position.z;
						Ball.gfx = poi / ball.position.x;
						Ball.gfz = poj / ball.position.z;
						Ball.gdx = poi - ball.position.x;
						Ball.gdz = poj - ball.position.z;
						Ball.gon=true;
						if(isPassToGoal () && !Ball.hidden)
						{
							if( (direction == 1 && z < refscript.z) || ( direction == -1 && z > refscript.z) ) 
							{
 								refscript.bshootfx = Mathf.Sin (broty) * pff;
								refscript.bshootfz = Mathf.Cos (broty) * pff;
								refscript.stopdone = false;
								refscript.action = actionPrepareStop;
								refscript.nstill = 0;
								refscript.naction = -1;
								Debug.Log("BALL SHOOT GOAL");
							}
						}
					}
				}
				else // pass to oposite
				{
					Player[] team;
					if(teamindex==0) team=GameManager.team1Players;
					else team=GameManager.team2Players;
					
		   			aimx = Random.Range(-10f,10f);
					// The pass goes 12 ahead.
					aimz = z + direction * 12;
					pfx = aimx - ball.position.x;
					pfz = aimz - ball.position.z;
					roty = Mathf.Atan2 (pfx, pfz);
					croty = Mathf.Cos (roty);
					sroty = Mathf.Sin (roty);

					
			   		float pff=0;
		   			float poi = 0;
				   	float poj = 0;
	   				float randz=0;
	   				float randx = 0;
	   				
	   				randz = ball.position.z + direction*12;
	   				// Random point 12 ahead of the ball, with x from -20 to 19.
	   				randx = Random.Range(-20,20);
					pff = 410*kforce + 16 *kforce;
					Player playershoot=null;
					int perms=10;
					// Tries indices 10 down to 1 and takes the first teammate, other than this
					// player, within 28 of that point.
					for(int r=perms;r>0;r--) // at first quickly give once check to find still player relatively close enough
					{
						Player playerchoosen=team[r];
						float dst=Vector3.Distance(playerchoosen.transform.position,new Vector3(randx,0,randz));
						if(dst<28 && playerchoosen.number!=number)
						{
							pfx = playerchoosen.transform.position.x - ball.position.x;
							pfz = playerchoosen.transform.position.z - ball.position.z;
							poi=playerchoosen.transform.position.x;
							poj=playerchoosen.transform.position.z;
							broty = Mathf.Atan2 (pfx, pfz);
							playershoot=playerchoosen;
							nstill=(int)playerchoosen.bdist;
							// Pass force is 410 + 0.4 per unit from the point, followed by the
							// same lift roll and staged reduction as control's passes.
							pff = 410*kforce + dst * 0.4f *kforce;
							shootfy = (pff / 10) * Random.Range (0, 2);
							pff = pff - shootfy * (shootfy > 30 ? 1 : 0) - shootfy * (shootfy > 45 ? 0.6f : 0) - shootfy * (shootfy > 60 ? 0.4f : 0) ;					
							break;
						}
					}
					// With a receiver the ball goes toward (aimx, aimz), a random x up to 10
					// either side and z 12 ahead. The receiver is frozen in action 4.
					if(!(playershoot==null))
					{
						playershoot.animation.CrossFade("still");
						playershoot.nstill=0;
						playershoot.action=4;
						pfx = aimx - ball.position.x;
						pfz = aimz - ball.position.z;
						broty = Mathf.Atan2 (pfx, pfz);
						UnityEngine.Debug.Log("BALL corner TO PLAYER");
						
					}
					else 
					{
						// Without one the ball goes straight at the random point.
						broty = Mathf.Atan2 (randx - ball.position.x, randz - ball.position.z);
					}
			   			
			   		if(pff>0)
			   		{
			   			shootforce = pff;
			   			roty=broty;
						croty = Mathf.Cos (roty);
						sroty = Mathf.Sin (roty);
					   			
					   	ball.rigidbody.velocity = Vector3.zero;
						float bx = ball.position.x - sroty * 0.9f;
						float bz = ball.position.z - croty * 0.9f;
						player.position = new Vector3 (bx, player.position.y,bz);
					
						shootfx = sroty * pff;
						shootfz = croty * pff;
				   			
				   		action = actionShoot;
				   		animation.CrossFade ("shoot");
							
						nshoot = 20;
				   			
				   		Player refscript;
				   		if(teamindex==0) 
				   			refscript = GameManager.team2Players[0];
						else 
							refscript = GameManager.team1Players[0];
			
  			   			
		   				Ball.gx1 = poi;
						Ball.gz1 = poj;
						Ball.gx0 = ball.position.x;
						Ball.gz0 = ball.position.z;
						Ball.gfx = poi / ball.position.x;
						Ball.gfz = poj / ball.position.z;
						Ball.gdx = poi - ball.position.x;
						Ball.gdz = poj - ball.position.z;
						Ball.gon=true;
						if(!(playershoot==null) && playershoot.action!=4)
						{
							playershoot.naction=250;
							playershoot.action=actionGetBall;
							playershoot.pfx=shootfx;
							playershoot.pfz=shootfz;
							playershoot.animation.CrossFade("run");
						}
						if(isPassToGoal () && !Ball.hidden)
						{
							if( (direction == 1 && z < refscript.z) || ( direction == -1 && z > refscript.z) ) 
							{
 								refscript.bshootfx = Mathf.Sin (broty) * pff;
								refscript.bshootfz = Mathf.Cos (broty) * pff;
								refscript.stopdone = false;
								refscript.action = actionPrepareStop;
								refscript.nstill = 0;
								refscript.naction = -1;
								Debug.Log("BALL SHOOT GOAL");
							}
						}
					}
				}
			}
			else
			{
				roty=Mathf.Atan2(ball.position.x-x,ball.position.z-z);
				croty = Mathf.Cos (roty);
				sroty = Mathf.Sin (roty);
				pfx=sroty * speed;
				pfz=croty * speed;
				controller.Move ( new Vector3 (pfx,0,pfz));
			}
		}
	}
	
	/// <summary>
	/// Joystick free kick. The walk is the same as freethrowKick, but during the wait the heading
	/// follows jroty and the run-up starts only after GameManager.shoot. At the ball, jshootforce
	/// above 12 shoots along jroty. Anything else passes to the teammate nearest a probe line along
	/// jroty, or clears at 730 when none qualifies.
	/// </summary>
	protected void hFreethrowKick()
	{
	
		Ball.lastPlayerTouched = number+teamindex*11;
		float pfx=0;
		float pfz=0;
		if(droty!=0)
		{
			setRotY();
		}
		if(kickphase==1)
		{
			if(nsame>0)
			{
				nsame--;
				if(nsame==0)
				{
					roty=Mathf.Atan2((aimx-x),(aimz-z));
				}
				croty = Mathf.Cos (roty);
				sroty = Mathf.Sin (roty);
			}
			else
			{
				roty=Mathf.Atan2((aimx-x),(aimz-z));
			}
			croty = Mathf.Cos (roty);
			sroty = Mathf.Sin (roty);
			pfx=sroty * speed;
			pfz=croty * speed;
			controller.Move ( new Vector3 (pfx,0,pfz));

			if (Vector3.Distance(new Vector3(aimx,0,aimz),base.transform.position) < 0.5f) 
			{
				pfx = 0 - x;
				pfz = (limitz)*direction - z;
				roty = Mathf.Atan2 (pfx, pfz);
				kickphase = 2;
				naction = 400 + ((Mathf.Abs (Ball.bfz) > (limitz/2.0f)) ? (Ball.nwall*220) : 0);
				animation.CrossFade ("still");
			}
			else if(Mathf.Abs(x1-x) + Mathf.Abs(z1-z)<0.06f && speed > 1.2f && nsame == 0 && phase!=1) // when try to set up new direction, choose one turning side at random 
			{
			    roty = roty + (Random.Range (0.0f, 1.0f) > 0.5f ? 1 : -1) * Mathf.PI / 2.0f*1.5f;
				x1 = 0;
				z1 = 0;
				nsame = 35 + ((Mathf.Abs (z) > limitz) ? 15 : 0);
			}
			oldpos=player.position;
		}
		else if(kickphase==2)
		{
			float alldir = GameManager.jroty;
			roty = alldir;
			croty = Mathf.Cos (alldir);
			sroty = Mathf.Sin (alldir);
			ball.position = new Vector3 (Ball.bfx ,0.2515f , Ball.bfz);
			ball.rigidbody.velocity = Vector3.zero;
			ball.rigidbody.angularVelocity = Vector3.zero;
			naction--;
			if(naction<=0&& GameManager.shoot)
			{
				kickphase=3;
				speed=0.1f;
				animation.CrossFade("run");
				animation["run"].speed=3.7f*speed;
			}
		}
		else if(kickphase==3) // move towards ball
		{
			ball.position = new Vector3 (Ball.bfx ,0.2515f , Ball.bfz);
			ball.rigidbody.velocity = Vector3.zero;
			ball.rigidbody.angularVelocity = Vector3.zero;
			if(Vector3.Distance(ball.position,base.transform.position)<1.5f)
			{
				GameManager.shoot=false;
				foreach(Player playerchoosen in GameManager.team1Players) if(playerchoosen.number!=0) playerchoosen.action = 0; else playerchoosen.afterjump=200;
				foreach(Player playerchoosen in GameManager.team2Players) if(playerchoosen.number!=0) playerchoosen.action = 0; else playerchoosen.afterjump=200;
				GameManager.referees[0].action = 0;
				GameManager.referees[0].naction = 75;
				if(GameManager.jshootforce>12) // shoot
				{
					Player[] team;
					
					if(teamindex==0) team=GameManager.team1Players;
					else team=GameManager.team2Players;
						
				   	aimx = 0;
					aimz = (limitz - Random.Range (3, 7)) * direction;
					pfx = aimx - ball.position.x;
					pfz = aimz - ball.position.z;
					roty = Mathf.Atan2 (pfx, pfz);
					croty = Mathf.Cos (roty);
					sroty = Mathf.Sin (roty);
		
			   		float pff=0;
		   			float poi = 0;
				   	float poj = 0;
		   			float randz=0;
	   				float randx = 0;
	   			
	   				randz = (limitz)*direction;
					randx = Random.Range (1, 3)*((Random.Range (0.0f, 1.0f) > 0.5f)?1:-1);
					pff = Random.Range (500f, 530f)*kforce+((40.5f)-Mathf.Abs (z)) * 12*kforce;
					shootfy = Random.Range (165f, 180f);
					pff-=shootfy/3;
					broty=GameManager.jroty;
				   	if(pff>0)
				   	{
				   		shootforce = pff;
				   		roty=broty;
						croty = Mathf.Cos (roty);
						sroty = Mathf.Sin (roty);
					   			
					   	ball.rigidbody.velocity = Vector3.zero;
						float bx = ball.position.x - sroty * 0.9f;
						float bz = ball.position.z - croty * 0.9f;
						player.position = new Vector3 (bx, player.position.y,bz);

						shootfx = sroty * pff;
						shootfz = croty * pff;
				   			
				   		action = actionShoot;
				   		animation.CrossFade ("shoot");
							
						nshoot = 20;
				   			
				   		Player refscript;
				   		if(teamindex==0) 
				   			refscript = GameManager.team2Players[0];
						else 
							refscript = GameManager.team1Players[0];
					
	  			   			
			   			Ball.gx1 = poi;
						Ball.gz1 = poj;
						Ball.gx0 = ball.position.x;
						Ball.gz0 = ball.position.z;
						Ball.gfx = poi / ball.position.x;
						Ball.gfz = poj / ball.position.z;
						Ball.gdx = poi - ball.position.x;
						Ball.gdz = poj - ball.position.z;
						Ball.gon=true;
						if(isPassToGoal () && !Ball.hidden)
						{
							if( (direction == 1 && z < refscript.z) || ( direction == -1 && z > refscript.z) ) 
							{
 								refscript.bshootfx = Mathf.Sin (broty) * pff;
								refscript.bshootfz = Mathf.Cos (broty) * pff;
								refscript.stopdone = false;
								refscript.action = actionPrepareStop;
								refscript.nstill = 0;
								refscript.naction = -1;
								Debug.Log("BALL SHOOT GOAL");
							}
						}
					}
				} 
				else // pass
				{
					float pf=0;
		   			float poi = 0;
				   	float poj = 0;

					Player playershoot=null;
					Player[] players;
					if(teamindex==0) players=GameManager.team1Players;
					else players=GameManager.team2Players;

					GameManager.shoot=false;
					float alldir = GameManager.jroty;
					roty=alldir;
					croty = Mathf.Cos (alldir);
					sroty = Mathf.Sin (alldir);
					float mindist=100;// initial large value
					float step=1;
					// The probe starts 8 ahead beyond |z| 17.5, otherwise 5. Each round adds
					// 4*step and step grows by 0.5.
					float bx=x+((Mathf.Abs (z) > 17.5f)?8:5)*step*sroty;
					float bz=z+((Mathf.Abs (z) > 17.5f)?8:5)*step*croty;
					for(int r=0;r<4;r++)
					{
						bx+=4*step*sroty;
						bz+=4*step*croty;
						// Acceptance compares squared distance with 70*step²*1.5. mindist starts
						// at 100 in the same squared units, so no teammate further than 10 from a
						// probe point is taken. In round 1 the limit is 105, so the 100 cap
						// already binds.
						float sstep=step*step*1.5f;
						foreach(Player playerchoosen in players)
						{
							if(playerchoosen.number!=number && playerchoosen.number<11)
							{
								float dst= Vector3.SqrMagnitude(playerchoosen.transform.position-new Vector3(bx,0,bz));
								if(dst<70f*sstep && dst<mindist)
								{
									mindist=dst;
									playershoot=playerchoosen;
									poi=playershoot.transform.position.x;
									poj=playershoot.transform.position.z;			   		
									// The path fields are rewritten on every improvement, so the
									// last write belongs to the chosen teammate.
									Ball.gx1 = poi;
									Ball.gz1 = poj;
									Ball.gx0 = ball.position.x;
									Ball.gz0 = ball.position.z;
									Ball.gfx = poi / ball.position.x;
									Ball.gfz = poj / ball.position.z;
									Ball.gdx = poi - ball.position.x;
									Ball.gdz = poj - ball.position.z;
									Ball.gon=true;
								}
							}
						}
						step+=0.5f;
					}
					if(!(playershoot==null))
					{
						UnityEngine.Debug.Log(" H PASSS");
						pfx = playershoot.transform.position.x - ball.position.x;
						pfz = playershoot.transform.position.z - ball.position.z;
						broty = Mathf.Atan2 (pfx, pfz);
						// Force is 530 + 12 per unit of distance, as in hcontrol.
						pf = 530*kforce + Vector3.Distance(playershoot.transform.position,base.transform.position)*12*kforce;
						nstill=(int)playershoot.bdist;
						shootfy =UnityEngine.Random.Range(50,80);
						playershoot.animation.CrossFade("still");
						// The receiver waits still for twice its whole bdist in frames, in action
						// 4.
						playershoot.nstill=(int)playershoot.bdist*2;
						playershoot.action=4;
					}
					else
					{
						UnityEngine.Debug.Log(" H PASSS DEGAGE");
						broty = GameManager.jroty;
						croty = Mathf.Cos (broty);
						sroty = Mathf.Sin (broty);
						pf = 730*kforce;
						shootfy=UnityEngine.Random.Range(45,90);
					}
					if(pf>0)
					{
						shootforce = pf;
						roty=broty;
						croty = Mathf.Cos (roty);
						sroty = Mathf.Sin (roty);
					   			
					   	ball.rigidbody.velocity = Vector3.zero;
						bx = ball.position.x - sroty * 0.9f;
						bz = ball.position.z - croty * 0.9f;
						player.position = new Vector3 (bx, player.position.y,bz);

	
						shootfx = sroty * pf;
						shootfz = croty * pf;
			   			
			   			action = actionShoot;
			   			animation.CrossFade ("shoot");
								
						nshoot = 20;
			   			
			   			Player refscript;
			   			if(teamindex==0) 
			   				refscript = GameManager.team2Players[0];
						else 
							refscript = GameManager.team1Players[0];
			
						if(!(playershoot==null) && playershoot.action!=4)
						{
							playershoot.naction=250;
							playershoot.action=actionGetBall;
							playershoot.pfx=shootfx;
							playershoot.pfz=shootfz;
							playershoot.animation.CrossFade("run");
						}
						if(isPassToGoal () && !Ball.hidden)
						{
							if( (direction == 1 && z < refscript.z) || ( direction == -1 && z > refscript.z) ) 
							{
 								refscript.bshootfx = Mathf.Sin (broty) * pf;
								refscript.bshootfz = Mathf.Cos (broty) * pf;
								refscript.stopdone = false;
								refscript.action = actionPrepareStop;
								refscript.nstill = 0;
								refscript.naction = -1;
								Debug.Log("BALL SHOOT GOAL");
							}
						}
					}
				}
			}
			else
			{
				roty=Mathf.Atan2(ball.position.x-x,ball.position.z-z);
				croty = Mathf.Cos (roty);
				sroty = Mathf.Sin (roty);
				pfx=sroty * speed;
				pfz=croty * speed;
				controller.Move ( new Vector3 (pfx,0,pfz));
			}
		}
	}

	/// <summary>
	/// Positions a player for a six-metre restart. Holds and stuck turns work as in sidekick.
	/// Within 1 of the aim it stops in action -1 facing the ball.
	/// </summary>
	protected void sixmetre()
	{
		if(droty!=0)
		{
			setRotY();
		}
		if(nsame>0)
		{
			nsame--;
			if(nsame==0)
			{
				roty=Mathf.Atan2((aimx-x),(aimz-z));
			}
			croty = Mathf.Cos (roty);
			sroty = Mathf.Sin (roty);
		}
		else
		{
			roty=Mathf.Atan2((aimx-x),(aimz-z));
		}
		croty = Mathf.Cos (roty);
		sroty = Mathf.Sin (roty);
		float pfx=sroty * speed;
		float pfz=croty * speed;

		controller.Move ( new Vector3 (pfx,0,pfz));

		if(Mathf.Abs(x1-player.position.x)+Mathf.Abs(z1-player.position.z)<speed*0.6f && nsame<=0) // when try to set up new direction, choose one turning side at random 
		{
		    roty = roty + (Random.Range (0.0f, 1.0f) > 0.5f ? 1 : -1) * Mathf.PI / 2.0f*1.5f;
			x1 = 0;
			z1 = 0;
			nsame = 35 + ((Mathf.Abs (z) > limitz) ? 15 : 0);
		}

		if (Vector3.Distance(new Vector3(aimx,0,aimz),base.transform.position) < 1f) 
		{
			action = -1;
			pfx = ball.position.x - x;
			pfz = ball.position.z - z;
			roty = Mathf.Atan2 (pfx, pfz);
			animation.CrossFade ("still");
		}
		float aimdist = Vector3.Distance(new Vector3(aimx, 0, aimz), base.transform.position);

		if (aimdist < 3f && aimdist > 1f) {
			animation.CrossFade ("walk");
			speed = Random.Range (0.03f, 0.08f)*kspeed;
			animation["walk"].speed = 15f * speed;
		}
	}
	
	/// <summary>
	/// Six-metre kick. The taker walks to the aim and waits 250 frames with the ball pinned at (±8,
	/// -47*direction) on the ball's current side. It then runs at the ball at 0.2 and kicks within
	/// 1.5. kickphase 4 marks the kick as taken.
	/// </summary>
	protected void sixmetreKick()
	{
		if(droty!=0)
		{
			setRotY();
		}
		float pfx=0;
		float pfz=0;
		float bx=0;
		float bz=0;
		
		if(kickphase==1)
		{
			if(nsame>0)
			{
				nsame--;
				if(nsame==0)
				{
					roty=Mathf.Atan2((aimx-x),(aimz-z));
				}
				croty = Mathf.Cos (roty);
				sroty = Mathf.Sin (roty);
			}
			else
			{
				roty=Mathf.Atan2((aimx-x),(aimz-z));
			}
			croty = Mathf.Cos (roty);
			sroty = Mathf.Sin (roty);
			pfx=sroty * speed;
			pfz=croty * speed;
			controller.Move ( new Vector3 (pfx,0,pfz));

			if (Vector3.Distance(new Vector3(aimx,0,aimz),base.transform.position) < 0.5f) 
			{
				pfx = ball.position.x - x;
				pfz = ball.position.z - z;
				roty = Mathf.Atan2 (pfx, pfz);
				kickphase = 2;
				naction = 250;
				animation.CrossFade ("still");
			}
			else if(Mathf.Abs(x1-player.position.x)+Mathf.Abs(z1-player.position.z)<speed*0.6f && nsame<=0) // when try to set up new direction, choose one turning side at random 
			{
			    roty = roty + (Random.Range (0.0f, 1.0f) > 0.5f ? 1 : -1) * Mathf.PI / 2.0f*1.5f;
				x1 = 0;
				z1 = 0;
				nsame = 35 + ((Mathf.Abs (z) > limitz) ? 15 : 0);
			}
			oldpos=player.position;
		}
		else if(kickphase==2)
		{
			bx = 8* ((ball.position.x>0)?1:-1) ;
			bz = -47 * direction;
			ball.position = new Vector3 (bx,0.2515f , bz);
			ball.rigidbody.velocity = Vector3.zero;
			ball.rigidbody.angularVelocity = Vector3.zero;
			naction--;
			if(naction<=0)
			{
				kickphase=3;
				speed=0.1f;
				animation.CrossFade("run");
				animation["run"].speed=3.7f*speed;
			}
		}
		else if(kickphase>=3) // move towards ball
		{
			ball.rigidbody.velocity = Vector3.zero;
			ball.rigidbody.angularVelocity = Vector3.zero;
			bx = 8* ((ball.position.x>0)?1:-1) ;
			bz = -47 * direction;
			if( Vector3.Distance(ball.position,base.transform.position)<1.5f)
			{
				kickphase=4;
				// Everyone not in actionKick6metre drops to action 0; the referee is not reset in
				// this method.
				foreach(Player playerchoosen in GameManager.team1Players) if(playerchoosen.action != actionKick6metre) playerchoosen.action = 0;
				foreach(Player playerchoosen in GameManager.team2Players) if(playerchoosen.action != actionKick6metre) playerchoosen.action = 0;

				Player[] team;
				if(teamindex==0) team=GameManager.team1Players;
				else team=GameManager.team2Players;
				
	   			aimx = 0;
				aimz = (limitz - Random.Range (3, 7))* direction;
				pfx = aimx - ball.position.x;
				pfz = aimz - ball.position.z;
				roty = Mathf.Atan2 (pfx, pfz);
				croty = Mathf.Cos (roty);
				sroty = Mathf.Sin (roty);

		   		float pff=0;
	   			float poi = 0;
			   	float poj = 0;
	   			float randz=0;
   				float randx = 0;
	   			
				// Random landing point with z between 14*direction and 36*direction and integer x
				// from -16 to 15.
				randz = Random.Range(36*direction,14*direction);
				randx = Random.Range (-16, 16);
				
				Player playershoot=null;
				int perms=Random.Range(6,10);
				for(int r=perms;r>4;r--) // at first quickly give once check to find still player relatively close enough
				{
					Player playerchoosen=team[r];
					float dst=Vector3.Distance(playerchoosen.transform.position,new Vector3(randx,0,randz));
					if(dst<4 && Random.Range(0.0f,1.0f)>0.25f && playerchoosen.number!=number)
					{
						pfx = playerchoosen.transform.position.x - ball.position.x;
						pfz = playerchoosen.transform.position.z - ball.position.z;
						poi=playerchoosen.transform.position.x;
						poj=playerchoosen.transform.position.z;
						broty = Mathf.Atan2 (pfx, pfz);
						playershoot=playerchoosen;
						nstill=(int)playerchoosen.bdist;
						break;
					}
				}
				// Force is 400-430 minus a third of the 80-100 lift.
				pff = Random.Range (400f, 430f)*kforce;
				shootfy = Random.Range (80f, 100f);
				pff-=shootfy/3;
				// A found receiver is used only on a 12-in-23 roll. Otherwise the kick heads for
				// the random point, measured from the player's position.
				if(!(playershoot==null) && Random.Range(0,23)<12)
				{
					playershoot.animation.CrossFade("still");
					playershoot.nstill=0;
					playershoot.action=4;
					pfx = aimx - ball.position.x;
					pfz = aimz - ball.position.z;
					broty = Mathf.Atan2 (pfx, pfz);
					UnityEngine.Debug.Log("BALL corner TO PLAYER");
					
				}
				else 
				{
					broty = Mathf.Atan2 (randx - x, randz - z);
				}
			   			
			   	roty=broty;
				croty = Mathf.Cos (roty);
				sroty = Mathf.Sin (roty);
			   				 
				// The taker is placed 0.9 behind the ball; shoot applies the force later, when
				// nshoot reaches 7.
				bx = ball.position.x - sroty * 0.9f;
				bz = ball.position.z - croty * 0.9f;
				player.position = new Vector3 (bx, player.position.y,bz);
			
				shootfx = sroty * pff;
				shootfz = croty * pff;
			   			
			   	action = actionShoot;
			   	animation.CrossFade ("shoot");
						
				nshoot = 20;
			   			
			   	Player refscript;
			   	if(teamindex==0) 
			   		refscript = GameManager.team2Players[0];
				else 
					refscript = GameManager.team1Players[0];
  			   			
		   		Ball.gx1 = poi;
				Ball.gz1 = poj;
				Ball.gx0 = ball.position.x;
				Ball.gz0 = ball.position.z;
				Ball.gfx = poi / ball.position.x;
				Ball.gfz = poj / ball.position.z;
				Ball.gdx = poi - ball.position.x;
				Ball.gdz = poj - ball.position.z;
				Ball.gon=true;
				if(!(playershoot==null) && playershoot.action!=4)
				{
					playershoot.naction=250;
					playershoot.action=actionGetBall;
					playershoot.pfx=shootfx;
					playershoot.pfz=shootfz;
					playershoot.animation.CrossFade("run");
				}
			}
			else
			{
				roty=Mathf.Atan2(ball.position.x-x,ball.position.z-z);
				croty = Mathf.Cos (roty);
				sroty = Mathf.Sin (roty);
				speed=0.2f;// increased speed to reach to ref throw
				pfx=sroty * speed;
				pfz=croty * speed;
				controller.Move ( new Vector3 (pfx,0,pfz));
			}
		}
	}
	
	/// <summary>
	/// Walks a player toward its spot for the sidekick restart, with the same steps as sixmetre:
	/// hold or re-aim, move, stuck turn, stop within 1 facing the ball.
	/// </summary>
	protected void sidekick()
	{
		if(droty!=0)
		{
			setRotY();
		}
		if(nsame>0)
		{
			nsame--;
			if(nsame==0)
			{
				roty=Mathf.Atan2((aimx-x),(aimz-z));
			}
			croty = Mathf.Cos (roty);
			sroty = Mathf.Sin (roty);
		}
		else
		{
			roty=Mathf.Atan2((aimx-x),(aimz-z));
		}
		croty = Mathf.Cos (roty);
		sroty = Mathf.Sin (roty);
		float pfx=sroty * speed;
		float pfz=croty * speed;
		controller.Move ( new Vector3 (pfx,0,pfz));

		if(Mathf.Abs(x1-player.position.x)+Mathf.Abs(z1-player.position.z)<speed*0.6f && nsame<=0) // when try to set up new direction, choose one turning side at random 
		{
		    roty = roty + (Random.Range (0.0f, 1.0f) > 0.5f ? 1 : -1) * Mathf.PI / 2.0f*1.5f;
			x1 = 0;
			z1 = 0;
			nsame = 35 + ((Mathf.Abs (z) > limitz) ? 15 : 0);
		}

		if (Vector3.Distance(new Vector3(aimx,0,aimz),base.transform.position) < 1f) 
		{
			action = -1;
			pfx = ball.position.x - x;
			pfz = ball.position.z - z;
			roty = Mathf.Atan2 (pfx, pfz);
			animation.CrossFade ("still");
		}
		float aimdist = Vector3.Distance(new Vector3(aimx, 0, aimz), base.transform.position);

		if (aimdist < 3f && aimdist > 1f) {
			animation.CrossFade ("walk");
			speed = Random.Range (0.03f, 0.08f)*kspeed;
			animation["walk"].speed = 15f * speed;
		}
	}
	
	/// <summary>
	/// Sidekick taker in three stages. Stage 1 walks until within 0.8 of aimx in x alone, then
	/// hides the real ball at y = -1, shows the hand bone and faces inward. Stage 2 holds the pose:
	/// a controlled team aims with jroty and starts on GameManager.shooting, while the AI re-rolls
	/// its heading every 40 frames and starts when naction, 150-249, runs out. Stage 3 calls
	/// sendkickball after 30 frames.
	/// </summary>
	protected void sidekickKick() // that's the hard part to adjust controlled and not
	{
	
		if(teamindex == GameManager.teamcontrolled)
		{
			// While its team is the controlled one, MarkScript.target follows this player.
			MarkScript.target = ((Component)player).transform;
		}
		if(droty!=0)
		{
			setRotY();
		}
		if(kickphase==1)
		{
			if(nsame>0)
			{
				nsame--;
				if(nsame==0)
				{
					roty=Mathf.Atan2((aimx-x),(aimz-z));
				}
				croty = Mathf.Cos (roty);
				sroty = Mathf.Sin (roty);
			}
			else
			{
				roty=Mathf.Atan2((aimx-x),(aimz-z));
			}
			croty = Mathf.Cos (roty);
			sroty = Mathf.Sin (roty);
			float pfx=sroty * speed;
			float pfz=croty * speed;
			controller.Move ( new Vector3 (pfx,0,pfz));

			if(Mathf.Abs(x1-player.position.x)+Mathf.Abs(z1-player.position.z)<speed*0.6f && nsame<=0) // when try to set up new direction, choose one turning side at random 
			{
			    roty = roty + (Random.Range (0.0f, 1.0f) > 0.5f ? 1 : -1) * Mathf.PI / 2.0f*1.5f;
				x1 = 0;
				z1 = 0;
				nsame = 35 + ((Mathf.Abs (z) > limitz) ? 15 : 0);
			}

			if (Mathf.Abs(aimx-x)<0.8f) 
			{
				pfx = ball.position.x - x;
				pfz = ball.position.z - z;
				roty = Mathf.Atan2 (pfx, pfz);
				kickphase = 2;
				naction = 150 + Random.Range(0,100);
				float bx=0;
				float bz=0;
				if(x<0)
				roty=Mathf.PI/2.0f+Random.Range (-Mathf.PI/3.0f, Mathf.PI/3.0f);
				if(x>0)
				roty=-Mathf.PI/2.0f+Random.Range (-Mathf.PI/3.0f, Mathf.PI/3.0f);
				speed=0;
				action = 0;
				((Component)playerBall).renderer.enabled =true;
				kickphase=2;
				action = actionKickSidekick;
				speed=0;
				animation.CrossFade ("stillsidethrow");
				// The position snaps back to the stored (x, y, z).
				transform.position = new Vector3(x,y,z);
				Ball.hidden = true;
				((Component)ball).renderer.enabled= false;
				ball.position = new Vector3 (x, -1, z);
			}
			else if(Mathf.Abs(x1-x) + Mathf.Abs(z1-z)<0.06f && speed > 1.2f && nsame == 0 && phase!=1) // when try to set up new direction, choose one turning side at random 
			{
			    roty = roty + (Random.Range (0.0f, 1.0f) > 0.5f ? 1 : -1) * Mathf.PI / 2.0f;
				x1 = 0;
				z1 = 0;
				nsame = 35;
			}
		}
		else if(kickphase==2)
		{
			base.animation.CrossFade ("stillsidethrow");
			naction--;
			ball.position = new Vector3 (x, -1, z);
    		if(GameManager.teamcontrolled == teamindex)
    		{
				float alldir = GameManager.walkAngle;
				roty=GameManager.jroty;
				if(x<0)
				{
					// On x < 0, a walkAngle above 80 or below -80 is replaced by a fixed heading.
					// Otherwise a walkAngle strictly between -100 and 0, or between 0 and 100, is
					// replaced. Every fixed heading has an x component pointing toward x = 0.
					if(alldir>80.0f)
						roty=2.7488937f;
					else if(alldir<-80.0f)
						roty=0.3926991f;
				}
				else if(alldir>-100.0f && alldir<0.0f)
					roty=-0.3926991f;
				else if(alldir<100.0f && alldir>0.0f)
					roty=-2.7488937f;
			}
			else if(naction%40==0)
			{
				if(x<0)
				roty=Mathf.PI/2.0f+Random.Range (-Mathf.PI/3.0f, Mathf.PI/3.0f);
				if(x>0)
				roty=-Mathf.PI/2.0f+Random.Range (-Mathf.PI/3.0f, Mathf.PI/3.0f);
			}
			// A controlled team starts the throw on GameManager.shooting, and the AI starts when
			// naction runs out; the clip then plays at quarter speed for 30 frames.
			if((GameManager.teamcontrolled == teamindex && GameManager.shooting) || (GameManager.teamcontrolled != teamindex && naction<=0))
			{
				kickphase=3;
				speed=0.1f;
				animation.CrossFade("sidethrow");
				animation["sidethrow"].speed=0.25f;
				naction=30;
			}
		}
		else if(kickphase==3)
		{
			naction--;
			if(naction<=0)
			{
				sendkickball();
			}
		}
	
	}
	
	/// <summary>
	/// Releases the sidekick ball. A controlled team picks the teammate nearest a probe line along
	/// jroty. The AI draws random indices 1-9 until one is not Ball.kicknumber and has bdist over
	/// 25. The first 11 players of each team return to phasePlay with action 0. The ball reappears
	/// 2.4 ahead of and 1.4 above the taker and is pushed at once with twice the computed force.
	/// </summary>
	private void sendkickball() {
		GameManager.referees[0].action = 0;
		GameManager.shooting=false;
		GameManager.shoot=false;

		float poi = 0;
		float poj = 0;
		float px = 0;
		float pfz = 0;
		Player[] team;
		if(teamindex==0) team=GameManager.team1Players;
		else team=GameManager.team2Players;
		
		float pff=0;
		Player playershoot=null;
		
		
		if(GameManager.teamcontrolled == teamindex)
		{
			float alldir = GameManager.jroty;
			broty = alldir;
			
			croty = Mathf.Cos (alldir);
			sroty = Mathf.Sin (alldir);

			float mindist=100;
			// The probe starts 2.1 ahead (3 times 0.7). In round 0 the limit of 70*0.49*1.5, about
			// 51, accepts teammates within about 7.2 units. From round 1 the starting minimum of
			// 100 is the smaller bound, so the radius is 10.
			float step=0.7f;
			float bx=x+3*step*sroty;
			float bz=z+3*step*croty;
			for(int r=0;r<4;r++)
			{
				bx+=4*step*sroty;
				bz+=4*step*croty;
				float sstep=step*step*1.5f;
				foreach(Player playerchoosen in team)
				{
					if(playerchoosen.number!=number && playerchoosen.number<11)
					{
						float mag=Vector3.SqrMagnitude(playerchoosen.transform.position-new Vector3(bx,0.0f,bz));
						if(mag<70f*sstep && mag<mindist)
						{
							mindist=mag;
							px = playerchoosen.transform.position.x - ball.position.x;
							pfz = playerchoosen.transform.position.z - ball.position.z;
							poi=playerchoosen.transform.position.x;
							poj=playerchoosen.transform.position.z;
							Ball.gon=false;
							
  			   				broty = Mathf.Atan2 (px, pfz);
							float dtt=Mathf.Sqrt(playerchoosen.bdist);
							// Force is 230 + 4*sqrt(bdist), capped at 260: bdist 100 gives 270,
							// which is capped, and bdist 25 gives 250. The lift is 30-32 plus
							// 0.8*sqrt(bdist).
							pff = 230*kforce + dtt*4*kforce;
							if(pff > 260*kforce) 
							pff=260*kforce;
							shootfy = Random.Range (30, 33)+dtt*0.8f;
							playershoot=playerchoosen;
						}
					}
				}
				step+=0.5f;
			}
		}
		else // auto control
		{
			int rp= 1 + (int)Mathf.Floor (Random.Range (0.0f, 7.99f));
			// Needs at least one of indices 1-9 to qualify, because this loop repeats until one
			// does.
			while(playershoot== null)
			{
			    Player playerchoosen=team[Random.Range(1,10)]; // random shoulder the ball
				if(playerchoosen.number!=Ball.kicknumber && playerchoosen.bdist > 25) // if not who gave last touch
				{
					px = playerchoosen.transform.position.x - ball.position.x;
					pfz = playerchoosen.transform.position.z - ball.position.z;
					poi=playerchoosen.transform.position.x;
					poj=playerchoosen.transform.position.z;
					Ball.gon=false;
					
  			   		broty = Mathf.Atan2 (px, pfz);
					float dtt=Mathf.Sqrt(playerchoosen.bdist);
					pff = 230*kforce + dtt*4*kforce;
					if(pff > 260*kforce) 
					pff=260*kforce;
					shootfy = Random.Range (30, 33)+dtt*0.8f;
					playershoot=playerchoosen;
					playershoot.nsame=(int)dtt*4;
					nstill=(int)dtt*10;
					UnityEngine.Debug.Log("sidekick to player:"+rp+ " force:"+pff + " bdist:"+playerchoosen.bdist + " sqrt:"+Mathf.Sqrt(playerchoosen.bdist));
					break;
				}
			}
		}
		// Ends the restart for the first 11 players of both teams at once.
		for(int rr=0;rr<11;rr++)
				{
			    	GameManager.team1Players[rr].phase = phasePlay;
				 	GameManager.team2Players[rr].phase = phasePlay;
			    	GameManager.team1Players[rr].action = 0;
				 	GameManager.team2Players[rr].action = 0;
				}
		roty=broty;
		   			 			
		float bbx = x + Mathf.Sin(broty) * 2.4f;
		float bbz = z + Mathf.Cos(broty) * 2.4f;
		ball.position = new Vector3 (bbx, player.position.y+1.4f,bbz);
	
		shootfx = Mathf.Sin (roty) * pff;
		shootfz = Mathf.Cos (roty) * pff;
		if(!(playershoot==null))
		{
			playershoot.naction=250;
			playershoot.action=actionGetBall;
			playershoot.pfx=shootfx;
			playershoot.pfz=shootfz;
		    playershoot.animation.CrossFade("run");
		}
		else // "shoot"
		{
			// Without a receiver the kick uses the full 260 force and a lift of 38-40.
			pff=260*kforce;
			shootfx = Mathf.Sin (roty) * pff;
			shootfz = Mathf.Cos (roty) * pff;
			shootfy = Random.Range (30, 33)+8;
			nstill=30;
			Ball.gon=false;
		}
		   			
	   	nshoot = 20;
	   			
	   			
		((Component)ball).renderer.enabled= true;
		Ball.hidden = false;
		((Component)ball).rigidbody.isKinematic = false;
		ball.rigidbody.velocity = new Vector3 (0.0f, 0.0f, 0.0f);
		ball.rigidbody.AddForce (shootfx*2.0f, shootfy*2.0f, shootfz*2.0f);
		
			
		((Component)playerBall).renderer.enabled=false;
		// The repeated assignments leave the taker with action 0, naction 10, speed 0 and the
		// still clip.
		speed=0;
		action = 0;
		
		naction = 0;
		action = 0;
		naction = 10;
		speed=0;
		animation.CrossFade ("still");
		Ball.action=actionRun;
	}
	
	
	
	/// <summary>
	/// Chases a passed or loose ball. The heading re-aims at the ball when naction is above 247 or
	/// a multiple of 50. Within 2.5 the player takes the ball into actionControl. If the next step
	/// would carry it further from the ball, it gives up with action 0 and update set.
	/// </summary>
	protected void getball()
	{
	    if(naction>247 || naction%50==0)
	    {
			roty=Mathf.Atan2((ball.position.x-x),(ball.position.z-z));
			speed = 0.18f*kspeed;
			animation["run"].speed = 3.7f * speed;
			croty = Mathf.Cos (roty);
			sroty = Mathf.Sin (roty);
		}
		
		float pfx=sroty*speed;
		float pfz=croty*speed;
		controller.Move ( new Vector3 (pfx,0,pfz));
	
		if(nsame>0)
		{
			nsame--;
			if(nsame==0)
			{
				roty=Mathf.Atan2((aimx-x),(aimz-z));
			}
			croty = Mathf.Cos (roty);
			sroty = Mathf.Sin (roty);
		}
		else if(!Ball.hidden)
		{
			// The stuck turn and pickup test match run's, with a 2.0 pickup radius and without the
			// neutral state 0 among the accepted opponent states. The turn also makes one extra
			// Move along the new heading.
			if(Mathf.Abs(x1-player.position.x)+Mathf.Abs(z1-player.position.z)<speed*0.6f && nsame<=0) // when try to set up new direction, choose one turning side at random 
			{
	  	   		roty = roty + (Random.Range (0.0f, 1.0f) > 0.5f ? 1 : -1) * Mathf.PI / 2.0f*1.5f;
		    	if(roty>Mathf.PI)
		    		roty-=2.0f*Mathf.PI;
				croty = Mathf.Cos (roty);
				sroty = Mathf.Sin (roty);
				droty=0;
				x1 = 0;
				z1 = 0;
				nsame = 25 + ((Mathf.Abs (z) > limitz) ? 25 : 0);
				
				CollisionFlags colFlags = controller.Move ( new Vector3 (sroty*speed,0,croty*speed)); // to stop audomatically when reaching a collision

				Player refscript=null;
				if(teamindex==0)
					refscript = GameManager.team2Players[GameManager.closer[1]];
				else
					refscript = GameManager.team1Players[GameManager.closer[0]];
				
				if(Ball.hidden==false)
				{
					if(refscript.action==actionControl || refscript.action==actionRun || refscript.action==actionGetBall || refscript.action == actionReprise )
					{
						if( Vector3.Distance(ball.position,player.position)<2f && number>1 && number<11)
						{
							nballtouched=5;
							if(Ball.nholded>0) // friend only
								return;
							if(action==actionTacle || action == actionStand || action == actionFall ) // friend and enemy
							{
								if(Ball.holded==(number+teamindex*11)) // same player: no reset
								{
									Ball.nholded=0;
									return;
								}
							}
							Ball.holded=(number+teamindex*11);
							if(Ball.nholded<=0)
								Ball.nholded=20;
								
							foreach(Player f in GameManager.team1Players) if(f.action == actionControl ) f.action = 0;
							foreach(Player f in GameManager.team2Players) if(f.action == actionControl ) f.action = 0;
							action=actionControl;
							naction=0;
				
							float bx = x + sroty * 1f;
							float bz = z + croty * 1f;
							float by = ball.position.y;
							ball.rigidbody.velocity = Vector3.zero;
							ball.position = new Vector3 (bx, by, bz);

							animation.CrossFade ("run");
							speed = Random.Range (0.14f, 0.18f)*kspeed*0.85f;
							animation["run"].speed = 3.7f * speed;
						}
					}
				}
			}
		}
		// Unlike the test above, this takeover has no number range or nholded guard. Any player
		// within 2.5 becomes the holder, except a tackling, standing or falling holder, who only
		// clears nholded.
		if (Vector3.Distance (ball.position, player.position) < 2.5f) {
			nballtouched=5;
			
			if(action==actionTacle || action == actionStand || action == actionFall)
			{
				if(Ball.holded==(number+teamindex*11))
				{
					Ball.nholded=0;
					return;
				}
			}
			Ball.holded=(number+teamindex*11);
			if(Ball.nholded<=0)
				Ball.nholded=20;
			foreach(Player f in GameManager.team1Players) if(f.action == actionControl ) f.action = 0;
			foreach(Player f in GameManager.team2Players) if(f.action == actionControl ) f.action = 0;
			action=actionControl;
			naction=0;
			float bx = x + sroty * 1f;
			float bz = z + croty * 1f;
			float by = ball.position.y;
			ball.rigidbody.velocity = Vector3.zero;
			ball.position = new Vector3 (bx, by, bz);

			animation.CrossFade ("run");
			speed = Random.Range (0.14f, 0.18f)*kspeed*0.85f;
			animation["run"].speed = 3.7f * speed;
		} // keep ball with player

		// The chase ends when one more step along the current pfx and pfz would increase the
		// distance to the ball. Example: with the ball 1 behind and a step of 0.18 forward, 1.18
		// is more than 1, so the chase ends.
		if(Vector3.Distance(new Vector3(player.position.x + pfx,0,player.position.z + pfz),ball.position) >  Vector3.Distance(new Vector3(player.position.x,0,player.position.z),ball.position))
		{
			action=0;
			nstill=0;
			update=true;
		}
	
		if (x < -limitx2 && nsame == 0) { // when encounter an outer limit, set up new direction, prohibits go beyond
			roty = Mathf.PI / 2.0f + Random.Range (-Mathf.PI / 8.0f, Mathf.PI / 8.0f);
			naction=50;
			nsame = 125;
			action = actionRun;
			animation.CrossFade ("run");

			speed = Random.Range (0.1f, 0.15f)*kspeed;
		}
		if (x > limitx2 && nsame == 0) {
			roty = -Mathf.PI / 2.0f + Random.Range (-Mathf.PI / 8.0f, Mathf.PI / 8.0f);
			naction=50;
			nsame = 125;
			action = actionRun;
			animation.CrossFade ("run");

			speed = Random.Range (0.1f, 0.15f)*kspeed;
		}
		if (z > limitz2 && nsame == 0) {
			roty = Mathf.PI + Random.Range (-Mathf.PI / 8.0f, Mathf.PI / 8.0f);
			naction=50;
			nsame = 125;
			action = actionRun;
			animation.CrossFade ("run");

			speed = Random.Range (0.1f, 0.15f)*kspeed;
		}
		if (z < -limitz2 && nsame == 0) {
			roty =  Random.Range (-Mathf.PI / 8.0f, Mathf.PI / 8.0f);
			naction=50;
			nsame = 125;
			action = actionRun;
			animation.CrossFade ("run");

			speed = Random.Range (0.1f, 0.15f)*kspeed;
		}
		// Slows to 0.05 within 0.15 of the aim point.
		if (Vector3.Distance(new Vector3(aimx,0,aimz),player.position) < 0.15f) {
			speed = 0.05f;
		}

		oldpos=player.position;
	}
	
	/// <summary>
	/// Second half of a ground kick. When nshoot reaches 7, a ball within 1.9 of a point 0.2 above
	/// the player's origin is lifted to 0.45 and pushed by (shootfx, shootfy, shootfz). The hold is
	/// released and lastTouched set whether or not contact happened. The action ends once the
	/// animation stops playing.
	/// </summary>
	protected void shoot()
	{

		if (nshoot > 0) {
			nshoot--; 
			if (nshoot == 7) {
				if(Vector3.Distance(new Vector3(player.position.x,player.position.y+0.2f,player.position.z)
					,ball.position) < 1.9f)
				{
					((Component)ball).transform.position = new Vector3(((Component)ball).transform.position.x,0.45f,((Component)ball).transform.position.z);
					((Component)ball).rigidbody.AddForce (shootfx, shootfy, shootfz);
				}
				Ball.holded=0;
				Ball.action=actionRun;
				Ball.lastTouched = teamindex;	
				
				// Sound plays while the stored sound preference is 1, and a missing value counts
				// as 1. A sum |shootfx| + |shootfz| above goalShootForce picks the shoot clip.
				if( PlayerPrefs.GetInt("sound", 1)==1)
				{
    				if(Mathf.Abs(shootfx)+ Mathf.Abs(shootfz) > goalShootForce)
    				{
    					AudioSource.PlayClipAtPoint(ballScript.shootClip,transform.position,Ball.volume);
    				}
    				else
    				{
    					AudioSource.PlayClipAtPoint(ballScript.passClip,transform.position,Ball.volume);
    				}
        		}
				Debug.Log("force "+( Mathf.Abs(shootfx)+ Mathf.Abs(shootfz)));
			}
		}
		if( !animation.isPlaying)
		{
			action=0;
		}
	}
	
	/// <summary>
	/// Header release: same timing as shoot, a contact point 1.5 above the origin, no height reset
	/// and always the pass clip.
	/// </summary>
	protected void head()
	{
		if (nshoot > 0) { 
			nshoot--;
			if (nshoot == 7) {
				if(Vector3.Distance(new Vector3(player.position.x,player.position.y+1.5f,player.position.z)
					,ball.position) < 1.9f)
					((Component)ball).rigidbody.AddForce (shootfx, shootfy, shootfz);
				Ball.action=actionRun;
				Ball.holded = 0;
				Ball.lastTouched = teamindex;
					
				if( PlayerPrefs.GetInt("sound", 1)==1)
				{
    				AudioSource.PlayClipAtPoint(ballScript.passClip,transform.position,Ball.volume);
        		}
			}
		}
		if( !animation.isPlaying)
		{
			action=0;
		}
	}
	
	/// <summary>
	/// Bicycle release: contact point 1 above the origin; otherwise like shoot without the height
	/// reset.
	/// </summary>
	protected void bycicle()
	{
		if (nshoot > 0) {
			nshoot--;
			if (nshoot == 7) {
				if(Vector3.Distance(new Vector3(player.position.x,player.position.y+1f,player.position.z)
					,ball.position) < 1.9f)
					((Component)ball).rigidbody.AddForce (shootfx, shootfy, shootfz);
				Ball.action=actionRun;
				Ball.holded = 0;
				Ball.lastTouched = teamindex;
					
				if( PlayerPrefs.GetInt("sound", 1)==1)
				{
    				if(Mathf.Abs(shootfx)+ Mathf.Abs(shootfz) > goalShootForce)
    				{
    					AudioSource.PlayClipAtPoint(ballScript.shootClip,transform.position,Ball.volume);
    				}
    				else
    				{
    					AudioSource.PlayClipAtPoint(ballScript.passClip,transform.position,Ball.volume);
    				}
        		}
			}
		}
		if( !animation.isPlaying)
		{
			action=0;
		}
	}
	
	/// <summary>
	/// Volley release: contact point 0.4 above the origin; otherwise like bycicle.
	/// </summary>
	protected void vole()
	{
		if (nshoot > 0) {
			nshoot--; 
			if (nshoot == 7) {
				if(Vector3.Distance(new Vector3(player.position.x,player.position.y+0.4f,player.position.z)
					,ball.position) < 1.9f)
					((Component)ball).rigidbody.AddForce (shootfx, shootfy, shootfz);
				Ball.action=actionRun;
				Ball.holded = 0;
				Ball.lastTouched = teamindex;
					
				if( PlayerPrefs.GetInt("sound", 1)==1)
				{
    				if(Mathf.Abs(shootfx)+ Mathf.Abs(shootfz) > goalShootForce)
    				{
    					AudioSource.PlayClipAtPoint(ballScript.shootClip,transform.position,Ball.volume);
    				}
    				else
    				{
    					AudioSource.PlayClipAtPoint(ballScript.passClip,transform.position,Ball.volume);
    				}
        		}
			}
		}
		if( !animation.isPlaying)
		{
			action=0;
		}
	}
	
	/// <summary>
	/// Runs at the ball like getball. Once the ball is within 1.9 it shoots toward the goal line at
	/// integer x from -3 to 2, picking the kick style from ball height as control does. The edge
	/// handling and the slowdown near the aim follow getball.
	/// </summary>
	protected void reprise()
	{
	    if(naction>247 || naction%50==0)
	    {
			roty=Mathf.Atan2((ball.position.x-x),(ball.position.z-z));
			speed = 0.18f*kspeed;
			animation["run"].speed = 3.7f * speed;
			croty = Mathf.Cos (roty);
			sroty = Mathf.Sin (roty);
		}
		float pfx=sroty*speed;
		float pfz=croty*speed;
		controller.Move ( new Vector3 (pfx,0,pfz));
		
		if(nsame>0)
		{
			nsame--;
			if(nsame==0)
			{
				roty=Mathf.Atan2((aimx-x),(aimz-z));
			}
			croty = Mathf.Cos (roty);
			sroty = Mathf.Sin (roty);
		}
		else if(Mathf.Abs(x1-x) + Mathf.Abs(z1-z)<0.02f && speed > 1.2f && nsame == 0 && phase!=1) // when try to set up new direction, choose one turning side at random 
		{
		   	roty = roty + (Random.Range (0.0f, 1.0f) > 0.5f ? 1 : -1) * Mathf.PI / 2.0f*1.5f;
			x1 = 0;
			z1 = 0;
			naction = 40;
			nsame = 25 + ((Mathf.Abs (z) > limitz) ? 25 : 0);
		}

		// The ball's own height is used for the player's point, so only horizontal distance
		// counts.
		if(Vector3.Distance(new Vector3(player.position.x,ball.position.y,player.position.z)
					,ball.position) < 1.9f)
		{
			Ball.lastPlayerTouched = number+teamindex*11;
			nshoot = 20;
			float poz = direction * limitz;
			float pix = Random.Range(-3,3);
			pfx = pix - ball.position.x;
			pfz = poz - ball.position.z;
			roty = Mathf.Atan2 (pfx, pfz);
			// Force is 800 + 8 per unit from the goal line, so |z| = 30 gives 980 with kforce 1.
			float pf = 800*kforce + (limitz-Mathf.Abs (z)) * 8;
			shootfy = Random.Range (45, 90);
			shootfx = Mathf.Sin (roty) * pf;
			shootfz = Mathf.Cos (roty) * pf;
			
			if(ball.position.y<0.3f)
			{ 
				// 2 is actionShoot; below, 20 and 19 are actionBycicle and actionHead.
				action=2;
				animation.CrossFade("shoot");
			}
			else if(ball.position.y<0.6f)
			{
				if(direction==1)
				{
					if(transform.position.x > ((Component)player).transform.position.x) 
						((Component)player).animation.CrossFade ("repriseright");
					else 
						((Component)player).animation.CrossFade ("repriseleft");
				}
				else
				{
					if(transform.position.x > ((Component)player).transform.position.x) 
						((Component)player).animation.CrossFade ("repriseleft");
					else 
						((Component)player).animation.CrossFade ("repriseright");
				}

				shootfx*=1.2f;
				shootfz*=1.2f;
				shootfy*=1;
				action=actionVole;// vole
			}
			else if(ball.position.y<1.2f)
			{
			    shootfx*=0.8f;
				shootfz*=0.8f;
				shootfy*=1.3f;
	
			    ((Component)player).animation.CrossFade ("bicycle");
				action=20;// BYCICLE
			}
			else
			{
				action=19;
				shootfx*=0.45f;
				shootfz*=0.45f;
				shootfy*=1.5f;
				((Component)player).animation.CrossFade ("heading");
			}
		}

		if (x < -limitx2 && nsame == 0) { // when encounter an outer limit, set up new direction, prohibits go beyond
			roty = Mathf.PI / 2.0f + Random.Range (-Mathf.PI / 8.0f, Mathf.PI / 8.0f);
			naction=50;
			nsame = 125;
			action = actionRun;
			animation.CrossFade ("run");
			speed = Random.Range (0.1f, 0.15f)*kspeed;
		}
		if (x > limitx2 && nsame == 0) {
			roty = -Mathf.PI / 2.0f + Random.Range (-Mathf.PI / 8.0f, Mathf.PI / 8.0f);
			naction=50;
			nsame = 125;
			action = actionRun;
			animation.CrossFade ("run");
			speed = Random.Range (0.1f, 0.15f)*kspeed;
		}
		if (z > limitz2 && nsame == 0) {
			roty = Mathf.PI + Random.Range (-Mathf.PI / 8.0f, Mathf.PI / 8.0f);
			naction=50;
			nsame = 125;
			action = actionRun;
			animation.CrossFade ("run");

			speed = Random.Range (0.1f, 0.15f)*kspeed;
		}
		if (z < -limitz2 && nsame == 0) {
			roty =  Random.Range (-Mathf.PI / 8.0f, Mathf.PI / 8.0f);
			naction=50;
			nsame = 125;
			action = actionRun;
			animation.CrossFade ("run");

			speed = Random.Range (0.1f, 0.15f)*kspeed;
		}
		if (Vector3.Distance(new Vector3(aimx,0,aimz),player.position) < 0.15f) {
			speed = 0.05f;
		}
	}
	
	/// <summary>
	/// Teammates run toward the scorer. Whenever naction is 0, a new 60-119 window starts with a
	/// gradual turn toward ballScript.scorer. Within 2 of the scorer the player stops in
	/// actionHandCelebrate with armsup.
	/// </summary>
	public void celebrate()
	{
		if(droty!=0)
		{
			setRotY();
		}
		if(naction==0)
		{
			naction=60 + Random.Range(0,60);
			aimroty=Mathf.Atan2((ballScript.scorer.x-x),(ballScript.scorer.z-z));
			setDRotY();
			croty = Mathf.Cos (roty);
			sroty = Mathf.Sin (roty);
		}
		CollisionFlags colFlags = controller.Move ( new Vector3 (sroty*speed,0,croty*speed));
		if(nsame>0)
		{
			nsame--;
			if(nsame==0)
			{
				aimroty=Mathf.Atan2((ballScript.scorer.x-x),(ballScript.scorer.z-z));
				setDRotY();
			}
			croty = Mathf.Cos (roty);
			sroty = Mathf.Sin (roty);
		}
		else if(Mathf.Abs(x1-x) + Mathf.Abs(z1-z)<0.02f && speed > 1.2f && nsame == 0 && phase!=1) // when try to set up new direction, choose one turning side at random 
		{
		   	roty = roty + (Random.Range (0.0f, 1.0f) > 0.5f ? 1 : -1) * Mathf.PI / 2.0f*0.75f;
			x1 = 0;
			z1 = 0;
			naction = 40;
			nsame = 25 + ((Mathf.Abs (z) > limitz) ? 25 : 0);
		}

		if (x < -limitx2 && nsame == 0) { // when encounter an outer limit, set up new direction, prohibits go beyond
			roty = Mathf.PI / 2.0f + Random.Range (-Mathf.PI / 8.0f, Mathf.PI / 8.0f);
			naction=50;
			nsame = 125;
			animation.CrossFade ("run");
			speed = Random.Range (0.1f, 0.15f)*kspeed;
		}
		if (x > limitx2 && nsame == 0) {
			roty = -Mathf.PI / 2.0f + Random.Range (-Mathf.PI / 8.0f, Mathf.PI / 8.0f);
			naction=50;
			nsame = 125;
			animation.CrossFade ("run");
			speed = Random.Range (0.1f, 0.15f)*kspeed;
		}
		if (z > limitz2 && nsame == 0) {
			roty = Mathf.PI + Random.Range (-Mathf.PI / 8.0f, Mathf.PI / 8.0f);
			naction=50;
			nsame = 125;
			animation.CrossFade ("run");
			speed = Random.Range (0.1f, 0.15f)*kspeed;
		}
		if (z < -limitz2 && nsame == 0) {
			roty =  Random.Range (-Mathf.PI / 8.0f, Mathf.PI / 8.0f);
			naction=50;
			nsame = 125;
			action = actionRun;
			animation.CrossFade ("run");
			speed = Random.Range (0.1f, 0.15f)*kspeed;
		}
		if(Vector3.Distance(new Vector3(ballScript.scorer.x,0,ballScript.scorer.z),player.position)<2)
		{
			action=actionHandCelebrate;
			speed=0;
			animation.CrossFade("armsup");
		}
	}
	
	/// <summary>
	/// Counts naction down and restarts armsup when it reaches 0; at 0 already it does nothing.
	/// </summary>
	public void handCelebrate()
	{
		if(naction>0)
		{
			naction--;
			if(naction==0)
			{
				animation.CrossFade("armsup");
			}
		}
	}
	
	/// <summary>
	/// Scorer run. Each window of 200-259 frames picks a point 20-29 out on the player's side of x
	/// = 0 and 12 against direction, turned to gradually. About 2% of calls start a 20-frame roll
	/// clip. Ball.butcountdown counts down while above 100. The run ends in actionHandCelebrate
	/// with knees and butcountdown 75, on reaching the point or once the countdown is 100 or less.
	/// </summary>
	public void goalCelebrate()
	{
		if(droty!=0)
		{
			setRotY();
		}
		if(naction<=0)
		{
			naction = 200 + Random.Range(0,60);
			aimx = Random.Range (20, 30)*((x>0.0f)?1:-1);
			aimz = z - 12*direction;
			aimroty=Mathf.Atan2((aimx-x),(aimz-z));
			setDRotY();
			croty = Mathf.Cos (roty);
			sroty = Mathf.Sin (roty);
		}
		if(Random.Range(0,50)==1)
		{
			animation.CrossFade("roll");
			nroll=20;
		}
		if(nroll>0)
		{
			nroll--;
			if(nroll==0)
			{
				animation.CrossFade("run");
			}
		}
		CollisionFlags colFlags = controller.Move ( new Vector3 (sroty*speed,0,croty*speed));
		if(nsame>0)
		{
			nsame--;
			if(nsame==0)
			{
				aimx = Random.Range (20, 30)*((x>0.0f)?1:-1);
				aimz = z - 12*direction;
				aimroty=Mathf.Atan2((aimx-x),(aimz-z));
				setDRotY();
			}
			croty = Mathf.Cos (roty);
			sroty = Mathf.Sin (roty);
		}
		else if(Mathf.Abs(x1-x) + Mathf.Abs(z1-z)<0.02f && speed > 1.2f && nsame == 0 && phase!=1) // when try to set up new direction, choose one turning side at random 
		{
		   	roty = roty + (Random.Range (0.0f, 1.0f) > 0.5f ? 1 : -1) * Mathf.PI / 2.0f*0.75f;
			x1 = 0;
			z1 = 0;
			naction = 40;
			nsame =25 + ((Mathf.Abs (z) > limitz) ? 25 : 0);
		}

		if (x < -limitx2 && nsame == 0) { // when encounter an outer limit, set up new direction, prohibits go beyond
			roty = Mathf.PI / 2.0f + Random.Range (-Mathf.PI / 8.0f, Mathf.PI / 8.0f);
			naction=50;
			nsame = 125;
			animation.CrossFade ("run");
			speed = Random.Range (0.1f, 0.15f)*kspeed;
		}
		if (x > limitx2 && nsame == 0) {
			roty = -Mathf.PI / 2.0f + Random.Range (-Mathf.PI / 8.0f, Mathf.PI / 8.0f);
			naction=50;
			nsame = 125;
			animation.CrossFade ("run");
			speed = Random.Range (0.1f, 0.15f)*kspeed;
		}
		if (z > limitz2 && nsame == 0) {
			roty = Mathf.PI + Random.Range (-Mathf.PI / 8.0f, Mathf.PI / 8.0f);
			naction=50;
			nsame = 125;
			animation.CrossFade ("run");
			speed = Random.Range (0.1f, 0.15f)*kspeed;
		}
		if (z < -limitz2 && nsame == 0) {
			roty =  Random.Range (-Mathf.PI / 8.0f, Mathf.PI / 8.0f);
			naction=50;
			nsame = 125;
			animation.CrossFade ("run");
			speed = Random.Range (0.1f, 0.15f)*kspeed;
		}
		
		if(Vector3.Distance(new Vector3(aimx,0,aimz),player.position)<1.0f || Ball.butcountdown<=100)
		{
			action=actionHandCelebrate;
			speed=0;
			animation.CrossFade("knees");
			Ball.butcountdown = 75;
		}
		if(Ball.butcountdown>100)
		{
			Ball.butcountdown--;
		}
	}
	
	/// <summary>
	/// Coarse straight-line test. It steps from the ball along the horizontal kick force and
	/// reports whether the line crosses the attacked goal line within |x| &lt; 15. At most 4 steps
	/// of 2.9-6 units are taken, so only kicks from within about 24 of the line can count.
	/// </summary>
	public bool isPassToGoal()
	{
		// roughly estimate if straight path
		if(shootfz>0 && direction==-1)
		return false;
		
		// A force pointing away from the attacked end returns false at once.
		if(shootfz<0 && direction==1)
		return false;
		
		int max=5;// resolution and range of check
		Vector3[] points=new Vector3[max];
		points[0]=ball.position;
		// The step starts as force*0.02 and is halved or doubled into the range 2.9-6: a force of
		// 800 straight along z gives 16, halved twice to 4. Callers must have set a nonzero
		// shootfx or shootfz, since the doubling loop ends only when the step reaches 2.9.
		Vector3 dl= new Vector3(shootfx,0,shootfz)*(0.02f);

		while(dl.sqrMagnitude > (6.0f*6.0f))
		{
			dl/=2.0f;
		}
		while(dl.sqrMagnitude < (2.9f*2.9f))
		{
			dl*=2.0f;
		}
		float px1=10000.0f;
		int epx=-1;
		// From z = 40 with step 4 the points are 44, 48, 52 and 56; the last passes 52.5 and
		// counts if its x is within 15. From z = 30 the points stop at 46, so the result is false.
		for(int p=1;p<max;p++)
		{ 
			epx=p;
			points[p] = points[p-1] + dl;
		  	if(Mathf.Abs(points[p].z) > limitz)
		  		break;
		}
	
		// epx ends between 1 and 4, always below max, so this test always passes.
		if(epx < max)
		{
			if(points[epx].x > -15.0f && points[epx].x < 15.0f)
			{
				if((points[epx].z<-limitz && direction==-1) || (points[epx].z>limitz && direction==1))
				{
					return true;
				}
			}
			return false;
	
		}
		return false;
	}
	
	/// <summary>
	/// Walks a player off the field. Each call counts naction down, moves, re-aims after holds and,
	/// in phasePlay, turns when stuck. x and z are refreshed from the transform. Past x = -35.5 or
	/// beyond z ±53.5 the player goes off stage into actionWaitStill, sets referee 0's kickphase to
	/// 3 and, when Ball.phase is 10, points the camera at the ball. Arriving within 1 of the aim
	/// does the same.
	/// </summary>
	public void exit()
	{
		naction--;
		float pfx=sroty * speed;
		float pfz=croty * speed;
		controller.Move ( new Vector3 (pfx,0,pfz));

		if(nsame>0)
		{
			nsame--;
			if(nsame==0)
			{
				roty=Mathf.Atan2((aimx-x),(aimz-z));
			}
			croty = Mathf.Cos (roty);
			sroty = Mathf.Sin (roty);
		}
		else if(phase==phasePlay)
		{
			if(Mathf.Abs(x1-player.position.x)+Mathf.Abs(z1-player.position.z)<speed*0.6f && nsame<=0) // when try to set up new direction, choose one turning side at random 
			{
			    roty = roty + (Random.Range (0.0f, 1.0f) > 0.5f ? 1 : -1) * Mathf.PI / 2.0f*1.25f;
			    if(roty>Mathf.PI)
			   		roty-=2.0f*Mathf.PI;
				croty = Mathf.Cos (roty);
				sroty = Mathf.Sin (roty);
				droty=0;
				x1 = 0;
				z1 = 0;
	
				nsame = 25 + ((Mathf.Abs (z) > limitz) ? 25 : 0);
		
				// A stuck player already past x = -36 leaves at once.
				if((x<-36))
				{
					onStage=false;
					action=actionWaitStill;
					GameManager.referees[0].kickphase=3;
					if(Ball.phase==10)
		    			cameraScript.target=ball;
				}
			}
		}
		x = player.position.x;
		z = player.position.z;
		if (x < -limitx2) {
			onStage=false;
			action=actionWaitStill;
			GameManager.referees[0].kickphase=3;
			if(Ball.phase==10)
	   			cameraScript.target=ball;
		}
		if (z > limitz2) {
			onStage=false;
			action=actionWaitStill;
			GameManager.referees[0].kickphase=3;
			if(Ball.phase==10)
	    		cameraScript.target=ball;
		}
		if (z < -limitz2) {
			onStage=false;
			action=actionWaitStill;
			GameManager.referees[0].kickphase=3;
			if(Ball.phase==10)
		    	cameraScript.target=ball;
		}
		// On arrival the referee's kickphase is set only when Ball.phase is 10, unlike the edge
		// exits.
		if (Vector3.Distance(new Vector3(aimx,0,aimz),base.transform.position) < 1f) {
			onStage=false;
			action=actionWaitStill;
			if(Ball.phase==10)
			{
		    	GameManager.referees[0].kickphase=3;
			}
			if(Ball.phase==10)
		    	cameraScript.target=ball;
			
		}
		// When naction reaches exactly 0 the player starts running at 0.14-0.18.
		if(naction==0)
		{
			animation.CrossFade("run");
			speed = Random.Range (0.14f, 0.18f)*kspeed;
			animation["run"].speed = 3.7f * speed;
		}
		float aimdist = Vector3.Distance(new Vector3(aimx, 0, aimz), base.transform.position);

		if (aimdist < 3f && aimdist > 0.5f) {
			animation.CrossFade ("walk");
			speed = Random.Range (0.03f, 0.08f)*kspeed;
			animation["walk"].speed = 15f * speed;
		}
	}
	/// <summary>
	/// Pre-order search: a node is tested before its children, and children in index order, so the
	/// first match in that order wins.
	/// </summary>
	public Transform SearchHierarchyForBone(Transform current, string name)
    {
        // check if the current bone is the bone we're looking for, if so return it
        if (current.name == name) return current;
        // search through child bones for the bone we're looking for
        for (int i = 0; i < current.GetChildCount(); ++i)
        {
            // the recursive step; repeat the search one step deeper in the hierarchy
            Transform found = SearchHierarchyForBone(current.GetChild(i), name);
            // a transform was returned by the search above that is not null,
            // it must be the bone we're looking for
            if (found != null) return found;
        }
        // bone with name was not found. Return null to break out of the recursion
        return null;
    }
}
