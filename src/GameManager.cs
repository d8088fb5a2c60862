using UnityEngine;

/// <summary>
/// Runs the match in stadium1: puts both teams in their formations, starts each kick-off, keeps
/// the shared state the players read (distances to the ball, closest players, possession, the
/// human's player and keys), counts goals and the clock, and ends the match.
/// </summary>
public class GameManager : MonoBehaviour {
	public static Player[] team1Players;
	public static Player[] team2Players;
	public static Player[] referees;
	public static int[] closer = new int[2];
	public static float jroty = 0;
	public static float walkAngle = 0;
	public static float jspeed = 0;
	public static float jshootforce = 0;
	public static bool shoot = false;
	public static bool shooting = false;
	public static int teamcontrolled = 0;
	public static string[][] textes;
	public static float fontsize;
	public static float starttime = 0;
	public static float pausetime = 10;
	public static int halftime = 0;
	public static int configuration = 2;
	public static int oppoconfiguration = 2;
	public static int[] score = new int[2];
	// Seconds of play in a half; the screen shows them as 45 minutes.
	public static float halfduration = 150;
	public static float clock = 0;
	public static int nlang = 6;
	int nsentences = 25;
	int size;
	float endtime = -1;
	Ball ballScript;
	Transform ball;

	void Awake () {
		team1Players = new Player[11];
		team2Players = new Player[11];
		referees = new Player[3];
		for (int t = 0; t < 2; t++) {
			foreach (GameObject o in GameObject.FindGameObjectsWithTag("team" + t)) {
				Player p = o.GetComponent("Player") as Player;
				(t == 0 ? team1Players : team2Players)[p.number] = p;
			}
		}
		GameObject[] refs = GameObject.FindGameObjectsWithTag("referee");
		for (int i = 0; i < 3; i++) {
			referees[i] = refs[i].GetComponent("Player") as Player;
		}
		ball = GameObject.FindGameObjectsWithTag("ball")[0].transform;
		ballScript = ball.GetComponent(typeof(Ball)) as Ball;
		ballScript.popupBox = GameObject.FindGameObjectsWithTag("popup")[0].GetComponent(typeof(PopupBoxCS)) as PopupBoxCS;
		(GameObject.FindGameObjectsWithTag("MainCamera")[0].GetComponent(typeof(CameraScript)) as CameraScript).target = ball;
		setFormation(team1Players, configuration, 1, Menu3D.force);
		setFormation(team2Players, oppoconfiguration, -1, Opponent.force);
		// The jerseys, as Opponent chose them: the second one when the colours clash.
		setJersey(team1Players, TeamSelection.teamJerseys[TeamSelection.playerTeam]);
		setJersey(team2Players, TeamSelection.teamColors[OpponentSelection.opponentTeam] == TeamSelection.teamColors[TeamSelection.playerTeam] ? TeamSelection.teamJerseys_b[OpponentSelection.opponentTeam] : TeamSelection.teamJerseys[OpponentSelection.opponentTeam]);
		// The main referee near the centre, the linesmen on opposite touch lines.
		setReferee(referees[0], -6, -4);
		setReferee(referees[1], 34.8f, -26);
		setReferee(referees[2], -34.8f, 26);
		score = new int[2];
		clock = 0;
		halftime = 0;
		shoot = false;
		shooting = false;
		jspeed = 0;
		MarkScript.target = null;
		Ball.nfault = 0;
		Ball.isPenalty = false;
		Ball.gon = false;
		Ball.movewy = false;
		Ball.holderteam = 0;
		Ball.lastscorer = 1;
		kickoff(0);

		size = 1;
		float s = 0.3f;
		if (Screen.width >= 600) { size = 2; s = 0.5f; }
		if (Screen.width >= 900) { size = 3; s = 0.8f; }
		if (Screen.width >= 1280) { size = 4; s = 1f; }
		if (Screen.width >= 1600) { size = 5; s = 1.5f; }
		fontsize = (128f * s) * 0.4f;
		setTextes();
	}

