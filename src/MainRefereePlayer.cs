/*
 * Each physics step, move reads the shared phase and action fields and hands control to corner,
 * sidekick, freethrow, refFault, replace or exit, or to its own idle and ball-following logic.
 * refFault is a countdown-driven state machine on kickphase: it steers the referee toward (aimx,
 * aimz), turning away when stuck or past the pitch limits, then shows a card chosen by Ball.bfcard
 * and resumes play through Ball.nfault. Awake must run before any card setter, since it finds the
 * card mesh.
 */
using UnityEngine;

public class MainRefereePlayer : Player
{
	public Texture yellowCard;
	public Texture redCard;
	/// <summary>
	/// Card mesh found by name in Awake; null if no descendant is named "Box01", in which case
	/// every card setter throws.
	/// </summary>
	private Transform card;
	
	void Awake () 
	{
		card = SearchHierarchyForBone(transform, "Box01");
		
		setNoCard ();
	}
	

	
	void FixedUpdate () 
	{
		move ();
		
		// roty is in radians; only yaw is applied to the model.
		transform.eulerAngles = new Vector3 (0, roty*Mathf.Rad2Deg, 0);
		
		
	}
	
	void move ()
	{
		// Idle actions stand still; speed 0 also stops any run code that scales by it.
		if (action == 0 || action == -2 || action == -1) 
		{
			animation.CrossFade("still");
			speed = 0;
		}
		
		// Previous step's position, which refFault compares with the current one to detect being
		// blocked.
		x1 = x;
		z1 = z;
		
		
		x = player.position.x;
		// y is forced to 0 so the referee stays on the ground plane.
		y = 0;
		z = player.position.z;
		player.position = new Vector3(x, y, z);
		
		switch (phase)
		{
		case 10:
			switch (action)
			{
			case 9:
				corner ();
				break;
				
			case 10:
				sidekick ();
				break;
			
			case 12:
				freethrow ();
				break;
			
			// Faces the ball, and with a 1-in-300 chance per step picks a random point within ±4
			// units, keeping the old coordinate if it would leave |x| ≤ 31 or |z| ≤ 51.5.
			case -1:
				float dx = ball.position.x - x;
				float dz = ball.position.z - z;
				aimroty = Mathf.Atan2(dx, dz);
				
				setDRotY ();
				
				if (Random.Range (0, 300) == 1)
				{
					aimx = x + Random.Range (-4.0f, 4.0f);
					aimz = z + Random.Range (-4.0f, 4.0f);
					
					if (Mathf.Abs (aimx) > 31)
						aimx = x;
					
					if (Mathf.Abs (aimz) > 51.5f)
						aimz = z;
					
					x1 = 0;
					y1 = 0;
					
					float dax = aimx - x;
					float daz = aimz - z;
					aimroty = Mathf.Atan2(dax, daz);
					setDRotY ();
					
					action = Ball.action;
					
					speed = Random.Range (0.14f, 0.18f) * kspeed;
			
					animation.CrossFade ("run");
				
					animation["run"].speed = 3.7f * speed;
				
				}
				break;
				
			case 0:
			case 1:
				
				// Replans when more than 14.5 units from the ball, or when the countdown has run
				// out and the ball is closer than 4 or farther than 10.5.
				if (Vector3.Distance (player.position, ball.position) > 14.5f || 
					naction <= 0 &&
					(Vector3.Distance (player.position, ball.position) < 4 ||
					Vector3.Distance (player.position, ball.position) > 10.5f))
				{
					// The target sits 8 units off the ball on the side the referee already
					// occupies; e.g. ball (10, 20), referee (15, 0), limitz above 20 gives aim
					// (18, 12).
					float lx = ball.position.x < 34 ? ball.position.x : 34.0f;
					float lz = ball.position.z < limitz ? ball.position.z : limitz;
					
					aimx = lx + (x > lx ? 8 : -8);
					aimz = lz + (z > lz ? 8 : -8);
					
					// Targets outside ±32 in x or ±48.5 in z are pulled in to ±28 or ±46.5.
					if (Mathf.Abs (aimx) > 32)
						aimx = (aimx > 32) ? 28 : -28;
					
					if (Mathf.Abs (aimz) > 48.5f)
						aimz = (aimz > 48.5f) ? 46.5f : -46.5f;
					
					aimroty = Mathf.Atan2(aimx - x, aimz - z);
		
					setDRotY ();
		
					// 250 steps pass before the near or far test can replan again, unless the ball
					// gets beyond 14.5 units.
					naction = 250;
			
					
					
					animation.CrossFade ("run");
					
					action = 1;
					
					speed = Random.Range (0.13f, 0.18f) * kspeed;
			
					
					animation["run"].speed = 3.7f * speed;
				}
				else
				{
					naction--;
					
					// While standing, the referee snaps to face the ball once every 25 steps.
					if (naction % 25 == 0 && action == 0 && action != 27)
					{
						roty = Mathf.Atan2 (ball.position.x - x, ball.position.z - z);
					}
				}
				
				if (action == 1)
					run ();
				
				break;
				
			case 27:
				refFault ();
				break;
			}
			break;
			
		case 1:
			replace ();
			break;
			
		case 2:
			exit ();
			
			if (action == -2)
			{
				// At action -2 the referee is parked below the pitch.
				player.position = new Vector3(-38, -5, 0);
			}
			break;
		}
	}
	
