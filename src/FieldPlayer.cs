using UnityEngine;

public class FieldPlayer : Player {

	void FixedUpdate () { // like upadate, but for physics.
		if (paused) {
			animation.CrossFade("still");
			action=0;
			return;
		}

		if (onStage) {
			move();

		} else {
			animation.CrossFade("still");
			transform.position = new Vector3(0f,-100f,0f);
			speed = 0;
		}

		if(nballtouched > 0) nballtouched--;

		// roty is kept in radians; Rad2Deg turns it into degrees, and the bicycle kick (action
		// 20) faces the model backward by 180.
		transform.eulerAngles = new Vector3(rotx,roty*Mathf.Rad2Deg+((action==20)?180:0),rotz);
		if (hcontrolled) {
		
			GameManager.shoot = false;
		}

	}

	protected void move() {

		//if in 10 move, if not, just continue. update in 10
		if (nwait>0 && phase==10) {
			nwait--;
			return ;
		}
		//stop player anim if speed is zero
		if(speed==0 || action!=1 &&
		    (action==15 && speed==0 ||
		    action==0||action==-1||action==4||action==-2||
		    (action==109&&kickphase==2)||(action==112&&kickphase==2)||(action==111&&kickphase==2)||(action==212&&kickphase==2)||(action==211&&kickphase==2)||
		    (action==11 && naction>0))
		   ) {
			animation.CrossFade("still");
			speed=0;
		}
		// The inner check can never be true here because balltouch is already above zero.
		if(balltouch>0) balltouch-=((balltouch<=0)?0:1);
		//gravity and gravity compensate temporary
		x1=x;z1=z;
		x = player.position.x;
		// Players are pinned to the ground each frame so only the ball reacts to the collider
		// vertically.
		y = 0f; //gravity doesn't affect players, but collider with ball
		z = player.position.z;
		player.position = new Vector3(x,y,z);

		//THROWINS   player positions in out play
		if (receiveball>0) {
			receiveball--;
		}

		//exit is exit movement
		switch (phase) {

		case 10:
			//if you are controlled by computer..make movements to control ball
			if (!hcontrolled && nstill>0) {
				if (action==1 || action==0) {
					nstill--;
					if (action!=15)
					if (GameManager.closer[teamindex]==number && action==1) {
						if(ball.position.y<0.5f || bdist>8f) {
							float multiplier = Vector3.Distance(ball.position, player.position) * 2.5f;
							// Extrapolate the ball by its last frame step times 2.5 per unit of
							// distance: a ball 4 away moving 0.1 per frame is aimed 1 unit further
							// on.
							aimx = ball.position.x-(Ball.x1-Ball.x) * multiplier ;//predict ball position
							aimz = ball.position.z-(Ball.z1-Ball.z) * multiplier;

							// When the player is off the ground, stop 1.5 short of the ball on
							// each axis.
							aimx -= ((ball.position.x>x)?1:-1)*((y>0.5f)?1.5f:0f);
							aimz -= ((ball.position.z>z)?1:-1)*((y>0.5f)?1.5f:0f);
							float dx = aimx-x;
							float dz = aimz-z;
							naction = -1;
							update = false;
							droty = 0;
							aimroty = Mathf.Atan2(dx,dz);
							
							setDRotY();
							action = 1;
							animation.CrossFade("run");
							speed = Random.Range(0.16f,0.2f)*kspeed*1.3f;
							animation["run"].speed = 3.7f*speed;
							// Small chance, about 1 in 8 per frame within 14 units, to tackle
							// instead, only when the ball is not held by this team; Ball.holded/11
							// gives the holder's team index.
							if(bdist<14 && Random.Range(0f,8f)<1f && Mathf.Floor(Ball.holded/11)!=teamindex){
								action = 3;
								aimx = ball.position.x-(Ball.x1-Ball.x) * 2;
								aimz = ball.position.z-(Ball.z1-Ball.z) * 2;
								
								dx = aimx-x;
								dz = aimz-z;
								naction = 28;
								update =false;
								roty = Mathf.Atan2(dx,dz);
								croty = Mathf.Cos(roty);
								sroty = Mathf.Sin(roty);
								animation.CrossFade("tacle");
								speed = 0.17f;
							}
						}
					}
					return ;
				}
			}

			//counting frames to change action
			if (naction>0 && number!=12) {
				naction--;
				if (naction<=0) {
					if (action==1) update = true;

					//other action is still action  
					if (action==3 || action==14) {
						// After a tackle or fall the player stays still (-2) if play is stopped,
						// otherwise goes back to idle.
						action = (Ball.action!=1)?-2:0; //return from pauses and fouls
						speed = 0;
					} else if (action==13) {
						action = 14;
						animation.CrossFade("stand");
						naction = 15; //replace player some frames before match restart
					}
				}

			}

			
			switch (action) {

			case -1: //movement after ball fault
				float dx = ball.position.x-x;
				float dz = ball.position.z-z;
				aimroty = Mathf.Atan2(dx,dz);
				setDRotY();
				if(Random.Range(0,300)==1){
					aimx = x+Random.Range(-4f,4f);
					aimz = z+Random.Range(-4f,4f);
					//asegurarse qu pega en el campo
					if(Mathf.Abs(aimx)>31f) aimx = x;
					if(Mathf.Abs(aimz)>51.5f) aimz = z;
					if(Ball.action==12 && Ball.isPenalty && Mathf.Abs(aimz)>36f) aimz = z;

					x1=0;y1=0;
					dx = aimx-x;
					dz = aimz-z;
					aimroty = Mathf.Atan2(dx,dz);
					
					setDRotY();
					action=Ball.action; //pasarle etado del balon
					speed = Random.Range(0.14f,0.18f)*kspeed;
					animation.CrossFade("run");
					animation["run"].speed = 3.7f*speed;
				}
				break;
				//player goes right action, updates destiny if needed
			case 0://still
			case 1: //running 
				nshoot=0;
				if (!hcontrolled) {
					if (nsame<=0) {
						dx = 0;
						dz = 0;
						float dist =0;
					
						//on holder change, update for changes : naction&&update is first evaluated
						//not-holder in risk area, update reset
						if (Ball.holderteam!=teamholder && Random.Range(0f,20f)<1f) update = true; //non holder team
						
						if (naction<=0 && nsame<=0){
							//not holding, or update is needed
							if(update || Random.Range(0f,50f)<1f) {

								// The && binds tighter than ||, so the closer-player check only
								// guards the direction -1 branch.
								if(Ball.nextholder[teamindex] >0 && direction==1 && (ball.position.z > 26.25f
								                                                     && Mathf.Abs(ball.position.x)>11.333333f && z>17.5f)

								   ||

								   direction==-1 && (ball.position.z <-26.25f
								                     && Mathf.Abs(ball.position.x)>11.333333f && z<-17.5f)
								   && GameManager.closer[teamindex]!=number
								   ){//predicted holded by ball
									//attack, next iteration will be for comming to the ball

									if (direction==1) aimz = limitz-Random.Range(3.5f,8.5f); //anticipate going far
									else aimz = -limitz+Random.Range(3.5f,8.5f); //anticipate going far
									
									if(x>0) aimx = Random.Range(0,2.5f);
									else aimx = -Random.Range(0,2.5f);
					
									//trying to avoid going off limit
									if(aimz < -49f) aimz = -49f-Random.Range(0,2f);
									if(aimz >  49f) aimz =  49f-Random.Range(0,2f);

									//compute movement to achieve aim position
									dx = aimx-x;
									dz = aimz-z;
								}	else {
									//normal iteration - sliding
									if (Ball.holderteam==teamindex) {
										//if my team have the ball, move forward
										//but match the ball
										
										aimx = startx + ball.position.x/8f;
										// Attackers sit ahead of their start by a third of the
										// ball's distance past 24 units, with forwards (type 1)
										// pushed furthest.
										aimz = startz + (ball.position.z-24*direction)/3f;
										
										if(Random.Range(0,6)<1 && Mathf.Abs(startx)>15f){
										aimz = (limitz-Random.Range(4,10))*direction;
										}
										if(type==1) aimz += Random.Range(8,12)*direction;
										if(type==2) aimz += Random.Range(4,8)*direction;
										if(type==3) aimz += Random.Range(0,4)*direction;
												
										//trying to avoid going off limit
										if(aimz < -49f) aimz = -49f-Random.Range(0,2f);
										if(aimz >  49f) aimz =  49f-Random.Range(0,2f);
										
										dx = aimx-x;
										dz = aimz-z;
										
									} else {//other team has it
										aimx = startx + ball.position.x/8f;
										aimz = oriz + (ball.position.z+24*direction)/3f;
										if(type==1) aimz -= Random.Range(0,4)*direction;
										if(type==2) aimz -= Random.Range(4,8)*direction;
										if(type==3) aimz -= Random.Range(8,12)*direction;

										if(aimz < -47f) aimz = -47f-Random.Range(0,3.5f);
										if(aimz >  47f) aimz =  47f-Random.Range(0,3.5f);
										// Defenders only move when the ball is behind them by a
										// type dependent margin or the aim is further back, so
										// they hold their line otherwise.
										if((direction==1 && (ball.position.z<z+Random.Range(4,8)+(3-type)*6 || aimz>z))
										   || (direction==-1 && (ball.position.z>z-Random.Range(4,8)-(3-type)*6 || aimz<z)) ){ 
											dx = aimx-x;
											dz = aimz-z;
										}
									}//other team 
								}
							}
								
							dist = Mathf.Abs(dx)+Mathf.Abs(dz);
							//start moving if distnace long enough
							if(dist>0.8f) {
								teamholder = Ball.holderteam;
								//compute running angle
								
								aimroty = Mathf.Atan2(dx,dz);
								setDRotY();
								action = 1;
								//run or walk if too close
								if(Mathf.Abs(dx)+Mathf.Abs(dz) > 10) {
								
									animation.CrossFade("run");
									speed = Random.Range(0.13f,0.18f)*kspeed;
									animation["run"].speed = 3.7f*speed;
								} else {
									animation.CrossFade("walk");
									speed = Random.Range(0.03f,0.08f)*kspeed;
									animation["walk"].speed = 15f*speed;
								}
								// Frames to arrive, taking 2.75 units per unit of speed per frame;
								// e.g. distance 11 at speed 0.2 gives 20 frames.
								naction = (int) Mathf.Round((Mathf.Abs(dx)+Mathf.Abs(dz))/(speed*2.75f));
								//rotation is done on player script

							}
							update = false;

							// Close enough: stop and face the ball.
							if(dist<=0.8f){
								aimx = ball.position.x;
								aimz = ball.position.z;
								dx = aimx-x;
								dz = aimz-z;
								roty = Mathf.Atan2(dx,dz);
								speed = 0;
								action = 0;
								naction = 0;
							}

							if (dist<3){
								// A high ball nearby makes the player wait 6 frames rather than
								// run under it.
								if(ball.position.y>0.5f){
									aimx = ball.position.x-x;
									speed = 0;
									action = 0;
									naction = 6;
								}
							}

						}//nchange
						if (GameManager.closer[teamindex]==number) {
							float multiplier = Vector3.Distance(ball.position, player.position) * 2.5f;

							aimx = ball.position.x-(Ball.x1-Ball.x) * multiplier ;//predict ball position
							aimz = ball.position.z-(Ball.z1-Ball.z) * multiplier;
							
							aimx -= ((ball.position.x>x)?1:-1)*((y>0.5f)?1.5f:0f);
							aimz -= ((ball.position.z>z)?1:-1)*((y>0.5f)?1.5f:0f);
							dx = aimx-x;
							dz = aimz-z;
							naction = -1;
							update = false;
							droty = 0;
							aimroty = Mathf.Atan2(dx,dz);
							
							setDRotY();
							action = 1;
							animation.CrossFade("run");
							speed = Random.Range(0.16f,0.2f)*kspeed*1.3f;
							animation["run"].speed = 3.7f*speed;
							
						}


						// About a 1 in 25 chance each frame to tackle when within 14 units and the
						// other team holds the ball; the human shot flags are cleared so a tackle
						// does not also shoot.
						if(bdist<14 && Random.Range(0f,25f)<1f && Mathf.Floor(Ball.holded/11)!=teamindex){
						
							GameManager.shooting = false;
							GameManager.shoot = false;
							//tacle action
							action = 3;
							aimx = ball.position.x-(Ball.x1-Ball.x) * 2;
							aimz = ball.position.z-(Ball.z1-Ball.z) * 2;
							
							dx = aimx-x;
							dz = aimz-z;
							naction = 28;
							update =false;
							roty = Mathf.Atan2(dx,dz);
							croty = Mathf.Cos(roty);
							sroty = Mathf.Sin(roty);
							animation.CrossFade("tacle");
							speed = 0.17f;
						}

					} else {
						nsame--;
					}
					//if on running action
					if (action==1) run();

				} else {

					//controlled by human
					if (!GameManager.shooting) {
						roty = GameManager.jroty;
						speed = GameManager.jspeed;
						croty = Mathf.Cos(roty);
						sroty = Mathf.Sin(roty);
						if(speed>0.1f){
							action = 1;
							animation.CrossFade("run");
							animation["run"].speed = 3.7f*speed;
						} else if(speed>0.02f){
							action = 1;
							animation.CrossFade("walk");
							animation["walk"].speed = 15f*speed;
						} else {
							speed = 0;
							action = 0;
							animation.CrossFade("still");
						}
						// Within 0.95 units the human player takes the ball; every other player in
						// control (15) is dropped to idle so only one player holds it.
						if(Vector3.Distance(ball.position,player.position) < 0.95f){
							// Ball.holded packs team and shirt number as number + teamindex*11.
							Ball.holded=number+teamindex*11;
							Ball.nholded=40;
							if (action==16) {
								ball.rigidbody.velocity = Vector3.zero;
								receiveball = 0;
							}
							foreach (Player player2 in GameManager.team1Players) {
								if(player2.action==15) player2.action=0;
							}
							foreach (Player player2 in GameManager.team2Players) {
								if(player2.action==15) player2.action=0;
							}			
							naction=0;
							action=15;
						}
					
					} else {
						action=3;
						naction=25;
						update=false;
						roty = GameManager.jroty;
						croty = Mathf.Cos(roty);
						sroty = Mathf.Sin(roty);
						animation.CrossFade("tacle");
						speed=0.17f;
					}
					if (action==1) hrun();
				}

				break;

			case 2:  // Shooting 
				shoot();
				break;

			case 3: //Tacle
				tacle();
				break;
			case 4: //jump action
				droty = 0;
				// Jump actions only trigger within 4 units: high balls give a header, middle
				// height a bicycle kick, low a volley.
				if(Vector3.Distance(transform.position, ball.position)<4){
					float v = 0;
					if(nshoot==0 && (!hcontrolled || GameManager.shooting)){
						if(ball.position.y>1.5f){
							roty = Mathf.Atan2(-transform.position.x+Random.Range(2f,3.6f)*(Random.Range(0f,1f)>0.5f?1:-1),
												(40*direction)-transform.position.z);
							croty = Mathf.Cos(roty);
							sroty = Mathf.Sin(roty);
							v = 75*kforce+Random.Range(5f,10f)*ball.rigidbody.velocity.magnitude*kforce;
							ball.rigidbody.velocity = Vector3.zero;
							action = 19;
							
							transform.position = new Vector3(ball.position.x-sroty*0.60f,transform.position.y,ball.position.z-croty*0.6f);
							shootfx = sroty*v;
							shootfz = croty*v;
							shootfy = Random.Range(0.2f,0.4f)*v;
							animation.CrossFade("heading");
							nshoot = 20;
						} else if(ball.position.y>1f){ //after jump shot if enough high
							roty = Mathf.Atan2(-transform.position.x+Random.Range(2f,3.6f)*(Random.Range(0f,1f)>0.5f?1:-1),
												(40*direction)-transform.position.z)+Mathf.PI;
							croty = Mathf.Cos(roty);
							sroty = Mathf.Sin(roty);
							
							v = 100*kforce+Random.Range(15f,25f)*ball.rigidbody.velocity.magnitude*kforce;
							ball.rigidbody.velocity = Vector3.zero;
							action = 20;
							transform.position = new Vector3(ball.position.x-sroty*0.6f,transform.position.y,ball.position.z-croty*0.6f);
							shootfx = sroty*v;
							shootfz = croty*v;
							shootfy = Random.Range(0.1f,0.2f)*v;
							animation.CrossFade("bicycle");
							nshoot = 20;
						} else { //volea shoot
							roty = Mathf.Atan2(-transform.position.x+Random.Range(2f,3.6f)*(Random.Range(0f,1f)>0.5f?1:-1),
												(40*direction)-transform.position.z);
							croty = Mathf.Cos(roty);
							sroty = Mathf.Sin(roty);
							v = Random.Range(200f,300f)*kforce;
							ball.rigidbody.velocity = Vector3.zero;
							action = 21;
							transform.position = new Vector3(ball.position.x-sroty*0.6f,transform.position.y,ball.position.z-croty*0.6f);
							shootfx = 	sroty*v;
							shootfz = 	croty*v;
							shootfy = 	Random.Range(0.1f,0.2f)*v;
							if(direction==1) {
								if(transform.position.x > ball.position.x)
									animation.CrossFade("repriseright");
								else
									animation.CrossFade("repriseleft");
							}
							else {
								if(transform.position.x > ball.position.x)
									animation.CrossFade("repriseleft");
								else
									animation.CrossFade("repriseright");
							}
							nshoot = 20;
							
							//goal other if gol nextplayer..last of other team
							Player pp;
							if(teamindex==0) pp = GameManager.team2Players[0];
							else pp = GameManager.team1Players[0];
							// A volley from beyond the other team's index 0 player sets that
							// player to action 18 with the shot force.
							if (! Ball.hidden)
							if((direction==1 && z<pp.z) || (direction==-1 && z>pp.z)){
								pp.bshootfx = Mathf.Sin(broty) * v;
								pp.bshootfz = Mathf.Cos(broty) * v;
								pp.stopdone = false;
								pp.action = 18;
								pp.nstill=0;
								pp.naction=-1;

								Debug.Log("BALL REPRISE GOAL");
							}
						}
					} else {
						// Action 0 is set when the ball is moving away from the previous position
						// (x1, z1).
						if(Vector3.SqrMagnitude(ball.position-player.position) > Vector3.SqrMagnitude(ball.position-new Vector3(x1,0,z1))) {
							action = 0;
						}//jump if ball is on the ground to move/run

						if(hcontrolled){
							roty = GameManager.jroty;
							speed = GameManager.jspeed;
							croty = Mathf.Cos(roty);
							sroty = Mathf.Sin(roty);
							if(speed>0.1f){
								action = 1;
								animation.CrossFade("run");
								animation["run"].speed = 3.7f*speed;
							} else if(speed>0.02f){
								action = 1;
								animation.CrossFade("walk");
								animation["walk"].speed = 15f*speed;
							}
							if(Vector3.Distance(ball.position,player.position) < 0.95f){
								Ball.holded=number+teamindex*11;
								Ball.nholded=40;
								if (action==16) {
									ball.rigidbody.velocity = Vector3.zero;
									receiveball = 0;
								}
								foreach (Player player2 in GameManager.team1Players) {
									if(player2.action==15) player2.action=0;
								}
								foreach (Player player2 in GameManager.team2Players) {
									if(player2.action==15) player2.action=0;
								}			
								naction=0;
								action=15;
							}
						}
						if (action==1) hrun(); //continue run
					}
				}//if distance with ball smaller than 4 meters
				break;
			case 15://controlling ball
				if (hcontrolled) {
				hcontrol();
				} else {
					control();
				}
				break;

			case 8: 
				replace();
				break;

			case 9:
				corner();
				break;
			case 109:
				cornerKick();
				break;

			case 10:
				sidekick();
				break;
			case 110:
				sidekickKick();
				break;

			case 12:
				freethrow();
				break;
			case 112:
				freethrowKick();
				break;
			case 212:
				hFreethrowKick();
				break;

			case 11:
				freethrow();
				break;
			case 111:
				penaltyKick();
				break;
			case 211:
				hPenaltyKick();
				break;

			case 16:
				getball();
				break;

			case 19:
				head();
				break;
			case 20:
				bycicle();
				break;
			case 21:
				vole();
				break;

			case 23: //sixmetre kick
				sixmetre();
				break;
			case 24:
				celebrate();
				break;
			case 25:
				goalCelebrate();
				break;
			case 26:
				handCelebrate();
				break;
			case 28:
				exit();
				break;

			case 30:
				if(!Ball.hidden) action = 0;
				replace();
				break;

			}
			break;

		case 1: //IN FOUL , with ball

			switch(action){
			case 1: //running in the final

				replace();

			break;
				//shooting  , bestplayer-only kick
			case 2:
				shoot();

			break;
			}

			//ball position static
			ball.rigidbody.position = Vector3.zero;
			ball.position = new Vector3(0f,ball.position.y,0f);
			ball.eulerAngles = Vector3.zero;

			break;
		case 2: //postgame
			if (onStage) exit();
			else player.position = new Vector3(-100f,-100f,-100f);
			break;
		}

	}

