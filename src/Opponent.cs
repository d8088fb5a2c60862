/*
 * Sets up the pre-match screen that shows the opponent. Awake works out which team the player
 * faces, either from the world cup bracket stored in PlayerPrefs or from
 * OpponentSelection.opponentTeam, then picks the localized strings, jersey, strength and a random
 * strategy, and dresses the 3D player model. Start sizes the fonts and the layout scale from the
 * screen, FixedUpdate spins the model, and OnGUI draws a 1380×900 virtual frame centred on screen,
 * with bitmap text drawn through write. The play button loads the stadium scene and Escape returns
 * to the menu, while static fields such as force, strategy and team are shared with other scenes.
 */
using System;
using UnityEngine;

public class Opponent : MonoBehaviour
{
	/// <summary>
	/// Reads the team stored for bracket slot j on the given cup day under the key
	/// cup_day_&lt;day&gt;_team_&lt;j&gt;; a missing key yields team 0.
	/// </summary>
	public int getTeam2 (int day, int j)
	{
		return PlayerPrefs.GetInt (("cup_day_" + day + "_team_" + j), 0);
	}

	public static int reg;

	/// <summary>
	/// Localized strings indexed as textes[ilang][sentence]; Awake allocates nlang rows of
	/// nsentences slots but fills only slots 0 to 14, so the rest stay null.
	/// </summary>
	private string[][] textes;

	private int nsentences = 20;

	public static int ilang = 0;

	/// <summary>
	/// Font tier from 1 to 5, set in Start by screen width; OnGUI reads font0[size - 1].
	/// </summary>
	private int size;

	private float w;

	private float f;

	/// <summary>
	/// Layout scale, the smaller of height/800 and width/1280, applied to positions inside the
	/// 1380×900 virtual frame.
	/// </summary>
	private float scl;

	public Font[] font0;

	public GameObject player;

	public Texture jersey1;

	public Texture screen;

	public Texture title2104;

	public Texture title;

	public Texture[] titles;

	public Texture hair1;

	public Texture hair2;

	public Texture hair3;

	public Texture body1;

	public Texture body2;

	public Texture body3;

	public Camera objCamera;

	public Texture font1;

	public Texture font2;

	public Texture font3;

	public static float fontsize;

	public Texture buttonTexture;

	public AudioClip buttonClip;

	public static string team;

	/// <summary>
	/// Y rotation of the player model in degrees, advanced by FixedUpdate and kept within 0 to 360.
	/// </summary>
	private float yrot = 120f;

	public static bool debug = true;

	public static int nlang = 6;

	public static int day = 17;

	public static int force = 100;

	public static int strategy = 1;

	public static int device;