	/// <summary>
	/// Puts a team in its formation (a row of Strategy3D.start_positions): y is the depth of the
	/// kick-off spot in its own half, z the position when attacking, w the line (1 defence, 2
	/// midfield, 3 attack). Direction 1 attacks the goal at +z.
	/// </summary>
	void setFormation (Player[] team, int conf, int direction, int force) {
		Vector4[] positions = Strategy3D.start_positions[conf];
		for (int i = 0; i < 11; i++) {
			Player p = team[i];
			p.direction = direction;
			p.orix = positions[i].x * direction;
			p.oriz = -positions[i].y * direction;
			p.startx = p.orix;
			p.startz = -positions[i].z * direction;
			// Forwards are type 1, defenders type 3.
			p.type = (i == 0 ? 0 : 4 - (int)positions[i].w);
			// The two forwards' spots beside the ball when their side kicks off.
			p.orix2 = (i == 9 ? -1.5f : 1.5f) * direction;
			p.oriz2 = -0.8f * direction;
			p.kspeed = 0.7f + 0.3f * force / 100f;
			p.kforce = p.kspeed;
			p.onStage = true;
		}
	}

	void setJersey (Player[] team, Texture jersey) {
		foreach (Player p in team) {
			foreach (Transform child in p.transform) {
				if (child.gameObject.name == "PM_player") {
					SkinnedMeshRenderer smr = child.gameObject.GetComponent("SkinnedMeshRenderer") as SkinnedMeshRenderer;
					smr.materials[0].mainTexture = jersey;
				}
			}
		}
	}

	void setReferee (Player referee, float x, float z) {
		referee.orix = x;
		referee.oriz = z;
		referee.aimx = x;
		referee.aimz = z;
		referee.x = x;
		referee.z = z;
		referee.transform.position = new Vector3(x, 0, z);
	}

	/// <summary>
	/// Everyone to their spot for a kick-off by the given side; play starts pausetime seconds
	/// later. The players stand there already (start of a half).
	/// </summary>
	void kickoff (int team) {
		foreach (Player[] players in new Player[][] {team1Players, team2Players}) {
			foreach (Player p in players) {
				// A sent-off player stays off the pitch.
				if (!p.onStage) continue;
				bool forward = p.teamindex == team && p.number >= 9;
				p.x = forward ? p.orix2 : p.orix;
				p.z = forward ? p.oriz2 : p.oriz;
				p.aimx = p.x;
				p.aimz = p.z;
				p.engage = forward;
				p.phase = 1;
				p.action = 1;
				p.transform.position = new Vector3(p.x, 0, p.z);
			}
		}
		starttime = Time.time;
		pausetime = 3;
		ball.position = new Vector3(0, 0.216f, 0);
		ball.rigidbody.velocity = Vector3.zero;
	}

	void FixedUpdate () {
		float bx = ball.position.x, by = ball.position.y, bz = ball.position.z;
		// Kick-off: once the pause is over, everyone plays.
		if (team1Players[0].phase == 1 && Time.time > starttime + pausetime) {
			foreach (Player p in team1Players) p.phase = 10;
			foreach (Player p in team2Players) p.phase = 10;
			foreach (Player p in referees) {
				p.phase = 10;
				p.action = 0;
			}
			Ball.action = 1;
			Ball.phase = 10;
			Ball.gon = false;
			Ball.movewy = false;
		}
		for (int t = 0; t < 2; t++) {
			Player[] team = (t == 0 ? team1Players : team2Players);
			float best = -1;
			foreach (Player p in team) {
				p.bdist = p.onStage ? Vector3.SqrMagnitude(ball.position - p.transform.position) : 0;
				if (p.onStage && (best < 0 || p.bdist < best)) {
					best = p.bdist;
					closer[t] = p.number;
				}
				if (p.action == 15) Ball.holderteam = t;
			}
		}
		// The side whose closest player is nearer is going to have the ball.
		int next = (team1Players[closer[0]].bdist <= team2Players[closer[1]].bdist ? 0 : 1);
		Ball.nextholder[next] += 1;
		Ball.nextholder[1 - next] = 0;
		setHuman();
		if (team1Players[0].phase != 10) {
			if (endtime > 0 && Time.time > endtime + 6) endMatch();
			return;
		}
		// A goal: over a goal line between the posts and under the bar.
		if (Ball.action == 1 && Ball.butcountdown == 0 && !Ball.hidden && Mathf.Abs(bz) > Ball.limitz && Mathf.Abs(bx) < Ball.limitgoalx && by < 2.44f) {
			int team = (team1Players[1].direction == (bz > 0 ? 1 : -1) ? 0 : 1);
			int scorer = -1;
			// A keeper or the other side's last touch scores without celebrating.
			if (Ball.lastPlayerTouched / 11 == team && Ball.lastPlayerTouched % 11 != 0) scorer = Ball.lastPlayerTouched % 11;
			score[team] += 1;
			Ball.lastscorer = team;
			ballScript.setCelebrate(team, scorer);
			if (scorer != -1) Ball.butcountdown = 300;
		}
		// A celebration the scorer no longer runs (a keeper took the ball) still ends in a kick-off.
		if (Ball.butcountdown > 100 && (ballScript.scorer == null || ballScript.scorer.action != 25)) Ball.butcountdown = 100;
		if (Ball.action == 1 && Ball.butcountdown == 0) clock += Time.deltaTime;
		if (clock >= halfduration && Ball.action == 1 && Ball.butcountdown == 0 && !Ball.hidden) {
			if (halftime == 0) {
				secondHalf();
			} else {
				fullTime();
			}
		}
	}