	void OnControllerColliderHit(ControllerColliderHit other) {

		if (other.gameObject.tag=="ball") {
			Ball.lastTouched = teamindex;
			Ball.lastPlayerTouched = number+teamindex*11;
		}

		// Contacts are handled only in open play, never while a keeper holds the ball, and never
		// while shooting, tackling, fallen or celebrating.
		if (phase!=10 || action==2 || action==3 || action==13 ||Ball.action!=1 || Ball.hidden || action>=24) return;
		if (other.gameObject.tag=="team0" || other.gameObject.tag=="team1"  ) {

			if (phase==10) {
				Player otherp = other.gameObject.GetComponent("Player") as Player;

				if (action!=15 && Vector3.Distance(ball.position,player.position)<2f) {
					//team defense or ai goalkeeper
					if (otherp.action==15 || otherp.action==1 || otherp.action==16 || otherp.action==4 || otherp.action==0) {
						
						nballtouched = 5;
						// A fresh holder keeps the ball for nholded frames, so bumps inside that
						// window cannot steal it.
						if (Ball.nholded>0) return;
						if (action==3 || action==14 || action==13) {
							// A tackling or fallen player who already holds the ball loses the
							// hold timer instead of regaining control.
							if(Ball.holded==(number+teamindex*11)){
								Ball.nholded = 0;
								return ;
							}
						}

						Ball.holded=number+teamindex*11;

						if(Ball.nholded <= 0 && action!=15) Ball.nholded=20;
						if (action==16) {
							ball.rigidbody.velocity = Vector3.zero;
							receiveball = 0;
						}
						
						//stop other player controlling ball
						foreach (Player player2 in GameManager.team1Players) {
							if(player2.action==15) player2.action=0;
						}
						foreach (Player player2 in GameManager.team2Players) {
							if(player2.action==15) player2.action=0;
						}
						
						//I start ball control
						action=15;
						naction = 0;

						//generar punteria hacia el oreal del campo, move

						if (!hcontrolled) {
							
							if(Mathf.Abs(x)>6f && Mathf.Abs(x)<29f) aimx = x + Random.Range(0,4)*((x>0)?1:-1);
							else if (Mathf.Abs(x)>29f) aimx = x - Random.Range(0,4)*((x>0)?1:-1);
							else aimx = Random.Range(0,7)*((x>0)?1:-1);

							// Aim 10 units ahead in the attack direction; when that would pass
							// limitz, the step is scaled by the remaining distance to 50.5 over
							// limitz, e.g. limitz 50, z 45, direction 1 gives 10*5.5/50 = 1.1.
							aimz = z + 10*direction*(((z+10*direction)*direction<limitz)?1:(Mathf.Abs((50.5f*direction-z)/limitz)));
							float dx, dz;
							dx = aimx-x;
							dz = aimz-z;
							aimroty = Mathf.Atan2(dx,dz);
							setDRotY();
						}
						
						//pseudo reboteFisico
						
						float newballx = x + sroty*0.8f;
						float newballz = z + croty*0.8f;
						
						//nullify ball force
						ball.rigidbody.velocity=Vector3.zero;

						ball.position = new Vector3(newballx,ball.position.y,newballz);
						//just bounce to continue

						animation.CrossFade("run");
						speed = Random.Range(0.14f,0.18f)*kspeed*.75f;
						animation["run"].speed = 3.7f*speed;
						return;
					}
				}

				//team part
				//if circle size intersect with xz-pos in distance circle=2*r of some part
				//if ball circle distance intersect with team circle distance
				if(otherp.action!=15 && Vector3.Distance(ball.position,otherp.transform.position)<2f) {
					//Your player is disconnected or ai
					if(action==15 || action==1 || action==16 || action==4 || action==0 ) {
						otherp.nballtouched = 5;
						
						if (otherp.action==3 || otherp.action==14 || otherp.action==13) {
							if(Ball.holded==(otherp.number+otherp.teamindex*11)){
								Ball.nholded = 0;
								return ;
							}
						}
						Ball.holded=otherp.number+otherp.teamindex*11;

						if(Ball.nholded <= 0 && otherp.action!=15) Ball.nholded=20;
						if (otherp.action==16) {
							ball.rigidbody.velocity = Vector3.zero;
							otherp.receiveball = 0;
						}
						
						//stop other player controlling ball
						foreach (Player player2 in GameManager.team1Players) {
							if(player2.action==15) player2.action=0;
						}
						foreach (Player player2 in GameManager.team2Players) {
							if(player2.action==15) player2.action=0;
						}
						
						//otherp starts ball control
						if (!otherp.hcontrolled) {
							otherp.action=15;
							
							otherp.naction = 0;
							
							//generar punteria hacia el oreal del campo, move
							if(Mathf.Abs(otherp.x)>6f && Mathf.Abs(otherp.x)<29f) otherp.aimx = otherp.x + Random.Range(0,4)*((otherp.x>0)?1:-1);
							else if (Mathf.Abs(otherp.x)>29f) otherp.aimx = otherp.x - Random.Range(0,4)*((otherp.x>0)?1:-1);
							else otherp.aimx = Random.Range(0,7)*((otherp.x>0)?1:-1);
							
							otherp.aimz = otherp.z + 10*otherp.direction*(((otherp.z+10*otherp.direction)*otherp.direction<limitz)?1:
							                                              (Mathf.Abs((50.5f*otherp.direction-otherp.z)/limitz)));
							float dx, dz;
							dx = otherp.aimx-otherp.x;
							dz = otherp.aimz-otherp.z;
							otherp.aimroty = Mathf.Atan2(dx,dz);
							
							otherp.setDRotY();
						}

						//pseudo reboteFisico
						
						float newballx = otherp.x + otherp.sroty*0.8f;
						float newballz = otherp.z + otherp.croty*0.8f;
						
						//nullify ball force
						ball.rigidbody.velocity=Vector3.zero;
						
						ball.position = new Vector3(newballx,ball.position.y,newballz);
						otherp.animation.CrossFade("run");
						otherp.speed = Random.Range(0.14f,0.18f)*kspeed*.75f;
						
						otherp.animation["run"].speed = 3.7f*otherp.speed;
						return;
					}
				}

				//Your opponent player is disconnected or ai
				if (otherp.number==11 || otherp.action==18 || otherp.action==17) return;
				
				if (otherp.action==1 || otherp.action==0 || otherp.action==15) {
					if(action==1 || action==0 || action==15) {
						//chance to fall player
						if(Random.Range(0f,50f) < 20f-((GameManager.teamcontrolled!=teamindex)?0:15)) {
							otherp.action=13;
							otherp.naction=25+Random.Range(0,10);
							otherp.animation.CrossFade("fall");
							// A fault is called if the player has not touched the ball in the last
							// 5 frames, or half the time otherwise.
							if(nballtouched<=0 || Random.Range(0f,2f)<1){
								//generate ball fault
								
								float aux = Random.Range(0f,1f);
								// Fault kind split: 60% kind 0, 25% kind 1 unless the fouler is
								// the last defender, the rest kind 2; a last defender never gets
								// kind 1, so his 25% band also goes to kind 2.
								int card = (aux<=0.6f)?0:((aux <= 0.85f && !lastDef(teamindex,number))?1:2);
						
								ballScript.exitnumber = number; //count fault for player exiting team
								ballScript.setFault(teamindex,otherp.x,otherp.z,x,z,card);
								action = -2; //slow down player and wait fault is close to start

							}
						} else {
							CharacterController opcontroll = other.gameObject.GetComponent("CharacterController") as CharacterController;
							opcontroll.Move(new Vector3(other.moveDirection.x*2.5f*speed,0,other.moveDirection.z*2.5f*speed));
						}
						// Without a fall, both players are pushed apart along the contact normal.
						controller.Move(new Vector3(-other.moveDirection.x*2.5f*speed,0,-other.moveDirection.z*2.5f*speed));
						return;
					}
				}
				
				
				//having the ball, just reprise the other and don't apply the rule if he is tacling
				if(otherp.action==3){

					//chance to fall player
					if(Random.Range(0f,5f) < 5f-((GameManager.teamcontrolled!=otherp.teamindex)?0:3)) {
						if (action == 1 || action==0 || action==15) {
							action=13;
							naction=30+Random.Range(0,20);
							animation.CrossFade("fall");
							if(otherp.nballtouched<=0 || Random.Range(0f,2f)<1-((GameManager.teamcontrolled!=otherp.teamindex)?0:0.6f)){
								//generate ball fault
								float aux = Random.Range(0f,1f);
								// Same 60/25/15 split as above, but judged on the tackling
								// opponent, who is the fouler here.
								int card = (aux<=0.6f)?0:((aux <= 0.85f && !lastDef(otherp.teamindex,otherp.number))?1:2);

								ballScript.exitnumber = otherp.number; //count fault for player exiting team
								ballScript.setFault(otherp.teamindex,
								                    x,
								                    z,
								                    otherp.x,
								                    otherp.z,
								                    card);
								
							}
							return;
						}
					}
				}
				
				//having the ball, just reprise the other and don't apply the rule if he is tacling
				if(action==3){
					//chance to fall player
					if(Random.Range(0f,5f) < 5f-((GameManager.teamcontrolled!=otherp.teamindex)?0:3)) {
						if (otherp.action == 1 || otherp.action==0 || otherp.action==15) {
							otherp.action=13;
							otherp.naction=30+Random.Range(0,20);
							otherp.animation.CrossFade("fall");
							if(nballtouched<=0 || Random.Range(0f,2f)<1){
								//generate ball fault
								float aux = Random.Range(0f,1f);
								int card = (aux<=0.6f)?0:((aux <= 0.85f && !lastDef(teamindex,number))?1:2);
								
								ballScript.exitnumber = number; //count fault for player exiting team
								ballScript.setFault(teamindex,
								                    otherp.x,
								                    otherp.z,
								                    x,
								                    z,
								                    card);
								
								
							}
						}
					}
				}

			}
		}

		if (!Ball.hidden && other.gameObject.tag=="ball") {

			if (action == 1 || action == 16 || action == 4 || action == 0) {
				Ball.lastPlayerTouched = number+teamindex*11;
				Player otherp = null;
				if(teamindex==0) otherp = (Player)GameManager.team2Players[GameManager.closer[1]];
				else otherp = (Player)GameManager.team1Players[GameManager.closer[0]];

				nballtouched = 5;
				if (Ball.nholded>0 || otherp.action==2 ||otherp.action==21 || otherp.action==19 || otherp.action==20) return;
				if (action==3 || action==14 || action==13) {
					if(Ball.holded==(number+teamindex*11)){
						Ball.nholded = 0;
						return ;
					}
				}
				Ball.holded=number+teamindex*11;

				if(Ball.nholded<=0 && action!=15) Ball.nholded=20;
				
				if (action==16) {
					ball.rigidbody.velocity = Vector3.zero;
					receiveball = 0;
				}
				
				//stop other player controlling ball
				
				foreach (Player player2 in GameManager.team1Players) {
					if(player2.action==15) player2.action=0;
				}
				foreach (Player player2 in GameManager.team2Players) {
					if(player2.action==15) player2.action=0;
				}
				
				//I start ball control
				naction = 0;
				action=15;
				float dx, dz;
				

				if(Mathf.Abs(x)>6f && Mathf.Abs(x)<29f) aimx = x + Random.Range(0,4)*((x>0)?1:-1);
				else if (Mathf.Abs(x)>29f) aimx = x - Random.Range(0,4)*((x>0)?1:-1);
				else aimx = Random.Range(0,7)*((x>0)?1:-1);

				aimz = z + 10*direction*(((z+10*direction)*direction<limitz)?1:(Mathf.Abs((50.5f*direction-z)/limitz)));
				dx = aimx-x;
				dz = aimz-z;
				//add random to aimroty
				roty += ((Random.Range(0f,1f)>0.5f)?1:-1)*Mathf.PI/2*1.5f;
				croty = Mathf.Cos(roty);
				sroty = Mathf.Sin(roty);
				
				
				//pseudo reboteFisico
				float newballx = x + sroty*0.8f;
				float newballz = z + croty*0.8f;
				
				//nullify ball force
				ball.rigidbody.velocity=Vector3.zero;
				ball.position = new Vector3(newballx,ball.position.y,newballz);
				animation.CrossFade("run");
				speed = Random.Range(0.14f,0.18f)*kspeed*.75f;
				animation["run"].speed = 3.7f*speed;
			}

		}

	}