	public void Awake ()
	{
		Opponent.device = 1;
		// The cup day drives the opponent choice below; a missing key gives day 0.
		Opponent.day = PlayerPrefs.GetInt ("poolday", 0);
		Debug.Log ("day:" + Opponent.day);
		// groupTeam is read only to be logged.
		int groupTeam = 0;
		if (Menu3D.worldcup) {
			groupTeam = PlayerPrefs.GetInt ("team_" + (Menu3D.groupe * 4 + 1), 0);
			Debug.Log ("cup day:" + Opponent.day);
			// Before day 10 the opponent comes from a fixed list indexed by day; from day 10 on it
			// is the team paired with the player in the stored bracket.
			if (Opponent.day < 10) {
				OpponentSelection.opponentTeam = Menu3D.adversaires [Opponent.day];
			} else {
				// Finds the player's bracket slot among 16; if several slots match the last one
				// wins, and if none matches slot stays 0.
				int slot = 0;
				for (int i = 0; i < 16; i++) {
					if (TeamSelection.playerTeam == this.getTeam2 (Opponent.day, i)) {
						slot = i;
					}
				}
				// Days 10 to 12 pair slots within each group of four, 0 with 1 and 2 with 3; for
				// example slot 6 gives group 1, offset 2, so the opponent is slot 7.
				if (Opponent.day < 13) {
					int group = (int)Mathf.Floor (slot / 4);
					int offset = slot - group * 4;
					if (offset == 0) {
						OpponentSelection.opponentTeam = this.getTeam2 (Opponent.day, slot + 1);
					} else if (offset % 4 == 1) {
						OpponentSelection.opponentTeam = this.getTeam2 (Opponent.day, slot - 1);
					}
					if (offset % 4 == 2) {
						OpponentSelection.opponentTeam = this.getTeam2 (Opponent.day, slot + 1);
					}
					if (offset % 4 == 3) {
						OpponentSelection.opponentTeam = this.getTeam2 (Opponent.day, slot - 1);
					}
				} else if (slot % 2 == 0) {
					// From day 13 on slots pair by parity: an even slot n faces n + 1 and an odd
					// slot n faces n - 1, so slot 5 faces slot 4.
					OpponentSelection.opponentTeam = this.getTeam2 (Opponent.day, slot + 1);
				} else if (slot % 2 == 1) {
					OpponentSelection.opponentTeam = this.getTeam2 (Opponent.day, slot - 1);
				}
			}
			Debug.Log ("zeteam:" + groupTeam);
		}
		if (!Menu3D.debug) {
			// The language index picks a row of textes.
			switch (Application.systemLanguage) {
			case SystemLanguage.English:
				Opponent.ilang = 0;
				break;
			case SystemLanguage.French:
				Opponent.ilang = 1;
				break;
			case SystemLanguage.Spanish:
				Opponent.ilang = 2;
				break;
			case SystemLanguage.German:
				Opponent.ilang = 3;
				break;
			case SystemLanguage.Italian:
				Opponent.ilang = 4;
				break;
			case SystemLanguage.Portuguese:
				Opponent.ilang = 5;
				break;
			// Any system language not listed falls back to row 0.
			default:
				Opponent.ilang = 0;
				break;
			}
			// Needs opponentTeam settled above; when the opponent's team colour matches the
			// player's, the alternate jersey is used so the two sides look different.
			this.jersey1 = TeamSelection.teamJerseys [OpponentSelection.opponentTeam];
			if (TeamSelection.teamColors [OpponentSelection.opponentTeam] == TeamSelection.teamColors [TeamSelection.playerTeam]) {
				this.jersey1 = TeamSelection.teamJerseys_b [OpponentSelection.opponentTeam];
			}
			Opponent.team = TeamSelection.team2014 [OpponentSelection.opponentTeam];
		} else {
			// In debug mode the team name is a fixed literal, the jersey keeps its Inspector value
			// and ilang keeps its current value.
			Opponent.team = "arsenal";
		}
		// The rows must exist before the string assignments below, which fill six language blocks.
		this.textes = new string[Opponent.nlang] [];
		for (int j = 0; j < Opponent.nlang; j++) {
			this.textes [j] = new string[this.nsentences];
		}
		if (Menu3D.worldcup) {
			Opponent.force = TeamSelection.strength2014 [OpponentSelection.opponentTeam];
		} else {
			Opponent.force = TeamSelection.strength2014 [OpponentSelection.opponentTeam];
		}
		this.textes [0] [0] = "your";
		this.textes [0] [1] = "opponent";
		this.textes [0] [2] = "strength";
		this.textes [0] [3] = "%";
		this.textes [0] [4] = "friendly";
		this.textes [0] [5] = "world cup";
		this.textes [0] [6] = "play";
		this.textes [0] [7] = "loading";
		this.textes [0] [8] = "shadows on";
		this.textes [0] [9] = "shadows off";
		this.textes [0] [10] = "sound fx on";
		this.textes [0] [11] = "sound fx off";
		this.textes [0] [12] = "change team";
		this.textes [0] [13] = "credits";
		this.textes [0] [14] = "quit";
		this.textes [1] [0] = "votre";
		this.textes [1] [1] = "adversaire";
		this.textes [1] [2] = "force";
		this.textes [1] [3] = "%";
		this.textes [1] [4] = "amical";
		this.textes [1] [5] = "world cup";
		this.textes [1] [6] = "jouer";
		this.textes [1] [7] = "chargement";
		this.textes [1] [8] = "avec ombres";
		this.textes [1] [9] = "sans ombres";
		this.textes [1] [10] = "avec sons";
		this.textes [1] [11] = "sans sons";
		this.textes [1] [12] = "changer equipe";
		this.textes [1] [13] = "credits";
		this.textes [1] [14] = "quitter";
		this.textes [2] [0] = "tu";
		this.textes [2] [1] = "adversario";
		this.textes [2] [2] = "fuerza";
		this.textes [2] [3] = "%";
		this.textes [2] [4] = "amistoso";
		this.textes [2] [5] = "world cup";
		this.textes [2] [6] = "jugar";
		this.textes [2] [7] = "chargement";
		this.textes [2] [8] = "sombras activadas";
		this.textes [2] [9] = "sombras desactivada";
		this.textes [2] [10] = "efectos de sonido activados";
		this.textes [2] [11] = "efectos de sonido desactivados";
		this.textes [2] [12] = "cambiar equipo";
		this.textes [2] [13] = "creditos";
		this.textes [2] [14] = "quitter";
		this.textes [3] [0] = "deine";
		this.textes [3] [1] = "gegner";
		this.textes [3] [2] = "starke";
		this.textes [3] [3] = "%";
		this.textes [3] [4] = "freundschaftsspiel";
		this.textes [3] [5] = "world cup";
		this.textes [3] [6] = "spielen";
		this.textes [3] [7] = "chargement";
		this.textes [3] [8] = "Schatten an";
		this.textes [3] [9] = "Schatten aus";
		this.textes [3] [10] = "Klangeffekte an";
		this.textes [3] [11] = "Klangeffekte aus";
		this.textes [3] [12] = "Mannschaft wechseln";
		this.textes [3] [13] = "credits";
		this.textes [3] [14] = "quitter";
		this.textes [4] [0] = "la tua";
		this.textes [4] [1] = "avversario";
		this.textes [4] [2] = "forza";
		this.textes [4] [3] = "%";
		this.textes [4] [4] = "amichevole";
		this.textes [4] [5] = "world cup";
		this.textes [4] [6] = "giocare";
		this.textes [4] [7] = "chargement";
		this.textes [4] [8] = "ombre on ";
		this.textes [4] [9] = "ombre off";
		this.textes [4] [10] = "suoni fx on";
		this.textes [4] [11] = "suoni fx off";
		this.textes [4] [12] = "cambia squadra";
		this.textes [4] [13] = "crediti";
		this.textes [4] [14] = "quitter";
		this.textes [5] [0] = "a sua";
		this.textes [5] [1] = "oponente";
		this.textes [5] [2] = "forca";
		this.textes [5] [3] = "%";
		this.textes [5] [4] = "amigavel";
		this.textes [5] [5] = "world cup";
		this.textes [5] [6] = "jogar";
		this.textes [5] [7] = "chargement";
		this.textes [5] [8] = "ligar sombras";
		this.textes [5] [9] = "desligar sombras";
		this.textes [5] [10] = "ligar sonoros";
		this.textes [5] [11] = "desligar sonoros";
		this.textes [5] [12] = "mudar de equipa";
		this.textes [5] [13] = "creditos";
		this.textes [5] [14] = "quitter";
		// Runs after jersey1 is chosen so the model wears the opponent's jersey.
		this.setPlayer ();
		// Random.Range with integers excludes the upper bound, so strategy is 0 to 4 and the
		// configuration passed to GameManager is 1 to 5; the same index picks the name from
		// Strategy3D.strats in OnGUI.
		Opponent.strategy = UnityEngine.Random.Range (0, 5);
		GameManager.oppoconfiguration = Opponent.strategy + 1;
	}