	void setNoCard()
	{
		card.renderer.enabled = false;
	}
	
	void setYellowCard()
	{
		card.renderer.enabled = true;
		
		MeshRenderer renderer1 = card.gameObject.GetComponent("MeshRenderer") as MeshRenderer;
		renderer1.materials[0].mainTexture = yellowCard;
	}
	
	void setRedCard()
	{
		card.renderer.enabled = true;
		
		MeshRenderer renderer1 = card.gameObject.GetComponent("MeshRenderer") as MeshRenderer;
		renderer1.materials[0].mainTexture = redCard;
	}
	
	/// <summary>
	/// Depth-first search returning the first transform with a matching name, or null if none
	/// exists.
	/// </summary>
	public Transform SearchHierarchyForBone(Transform current, string name) 
	{
		if (current.name == name)
           	return current;
    
       for (int i = 0; i < current.GetChildCount(); ++i) 
	   {
	       Transform found = SearchHierarchyForBone(current.GetChild(i), name);
	       
			if (found != null) 
			{
				return found;
			}
		}
    
    	return null;
	}
	
	/// <summary>
	/// kickphase 1 walks to the target, then lifts the card and sets Ball.nfault to 60; kickphase 2
	/// walks, then shows a card and counts 120 steps in kickphase 3; a red card jumps to kickphase
	/// 6 instead.
	/// </summary>
	public void refFault ()
	{
		if (kickphase == 1)
		{
			naction --;
			
			// Velocity uses the cached sine and cosine of roty, so they must be refreshed whenever
			// roty changes.
			float vx = sroty * speed;
			float vz = croty * speed;
			
			controller.Move(new Vector3(vx, 0, vz));
			
			// nsame holds the current heading for that many steps; when it reaches 0 the referee
			// re-aims at the target.
			if (nsame > 0)
			{
				nsame --;
				
				if (nsame == 0)
					roty = Mathf.Atan2 (aimx - x, aimz - z);
					
				croty = Mathf.Cos (roty);
				sroty = Mathf.Sin (roty);
			}
			else
			if (Mathf.Abs (x1 - player.position.x) + Mathf.Abs (z1 - player.position.z) < speed * 0.6f && nsame <= 0)
			{
				// Moving less than 0.6 × speed in one step counts as blocked (speed 0.1 means
				// under 0.06 in |dx| + |dz|), so the referee turns 135° left or right and keeps
				// that heading for 25 steps, or 50 outside limitz.
				roty += (Random.Range (0.0f, 1.0f) > 0.5f ? 1 : -1) * Mathf.PI/2 * 1.5f;
				
				if (roty > Mathf.PI)
					roty -= 2 * Mathf.PI;
				
				croty = Mathf.Cos (roty);
				sroty = Mathf.Sin (roty);
				
				droty = 0;
				
				x1 = 0;
				z1 = 0;
				
				nsame = 25 + (Mathf.Abs (z) > limitz ? 25 : 0);
			}
			
			// Past a side limit the referee heads back inward within ±22.5° of the pitch centre
			// direction, runs, holds that heading 125 steps and gets a 50-step deadline.
			if (x < -limitx2 && nsame == 0)
			{
				roty = Mathf.PI/2 + Random.Range (-Mathf.PI/8, Mathf.PI/8);
					
				croty = Mathf.Cos (roty);
				sroty = Mathf.Sin (roty);
				
				naction = 50;
				nsame = 125;
				
				animation.CrossFade ("run");
				speed = Random.Range (0.1f, 0.15f) * kspeed;
			}
			
			if (x > limitx2 && nsame == 0)
			{
				roty = -Mathf.PI/2 + Random.Range (-Mathf.PI/8, Mathf.PI/8);
					
				croty = Mathf.Cos (roty);
				sroty = Mathf.Sin (roty);
				
				naction = 50;
				nsame = 125;
				
				animation.CrossFade ("run");
				speed = Random.Range (0.1f, 0.15f) * kspeed;
			}
			
			if (z > limitz2 && nsame == 0)
			{
				roty = Mathf.PI + Random.Range (-Mathf.PI/8, Mathf.PI/8);
					
				croty = Mathf.Cos (roty);
				sroty = Mathf.Sin (roty);
				
				naction = 50;
				nsame = 125;
				
				animation.CrossFade ("run");
				speed = Random.Range (0.1f, 0.15f) * kspeed;
			}
			
			if (z < -limitz2 && nsame == 0)
			{
				roty = Random.Range (-Mathf.PI/8, Mathf.PI/8);
					
				croty = Mathf.Cos (roty);
				sroty = Mathf.Sin (roty);
				
				naction = 50;
				nsame = 125;
				
				animation.CrossFade ("run");
				speed = Random.Range (0.1f, 0.15f) * kspeed;
			}
			
			// Arriving within 1 unit, or running out of steps, ends the walk; atan2(0, dz) faces
			// along +z or −z depending on the sign of Ball.bfdirection.
			if (Vector3.Distance(new Vector3(aimx, 0, aimz), transform.position) < 1 || naction <= 0)
			{
				kickphase = 5;
				Ball.nfault = 60;
				
				float dx = 0;
				float dz = limitz*Ball.bfdirection;
				roty = Mathf.Atan2 (dx, dz);
			
				animation.CrossFade ("liftcard");
				
				
				naction = -1;
			}
			
			// Between 1.5 and 3 units from the target the referee slows to a walk, with walk
			// animation playback at 15 × speed.
			if (Vector3.Distance(new Vector3(aimx, 0, aimz), transform.position) < 3 &&
				Vector3.Distance(new Vector3(aimx, 0, aimz), transform.position) > 1.5f)
			{
				animation.CrossFade ("walk");
			
				speed = Random.Range (0.03f, 0.08f) * kspeed;
				
				animation["walk"].speed = 15 * speed;
			}
		}
		
		// Same steering as kickphase 1, but arrival shows a card instead of resuming play
		// directly.
		if (kickphase == 2)
		{
			naction --;
			
			float vx = sroty * speed;
			float vz = croty * speed;
			
			controller.Move(new Vector3(vx, 0, vz));
			
			if (nsame > 0)
			{
				nsame --;
				
				if (nsame == 0)
					roty = Mathf.Atan2 (aimx - x, aimz - z);
					
				croty = Mathf.Cos (roty);
				sroty = Mathf.Sin (roty);
			}
			else
			if (Mathf.Abs (x1 - player.position.x) + Mathf.Abs (z1 - player.position.z) < speed * 0.6f && nsame == 0)
			{
				roty += (Random.Range (0.0f, 1.0f) > 0.5f ? 1 : -1) * Mathf.PI/2 * 1.5f;
				
				if (roty > Mathf.PI)
					roty -= 2 * Mathf.PI;
				
				croty = Mathf.Cos (roty);
				sroty = Mathf.Sin (roty);
				
				droty = 0;
				
				x1 = 0;
				z1 = 0;
				
				nsame = 25 + (Mathf.Abs (z) > limitz ? 25 : 0);
			}
			
			if (x < -limitx2 && nsame == 0)
			{
				roty = Mathf.PI/2 + Random.Range (-Mathf.PI/8, Mathf.PI/8);
					
				croty = Mathf.Cos (roty);
				sroty = Mathf.Sin (roty);
				
				naction = 50;
				nsame = 125;
				
				animation.CrossFade ("run");
				speed = Random.Range (0.1f, 0.15f) * kspeed;
			}
			
			if (x > limitx2 && nsame == 0)
			{
				roty = -Mathf.PI/2 + Random.Range (-Mathf.PI/8, Mathf.PI/8);
					
				croty = Mathf.Cos (roty);
				sroty = Mathf.Sin (roty);
				
				naction = 50;
				nsame = 125;
				
				animation.CrossFade ("run");
				speed = Random.Range (0.1f, 0.15f) * kspeed;
			}
			
			if (z > limitz2 && nsame == 0)
			{
				roty = Mathf.PI + Random.Range (-Mathf.PI/8, Mathf.PI/8);
					
				croty = Mathf.Cos (roty);
				sroty = Mathf.Sin (roty);
				
				naction = 50;
				nsame = 125;
				
				animation.CrossFade ("run");
				speed = Random.Range (0.1f, 0.15f) * kspeed;
			}
			
			if (z < -limitz2 && nsame == 0)
			{
				roty = Random.Range (-Mathf.PI/8, Mathf.PI/8);
					
				croty = Mathf.Cos (roty);
				sroty = Mathf.Sin (roty);
				
				naction = 50;
				nsame = 125;
				
				animation.CrossFade ("run");
				speed = Random.Range (0.1f, 0.15f) * kspeed;
			}
			
			// On arrival the referee faces Ball.bpx, Ball.bpz and holds the card for 120 steps.
			if (Vector3.Distance(new Vector3(aimx, 0, aimz), transform.position) < 1 || naction == 0)
			{
				naction = 120;
				kickphase = 3;
				
				
				
				float dx = Ball.bpx - x;
				float dz = Ball.bpz - z;
				roty = Mathf.Atan2 (dx, dz);
				
				if (Ball.bfcard == 1)
				{
					setYellowCard ();
				}
				
				if (Ball.bfcard == 2)
				{
					// A red card sends ballScript.exiter walking toward x near −36 at a random z
					// within ±6, makes the camera follow it, and moves to kickphase 6 so the
					// countdown below is skipped.
					setRedCard ();
				
				
					float dz1 = Random.Range (-6.0f, 6.0f);
					
					cameraScript.target = ballScript.exiter.transform;
					
					ballScript.exiter.naction = 300;					
					ballScript.exiter.aimx = -36 - ballScript.exiter.x;
					ballScript.exiter.aimz = dz1 - ballScript.exiter.z;
					ballScript.exiter.roty = Mathf.Atan2 (-35.5f - ballScript.exiter.x, dz1 - ballScript.exiter.z);
					
					ballScript.exiter.croty = Mathf.Cos (ballScript.exiter.roty);
					ballScript.exiter.sroty = Mathf.Sin (ballScript.exiter.roty);
					
					ballScript.exiter.animation.CrossFade ("walk");
					
					ballScript.exiter.action = 28;
					
					ballScript.exiter.speed = Random.Range (0.05f, 0.08f) * ballScript.exiter.kspeed;
			
					kickphase = 6;
				}
				
				animation.CrossFade ("liftcard");
			}
			
			
			if (Vector3.Distance(new Vector3(aimx, 0, aimz), transform.position) < 3 &&
				Vector3.Distance(new Vector3(aimx, 0, aimz), transform.position) > 1.5f)
			{
				animation.CrossFade ("walk");
			
				speed = Random.Range (0.03f, 0.08f) * kspeed;
			
				animation["walk"].speed = 15 * speed;
			}
		}
		
		if (kickphase == 3)
		{
			naction --;
			
			// After 120 steps the card is hidden and play resumes with Ball.nfault 45.
			if (naction == 0)
			{
			
				setNoCard ();
				
				kickphase = 5;
				Ball.nfault = 45;
				
				float dx = 0;
				float dz = limitz*Ball.bfdirection;
				roty = Mathf.Atan2 (dx, dz);
				
				
				animation.CrossFade ("liftcard");
			}
		}
		
		
		
		
	}
}