	private void simulatePath(){
		Debug.Log("simulate path:");
		int steps = 50;
		Vector3[] path = new Vector3[steps];
		path[0] = ball.position;
		
		// The ball heading is scaled down and then kept between 0.8 and 2 units per step so 50
		// steps neither skip past the player nor stall; a zero heading would never reach 0.8 and
		// the doubling loop would not end.
		Vector3 diff = new Vector3( pfx,0,pfz)*0.001f;
		//normalize movement , big movements make missing track, 
		while (diff.magnitude > 2f){
			diff = diff/2;
		}
		//hard avoid stop if track is too little

		while (diff.magnitude<0.8f){
			diff = diff*2;
		}
		
		float mind = 10000f;
		int n = 1;
		for (int i=1;i<steps;i++) {
			n = i;
			path[i] = path[i-1]+diff;
			float d = Vector3.Distance(new Vector3(path[i].x,0,path[i].z),new Vector3(x,0,z));
			Debug.Log("path " +number+" pass x:"+path[i].x+"  pathz:"+path[i].z+"player x:"+x+"  playerz:"+z+" d:"+d);
			// The path is a straight line, so distance to the player falls then rises; the first
			// rise means the previous point n-1 was the closest.
			if(d>mind){//pass the zone
				//pass , n-1 is good
				break ;
			} else {
				mind = d;
			}
		}

		// Only chase when the closest point is more than 0.4 away; mind stays 10000 only if no
		// step ran, which the 1000 bound rejects.
		if(mind>0.4f && mind<1000f) {
			Debug.Log("ball path distance found   "+number+":"+mind);
			action = 16; //ball eta. move
			aimx = path[n-1].x;
			aimz = path[n-1].z;
			
			float dx = aimx-x;
			float dz = aimz-z;
			update = false;
			roty = Mathf.Atan2(dx,dz);
			croty = Mathf.Cos(roty);
			sroty = Mathf.Sin(roty);
			if(action!=4) action = 16; //if not a jump
			animation.CrossFade("run");
			speed = Random.Range(0.16f,0.18f)*kspeed;
			animation["run"].speed = 3.7f*speed;
			
			
			naction = -1;
			nstill = 0;
			oldpos = player.position;
			
		} else {
			action = 0;
			speed = 0;
		}
	}

	public bool lastDef(int tindex, int number) {
		if (number==0) return false;
		Player[] team;
		if (tindex==0) team = GameManager.team1Players;
		else team = GameManager.team2Players;

		bool last = true;
		for (int i=1;i<11;i++) {
			// A player counts as last defender only when no outfield teammate (indexes 1 to 10)
			// has a larger absolute z; ties still leave him last, and index 0 always returns false
			// before the loop.
			if (Mathf.Abs(team[i].z) > Mathf.Abs(team[number].z)) {
				last =false;
			}
		}
		return last;
	}

	
}