	/// <summary>
	/// Dresses the child named PM_player: material 0 takes the jersey, 1 the body and 2 the hair,
	/// with one of four random body and hair pairs. The shoot cross-fade started here is replaced
	/// when Start cross-fades to the looping still clip, since Unity runs Awake before Start.
	/// </summary>
	private void setPlayer ()
	{
		SkinnedMeshRenderer smr = null;
		this.player.animation.CrossFade ("shoot");
		foreach (Transform child in this.player.transform) {
			if (child.gameObject.name == "PM_player") {
				smr = (child.gameObject.GetComponent ("SkinnedMeshRenderer") as SkinnedMeshRenderer);
				break;
			}
		}
		smr.materials [0].mainTexture = this.jersey1;
		switch (UnityEngine.Random.Range (0, 4)) {
		case 0:
			smr.materials [2].mainTexture = this.hair2;
			smr.materials [1].mainTexture = this.body1;
			break;
		case 1:
			smr.materials [2].mainTexture = this.hair1;
			smr.materials [1].mainTexture = this.body1;
			break;
		case 2:
			smr.materials [2].mainTexture = this.hair2;
			smr.materials [1].mainTexture = this.body2;
			break;
		case 3:
			smr.materials [2].mainTexture = this.hair3;
			smr.materials [1].mainTexture = this.body3;
			break;
		}
	}