	/// <summary>
	/// The human's player: the team-0 outfield player nearest the ball, or the taker a set piece
	/// marked. He carries the mark.
	/// </summary>
	void setHuman () {
		Player h = null;
		if (Ball.action != 1 && MarkScript.target != null) {
			h = MarkScript.target.GetComponent("Player") as Player;
			if (h != null && (h.teamindex != teamcontrolled || h.number == 0)) h = null;
		}
		if (h == null) {
			foreach (Player p in team1Players) {
				if (p.number == 0 || !p.onStage) continue;
				if (h == null || p.bdist < h.bdist) h = p;
			}
		}
		foreach (Player p in team1Players) p.hcontrolled = (p == h);
		if (Ball.action == 1 && h != null) MarkScript.target = h.transform;
	}

	/// <summary>Ends change and the side that did not kick off the first half kicks off.</summary>
	void secondHalf () {
		halftime = 1;
		clock = 0;
		foreach (Player[] players in new Player[][] {team1Players, team2Players}) {
			foreach (Player p in players) {
				p.direction = -p.direction;
				p.orix = -p.orix;
				p.oriz = -p.oriz;
				p.startx = -p.startx;
				p.startz = -p.startz;
				p.orix2 = -p.orix2;
				p.oriz2 = -p.oriz2;
			}
		}
		foreach (Player p in referees) {
			p.orix = -p.orix;
			p.oriz = -p.oriz;
		}
		kickoff(1);
	}

	/// <summary>The final whistle: everyone walks off, then the result.</summary>
	void fullTime () {
		endtime = Time.time;
		Ball.action = 0;
		foreach (Player[] players in new Player[][] {team1Players, team2Players, referees}) {
			foreach (Player p in players) {
				p.phase = 2;
				p.action = 28;
				p.aimx = -37;
				p.aimz = p.z / 2;
				p.nsame = 1;
				p.speed = 0;
				p.naction = Random.Range(1, 40);
				p.animation.CrossFade("still");
			}
		}
		ballScript.cameraScript.target = ball;
	}

	void endMatch () {
		endtime = -1;
		if (Menu3D.worldcup) {
			Cup.endMatch(score[0], score[1]);
		} else {
			Application.LoadLevel("Menu");
		}
	}

	void Update () {
		float dx = 0, dz = 0;
		if (Input.GetKey(KeyCode.W)) dz += 1;
		if (Input.GetKey(KeyCode.S)) dz -= 1;
		if (Input.GetKey(KeyCode.D)) dx += 1;
		if (Input.GetKey(KeyCode.A)) dx -= 1;
		if (dx != 0 || dz != 0) {
			jroty = Mathf.Atan2(dx, dz);
			walkAngle = jroty * Mathf.Rad2Deg;
			jspeed = 0.18f;
		} else {
			jspeed = 0;
		}
		// Space held charges the kick (under 12 a pass, over a shot); its release kicks.
		if (Input.GetKey(KeyCode.Space)) {
			if (!shooting) jshootforce = 0;
			shooting = true;
			if (jshootforce < 30) jshootforce += 0.5f;
		} else if (shooting) {
			shooting = false;
			shoot = true;
		}
	}

