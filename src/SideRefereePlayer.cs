/*
 * Drives a referee that moves only along z on a fixed x line (orix) each physics tick. FixedUpdate
 * calls move, then applies the heading roty as a Y rotation. move records the previous position
 * and dispatches on phase. Phase 10 keeps the referee a few units from the ball and lifts the flag
 * on action 29, phase 1 walks back to orix, and phase 2 exits.
 */
using UnityEngine;

public class SideRefereePlayer : Player {
	
	void FixedUpdate()
	{
		move();
		transform.eulerAngles = new Vector3(0,roty*Mathf.Rad2Deg,0);
	}

	void move()
	{
		if(action==0||action==-2)
		{
			animation.CrossFade("still");
			speed=0;
		}
		// The previous position is kept so that replace can tell when the referee has barely
		// moved.
		x1 = x;
		z1 = z;
		x = player.position.x;
		y = 0;
		z = player.position.z;
		player.position = new Vector3(x,y,z);

		switch(phase)
		{
		case 10:
			switch(action)
			{
			case 0:
			case 1:
				if(Mathf.Abs(z-ball.position.z)>7.5f || (naction<=0&&Mathf.Abs(z-ball.position.z)>4.5f) || Random.Range(0,100)==0)
				{
					float aimBall = (Ball.action == 10)?Ball.bfz:ball.position.z;
					// Aims 4 units from the ball on the referee's current side, with ±1 of jitter;
					// for example, z=10 and ball z=0 give an aimz near 4.
					aimz = aimBall+((z>aimBall)?4:-4)+Random.Range(-1f,1f);
					if(Mathf.Abs(aimz)>50.5f)
						aimz=(aimz>50.5f)?46.5f:-46.5f;
					// An x offset of 0 gives a heading of 0 or π, so the referee only faces along
					// z.
					aimroty = Mathf.Atan2(0,aimz-z);
					setDRotY();
					naction = 150;
					animation.CrossFade("run");
					action=1;
					speed = Random.Range(.13f,.18f)*kspeed;
					animation["run"].speed = 3.7f*speed;
				}
				else
				{
					naction--;
					if(naction%25==0&&action==0&&action!=27)
						roty = Mathf.Atan2(0,ball.position.z-z);
				}
				if(action==1)
					run();
				break;
			case 29:
				liftflag();
				break;
			}
			break;
			
		case 1:
			replace();
			break;
		case 2:
			exit();
			if(action==-2)
				player.position = new Vector3(-100,-100,-100);
			break;
		}
	}

	protected void replace(){
		if(droty!=0)
			setRotY();
		if(nsame<=0)
		{
			roty = Mathf.Atan2(aimx - x, aimz - z);
			croty = Mathf.Cos(roty);
			sroty = Mathf.Sin(roty);
		}
		float dx = sroty*speed;
		float dz =croty*speed;

		controller.Move(new Vector3(dx,0,dz));

		if(nsame>0)
		{
			nsame--;
			if(nsame==0)
				roty = Mathf.Atan2(aimx - x, aimz - z);
			croty = Mathf.Cos(roty);
			sroty = Mathf.Sin(roty);
		}
		else if(Mathf.Abs(x1-player.position.x)+Mathf.Abs(z1-player.position.z)<speed*.6f&&nsame<=0)
		{
			roty = roty+((Random.Range(0f,1f)>.5f)?1:-1)*Mathf.PI/2*1.5f;
			if(roty > Mathf.PI)
				roty -= 2*Mathf.PI;
			
			croty = Mathf.Cos(roty);
			sroty = Mathf.Sin(roty);
			droty = 0;
			x1 = 0;
			z1 = 0;
			nsame = 25*((Mathf.Abs(z)>limitz)?2:1);
		}
		// Within 0.5 of orix, the referee stops and faces the ball.
		if(Mathf.Abs(orix-x)<.5f)
		{
			action=0;
			dx = ball.position.x - x;
			dz = ball.position.z - z;
			roty = Mathf.Atan2(dx,dz);
		}
		float d = Mathf.Abs(orix-x);
		if(d<3&&d>0.5f)
		{
			animation.CrossFade("walk");
			speed = Random.Range(.03f,.08f)*kspeed;
			animation["walk"].speed = 15*speed;
		}
	}
	
	protected void run(){
		if(droty!=0)
			setRotY();
		// Each step snaps x back to orix, so only z changes along the line.
		controller.Move(new Vector3(orix - x, 0, croty*speed));
		float d = Mathf.Abs(aimz-z);
		// The referee stops within 1 unit of aimz and slows to a walk within 3.
		if(d < 1.0f)
		{
			roty = Mathf.Atan2(ball.position.x-x, ball.position.z-z);
			croty = Mathf.Cos(roty);
			sroty = Mathf.Sin(roty);
			action=0;
			speed=0;
		}
		else if(d<3)
		{
			animation.CrossFade("walk");
			speed = Random.Range(.03f,.08f)*kspeed;
			animation["walk"].speed = 15*speed;
		}
	}

	protected void liftflag(){
		if(Ball.action==1)
		{
			action=0;
			return;
		}
		
		// Kickphase 1 walks to aimz, then plays liftflag for 350 ticks before returning to idle.
		if(kickphase==1)
		{
			controller.Move(new Vector3(orix - x, 0, croty*speed));
			float d = Mathf.Abs(aimz-z);
			if(d < 1.0f)
			{
				animation.CrossFade("liftflag");
				naction = 350;
				kickphase=2;
				roty = Mathf.Atan2(0, limitz*liftdirection);
			}
			else if(d<3 && d>1)
			{
				animation.CrossFade("walk");
				speed = Random.Range(.03f,.08f)*kspeed;
				animation["walk"].speed = 15*speed;
			}
		}
		
		if(kickphase==2)
		{
			naction--;
			if(naction<=0)
				action=0;
		}
	}
}