	private void Start ()
	{
		this.size = 1;
		float fsize = 0.3f;
		// Later width checks override earlier ones, so the last threshold reached wins; a
		// 1000-pixel-wide screen gets size 3 and fontsize 128 × 0.8 × 0.4 = 40.96.
		if (Screen.width >= 600) {
			this.size = 2;
			fsize = 0.5f;
		}
		if (Screen.width >= 900) {
			this.size = 3;
			fsize = 0.8f;
		}
		if (Screen.width >= 1280) {
			this.size = 4;
			fsize = 1f;
		}
		if (Screen.width >= 1600) {
			this.size = 5;
			fsize = 1.5f;
		}
		this.f = Screen.height / 800f;
		this.w = Screen.width / 1280f;
		// Taking the smaller ratio keeps the frame's aspect; 1920×1080 gives f = 1.35 and w = 1.5,
		// so scl = 1.35.
		this.scl = ((this.f >= this.w) ? this.w : this.f);
		Opponent.fontsize = 128f * fsize * 0.4f;
		this.player.animation ["still"].speed = 0.5f;
		this.player.animation ["still"].wrapMode = WrapMode.Loop;
		this.player.animation.CrossFade ("still");
	}

	private void Update ()
	{
		// Escape leaves for the menu, playing the click only when the sound preference, default 1,
		// is on.
		if (Input.GetKey (KeyCode.Escape)) {
			if (PlayerPrefs.GetInt ("sound", 1) == 1) {
				AudioSource.PlayClipAtPoint (this.buttonClip, Camera.main.transform.position);
			}
			Application.LoadLevel ("Menu");
		}
	}

	private void FixedUpdate ()
	{
		// Adds 0.25 degrees per physics step; with a 0.02-second fixed step that is 12.5 degrees a
		// second, one full turn every 28.8 seconds.
		this.yrot += 0.25f;
		if (this.yrot > 360f) {
			this.yrot -= 360f;
		}
		this.player.transform.eulerAngles = new Vector3 (5f, this.yrot, 0f);
	}