	void OnGUI () {
		GUIStyle sty = new GUIStyle();
		sty.normal.textColor = Color.white;
		sty.alignment = TextAnchor.MiddleCenter;
		string minute = (int)(clock / halfduration * 45 + halftime * 45) + "'";
		GUI.Label(new Rect(20, 10, 300, 40), Menu3D.team, sty);
		GUI.Label(new Rect(320, 10, 120, 40), score[0] + " - " + score[1], sty);
		GUI.Label(new Rect(440, 10, 300, 40), Opponent.team, sty);
		GUI.Label(new Rect(740, 10, 120, 40), minute, sty);
		if (endtime > 0) {
			GUI.Label(new Rect(Screen.width / 2 - 300, Screen.height / 2 - 40, 600, 80), "full time  " + Menu3D.team + " " + score[0] + " - " + score[1] + " " + Opponent.team, sty);
		}
	}

	/// <summary>Entry 7 is the tutorials' title; 18 to 24 their sentences, which Ball joins.</summary>
	void setTextes () {
		textes = new string[nlang][];
		for (int i = 0; i < nlang; i++) {
			textes[i] = new string[nsentences];
		}
		textes[0][7] = "how to play";
		textes[0][18] = "aim with w a s d ";
		textes[0][19] = "and press space to kick. ";
		textes[0][20] = "a short press passes, a long press shoots.";
		textes[0][21] = "corner: aim with w a s d ";
		textes[0][22] = "and press space to cross the ball.";
		textes[0][23] = "penalty: move your keeper with w a s d ";
		textes[0][24] = "and press space to dive.";

		textes[1][7] = "comment jouer";
		textes[1][18] = "visez avec w a s d ";
		textes[1][19] = "et appuyez sur espace pour tirer. ";
		textes[1][20] = "un appui court passe, un appui long tire.";
		textes[1][21] = "corner : visez avec w a s d ";
		textes[1][22] = "et appuyez sur espace pour centrer.";
		textes[1][23] = "penalty : deplacez votre gardien avec w a s d ";
		textes[1][24] = "et appuyez sur espace pour plonger.";

		textes[2][7] = "como jugar";
		textes[2][18] = "apunta con w a s d ";
		textes[2][19] = "y pulsa espacio para chutar. ";
		textes[2][20] = "una pulsacion corta pasa, una larga tira.";
		textes[2][21] = "corner: apunta con w a s d ";
		textes[2][22] = "y pulsa espacio para centrar.";
		textes[2][23] = "penalti: mueve a tu portero con w a s d ";
		textes[2][24] = "y pulsa espacio para lanzarte.";

		textes[3][7] = "so wird gespielt";
		textes[3][18] = "ziele mit w a s d ";
		textes[3][19] = "und drucke die leertaste zum schiessen. ";
		textes[3][20] = "kurz drucken passt, lang drucken schiesst.";
		textes[3][21] = "ecke: ziele mit w a s d ";
		textes[3][22] = "und drucke die leertaste zum flanken.";
		textes[3][23] = "elfmeter: bewege deinen torwart mit w a s d ";
		textes[3][24] = "und drucke die leertaste zum hechten.";

		textes[4][7] = "come giocare";
		textes[4][18] = "mira con w a s d ";
		textes[4][19] = "e premi spazio per calciare. ";
		textes[4][20] = "una pressione breve passa, una lunga tira.";
		textes[4][21] = "calcio d'angolo: mira con w a s d ";
		textes[4][22] = "e premi spazio per crossare.";
		textes[4][23] = "rigore: muovi il portiere con w a s d ";
		textes[4][24] = "e premi spazio per tuffarti.";

		textes[5][7] = "como jogar";
		textes[5][18] = "aponte com w a s d ";
		textes[5][19] = "e carregue em espaco para chutar. ";
		textes[5][20] = "um toque curto passa, um toque longo remata.";
		textes[5][21] = "canto: aponte com w a s d ";
		textes[5][22] = "e carregue em espaco para cruzar.";
		textes[5][23] = "penalti: mova o seu guarda-redes com w a s d ";
		textes[5][24] = "e carregue em espaco para mergulhar.";
	}
}