	private void OnGUI ()
	{
		Texture texture = this.title2104;
		// OnGUI redraws everything on every GUI event, and Pools.phase is reset to 0 each time.
		Pools.phase = 0;
		GUIStyle sty = new GUIStyle ();
		sty.font = this.font0 [this.size - 1];
		sty.normal.textColor = Color.white;
		sty.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		// The backdrop is centred: with scl = 1 on a 1280×800 screen its left edge is (1280 −
		// 1380) / 2 = −50, and write measures its x and y from this same corner.
		GUI.DrawTexture (new Rect ((Screen.width - 1380f * this.scl) / 2f, (Screen.height - 900f * this.scl) / 2f, 1380f * this.scl, 900f * this.scl), this.screen, ScaleMode.ScaleToFit, true, 0f);
		GUI.DrawTexture (new Rect ((Screen.width - 1380f * this.scl + 124f * this.scl) / 2f, (Screen.height - 900f * this.scl + 112f * this.scl) / 2f, 450f * this.scl, 240f * this.scl), texture, ScaleMode.ScaleToFit, true, 0f);
		// OnGUI runs several times a frame for layout and input events, so the player camera is
		// rendered only in the Repaint pass, after the backdrop textures.
		if (Event.current.type == EventType.Repaint) {
			this.objCamera.Render ();
		}
		// Each scale divides by a string length, so the drawn width len × fontsize × scale is
		// fixed: the opponent word always spans 6 glyph cells centred at 690 × scl, half the frame
		// width, and the first word reuses that glyph size. For "opponent", 8 letters, the scale
		// is 0.75.
		this.write (this.textes [Opponent.ilang] [0], 690f * this.scl - this.textes [Opponent.ilang] [0].Length * Opponent.fontsize * (6f / this.textes [Opponent.ilang] [1].Length) / 2f, 75f * this.scl, this.font1, 6f / this.textes [Opponent.ilang] [1].Length);
		this.write (this.textes [Opponent.ilang] [1], 690f * this.scl - this.textes [Opponent.ilang] [1].Length * Opponent.fontsize * (6f / this.textes [Opponent.ilang] [1].Length) / 2f, 110f * this.scl, this.font1, 6f / this.textes [Opponent.ilang] [1].Length);
		// The team name likewise spans 6 cells, centred at 1090 × scl.
		this.write (Opponent.team, 1090f * this.scl - Opponent.team.Length * Opponent.fontsize * (6f / Opponent.team.Length) / 2f, 92f * this.scl, this.font2, 6f / Opponent.team.Length);
		// The strength label spans 5 cells; the value below it is drawn at 6 divided by that
		// label's length.
		this.write (this.textes [Opponent.ilang] [2], 690f * this.scl - this.textes [Opponent.ilang] [2].Length * Opponent.fontsize / 2f * (5f / this.textes [Opponent.ilang] [2].Length), 180f * this.scl, this.font3, 5f / this.textes [Opponent.ilang] [2].Length);
		this.write (Opponent.force + this.textes [Opponent.ilang] [3], 700f * this.scl - (Opponent.force + this.textes [1] [3]).Length * Opponent.fontsize / 2f * (6f / this.textes [Opponent.ilang] [2].Length), 230f * this.scl, this.font3, 6f / this.textes [Opponent.ilang] [2].Length);
		// Rows below start at dy and step down by h; two steps are taken before the play button,
		// leaving one empty row.
		float dy = (Screen.height - 900f * this.scl) / 2f + 380f * this.scl;
		float h = 84f * this.scl;
		this.write (Strategy3D.strats [Opponent.strategy], 280f * this.scl - Strategy3D.strats [Opponent.strategy].Length * Opponent.fontsize / 2f, dy, this.font2, 1f);
		dy += h;
		// gameType 0 shows the friendly label; any other value shows the world cup label, squeezed
		// to span 8 cells.
		if (Menu3D.gameType == 0) {
			this.write (this.textes [Opponent.ilang] [4], 290f * this.scl - this.textes [Opponent.ilang] [4].Length * Opponent.fontsize / 2f, dy, this.font3, 1f);
		} else {
			this.write (this.textes [Opponent.ilang] [5], 290f * this.scl - this.textes [Opponent.ilang] [5].Length * Opponent.fontsize / 2f * (8f / this.textes [Opponent.ilang] [5].Length), dy, this.font3, 8f / this.textes [Opponent.ilang] [5].Length);
		}
		dy += h;
		dy += h;
		// The button shows only its texture and the play text is drawn by the label over the same
		// rect afterwards; a click resets halftime and loads stadium1.
		if (GUI.Button (new Rect ((Screen.width - 1380f * this.scl) / 2f + 75f * this.scl, dy, 420f * this.scl, 80f * this.scl), this.buttonTexture, GUI.skin.label)) {
			if (PlayerPrefs.GetInt ("sound", 1) == 1) {
				AudioSource.PlayClipAtPoint (this.buttonClip, Camera.main.transform.position);
			}
			GameManager.halftime = 0;
			Application.LoadLevel ("stadium1");
		}
		GUI.Label (new Rect ((Screen.width - 1380f * this.scl) / 2f + 75f * this.scl, dy, 420f * this.scl, 80f * this.scl), this.textes [Opponent.ilang] [6], sty);
		dy += h;
	}

	/// <summary>
	/// Draws s one glyph at a time from a 1024-pixel atlas of 128-pixel cells, six cells per row,
	/// with row 0 at the top. Letters a to z map to cells 0 to 25, '0' to ':' to 30 to 40 and '%'
	/// to 27; any other character, uppercase or accented, keeps cell 0. Spaces draw nothing but
	/// still take up width, because x uses the character index i.
	/// </summary>
	private void write (string s, float x, float y, Texture font, float scale)
	{
		float xoffset = 0f;
		float yoffset = 0f;
		char[] tabs = s.ToCharArray ();
		for (int i = 0; i < tabs.Length; i++) {
			int t = 0;
			char c = tabs [i];
			if (c == ' ') {
				continue;
			}
			if (c >= 'a' && c <= 'z') {
				t = c - 'a';
			}
			if (c >= '0' && c <= ':') {
				t = c - 18;
			}
			if (c == '%') {
				t = 27;
			}
			// t is an int, so t / 6 is already whole. For '%', cell 27 is row 4, column 3, giving
			// u = 384/1024 and v = (896 − 512)/1024 = 0.375.
			yoffset = Mathf.Floor (t / 6);
			xoffset = t - yoffset * 6f;
			// Positions are measured from the top-left of the centred 1380×900 frame, and each
			// cell is fontsize × scale pixels square.
			GUI.DrawTextureWithTexCoords (new Rect ((Screen.width - 1380f * this.scl) / 2f + x + i * Opponent.fontsize * scale, (Screen.height - 900f * this.scl) / 2f + y, Opponent.fontsize * scale, Opponent.fontsize * scale), font, new Rect (xoffset * 128f / 1024f, (896f - yoffset * 128f) / 1024f, 128f / 1024f, 128f / 1024f), true);
		}
	}
}
