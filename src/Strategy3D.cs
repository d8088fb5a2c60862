/*
 * Runs a formation-picking screen. Awake fills static tables: five formation labels, per-language
 * UI strings, and eleven start positions for each formation. Start turns the screen resolution
 * into a layout scale and a glyph size. OnGUI draws the background, the chosen formation's name
 * through the bitmap-font write helper, five selection buttons, a play button and one marker per
 * player. The choice lives in the static strategy field; play copies strategy+1 into
 * GameManager.configuration and loads "Opponent", while Escape in Update loads "Menu".
 */
using UnityEngine;


public class Strategy3D : MonoBehaviour {

	/// <summary>
	/// Indexes the first dimension of textes and the titles2014 array. Awake sets it from the
	/// system language unless Menu3D.debug is set, in which case it keeps its current static value.
	/// </summary>
	public static int ilang = 0;
	/// <summary>
	/// Sizes textes and must match the six language blocks (0-5) filled in Awake.
	/// </summary>
	public static int nlang = 6;

	/// <summary>
	/// Only indices 1-5 are read, as strategy+1; index 0 is allocated but keeps default zero
	/// vectors. OnGUI uses x and y as marker offsets; w is 0 for entry 0 and 1, 2 or 3 for the
	/// rest.
	/// </summary>
	public static Vector4[][] start_positions;

	string[][] textes;
	/// <summary>
	/// Only entries 0-14 are filled per language, so entries 15-19 stay null.
	/// </summary>
	private int nsentences = 20;
	/// <summary>
	/// Entry order matches strategy values 0-4.
	/// </summary>
	public static string[] strats = new string[5];

	/// <summary>
	/// Set to 1-5 in Start; OnGUI reads font0[size-1], so font0 needs an entry at that index.
	/// </summary>
	int size;
	float w;
	float f;
	/// <summary>
	/// Smaller of the height/800 and width/1280 ratios, so a 1380x900 panel scaled by it fits both
	/// dimensions.
	/// </summary>
	float scl;
	float yrot;
	public Font[] font0;
	public Texture jersey1;
	public Texture screen;
	public Texture title;
	public Texture[] titles;
	public Texture[] titles2014;
	public Texture hair1;
	public Texture hair2;
	public Texture hair3;
	public Texture body1;
	public Texture body2;
	public Texture body3;
	public Texture font1;
	public Texture font2;
	public Texture font3;
	/// <summary>
	/// Edge length in pixels of one drawn glyph cell, set in Start.
	/// </summary>
	public static float fontsize;
	public Texture buttonTexture;
	public Texture mark;
	public Texture blueButton;
	public static int force = 99;
	public static string team = "marseille";
	public static int device = 0;
	/// <summary>
	/// Index 0-4 into strats; start_positions and GameManager.configuration use strategy+1.
	/// Starting at 1 selects "4 3 3".
	/// </summary>
	public static int strategy = 1;
	public AudioClip buttonClip;
	/// <summary>
	/// Counter advanced in Update; bx and by split it into a column and row of a 4x4 grid.
	/// </summary>
	float bindex;
	int bx;
	int by;


	public void Awake() {

		// Overrides the field's initial 0 every time Awake runs.
		device = 1;
		strats[0] = "4 4 2";
		strats[1] = "4 3 3";
		strats[2] = "4 2 3 1";
		strats[3] = "2 4 4";
		strats[4] = "4 2 4";

		if (!Menu3D.debug) {
			switch (Application.systemLanguage) {
			case SystemLanguage.English: 
				ilang = 0;
				break;
			case SystemLanguage.French: 
				ilang = 1;
				break;
			case SystemLanguage.Spanish: 
				ilang = 2;
				break;
			case SystemLanguage.German: 
				ilang = 3;
				break;
			case SystemLanguage.Italian: 
				ilang = 4;
				break;
			case SystemLanguage.Portuguese: 
				ilang = 5;
				break;
			default:
				ilang = 0;
				break;
			}
		}

		textes = new string[nlang][];
		for (int i=0;i<nlang;i++) {
			textes[i] = new string[nsentences];
		}

		textes[0][0]="your";
		textes[0][1]="team";
		textes[0][2]="strength";
		textes[0][3]="%";
		textes[0][4]="friendly";
		textes[0][5]="world cup";
		textes[0][6]="play";
		textes[0][7]="loading";
		textes[0][8]="shadows on";
		textes[0][9]="shadows off";
		textes[0][10]="sound fx on";
		textes[0][11]="sound fx off";
		textes[0][12]="change team";
		textes[0][13]="credits";
		textes[0][14]="quit";

		textes[1][0]="votre";
		textes[1][1]="equipe";
		textes[1][2]="force";
		textes[1][3]="%";
		textes[1][4]="amical";
		textes[1][5]="world cup";
		textes[1][6]="jouer";
		textes[1][7]="chargement";
		textes[1][8]="avec ombres";
		textes[1][9]="sans ombres";
		textes[1][10]="avec sons";
		textes[1][11]="sans sons";
		textes[1][12]="changer equipe";
		textes[1][13]="credits";
		textes[1][14]="quitter";

		textes[2][0]="tu";
		textes[2][1]="equipo";
		textes[2][2]="fuerza";
		textes[2][3]="%";
		textes[2][4]="amistoso";
		textes[2][5]="world cup";
		textes[2][6]="jugar";
		textes[2][7]="chargement";
		textes[2][8]="sombras activadas";
		textes[2][9]="sombras desactivada";
		textes[2][10]="efectos de sonido activados";
		textes[2][11]="efectos de sonido desactivados";
		textes[2][12]="cambiar equipo";
		textes[2][13]="creditos";
		textes[2][14]="quitter";

		textes[3][0]="deine";
		textes[3][1]="Mannschaft";
		textes[3][2]="Starke";
		textes[3][3]="%";
		textes[3][4]="Freundschaftsspiel";
		textes[3][5]="world cup";
		textes[3][6]="spielen";
		textes[3][7]="chargement";
		textes[3][8]="Schatten an";
		textes[3][9]="Schatten aus";
		textes[3][10]="Klangeffekte an";
		textes[3][11]="Klangeffekte aus";
		textes[3][12]="Mannschaft wechseln";
		textes[3][13]="credits";
		textes[3][14]="quitter";

		textes[4][0]="la tua";
		textes[4][1]="squadra";
		textes[4][2]="forza";
		textes[4][3]="%";
		textes[4][4]="amichevole";
		textes[4][5]="world cup";
		textes[4][6]="giocare";
		textes[4][7]="chargement";
		textes[4][8]="ombre on ";
		textes[4][9]="ombre off";
		textes[4][10]="suoni fx on";
		textes[4][11]="suoni fx off";
		textes[4][12]="cambia squadra";
		textes[4][13]="crediti";
		textes[4][14]="quitter";

		textes[5][0]="a sua";
		textes[5][1]="equipa";
		textes[5][2]="forca";
		textes[5][3]="%";
		textes[5][4]="amigavel";
		textes[5][5]="world cup";
		textes[5][6]="jogar";
		textes[5][7]="chargement";
		textes[5][8]="ligar sombras";
		textes[5][9]="desligar sombras";
		textes[5][10]="ligar sonoros";
		textes[5][11]="desligar sonoros";
		textes[5][12]="mudar de equipa";
		textes[5][13]="creditos";
		textes[5][14]="quitter";

		start_positions = new Vector4[6][];
		for (int i=0;i<6;i++) {
			start_positions [i] = new Vector4[11];
		} 

		// Formation 1 pairs with strats[0] "4 4 2": entries 1-4 have w=1, 5-8 have w=2 and 9-10
		// have w=3.
		start_positions [1] [0] = new Vector4 (0, 51.7f, 50, 0);
		start_positions [1] [1] = new Vector4 (23, 38, -6, 1);
		start_positions [1] [2] = new Vector4 (7, 36, -2, 1);
		start_positions [1] [3] = new Vector4 (-7, 36, -2, 1);
		start_positions [1] [4] = new Vector4 (-23, 38, -6, 1);
		start_positions [1] [5] = new Vector4 (20, 19, -22, 2);
		start_positions [1] [6] = new Vector4 (6, 24, -25, 2);
		start_positions [1] [7] = new Vector4 (-6, 24, -25, 2);
		start_positions [1] [8] = new Vector4 (-20, 19, -22, 2);
		start_positions [1] [9] = new Vector4 (-8, 7.5f, -40, 3);
		start_positions [1] [10] = new Vector4 (8, 7.5f, -40, 3);

		start_positions [2] [0] = new Vector4 (0, 51.7f, 50, 0);
		start_positions [2] [1] = new Vector4 (23, 38, -6, 1);
		start_positions [2] [2] = new Vector4 (7, 36, -2, 1);
		start_positions [2] [3] = new Vector4 (-7, 36, -2, 1);
		start_positions [2] [4] = new Vector4 (-23, 38, -6, 1);
		start_positions [2] [5] = new Vector4 (20, 19, -22, 2);
		start_positions [2] [6] = new Vector4 (0, 24, -25, 2);
		start_positions [2] [7] = new Vector4 (-20, 19, -22, 2);
		start_positions [2] [8] = new Vector4 (16, 7, -39, 3);
		start_positions [2] [9] = new Vector4 (-16, 7, -39, 3);
		start_positions [2] [10] = new Vector4 (0, 8, -40, 3);

		start_positions [3] [0] = new Vector4 (0, 51.7f, 50, 0);
		start_positions [3] [1] = new Vector4 (23, 38, -6, 1);
		start_positions [3] [2] = new Vector4 (7, 36, -2, 1);
		start_positions [3] [3] = new Vector4 (-7, 36, -2, 1);
		start_positions [3] [4] = new Vector4 (-23, 38, -6, 1);
		start_positions [3] [5] = new Vector4 (14, 23, -24, 2);
		start_positions [3] [6] = new Vector4 (-14, 23, -24, 2);
		start_positions [3] [7] = new Vector4 (0, 14, -35, 2);
		start_positions [3] [8] = new Vector4 (21, 13, -34, 2);
		start_positions [3] [9] = new Vector4 (-21, 13, -34, 2);
		start_positions [3] [10] = new Vector4 (0, 8, -40, 3);

		start_positions [4] [0] = new Vector4 (0, 51.7f, 50, 0);
		start_positions [4] [1] = new Vector4 (20, 38, -6, 1);
		start_positions [4] [2] = new Vector4 (-20, 38, -6, 1);
		start_positions [4] [3] = new Vector4 (26, 19, -19, 2);
		start_positions [4] [4] = new Vector4 (6, 24, -25, 2);
		start_positions [4] [5] = new Vector4 (-6, 24, -25, 2);
		start_positions [4] [6] = new Vector4 (-26, 19, -22, 2);
		start_positions [4] [7] = new Vector4 (26, 6, -38, 3);
		start_positions [4] [8] = new Vector4 (6, 8, -40, 3);
		start_positions [4] [9] = new Vector4 (-6, 8, -40, 3);
		start_positions [4] [10] = new Vector4 (-26, 6, -38, 3);

		start_positions [5] [0] = new Vector4 (0, 51.7f, 50, 0);
		start_positions [5] [1] = new Vector4 (27, 38, -6, 1);
		start_positions [5] [2] = new Vector4 (7, 37, -5, 1);
		start_positions [5] [3] = new Vector4 (-7, 37, -5, 1);
		start_positions [5] [4] = new Vector4 (-27, 38, -6, 1);
		start_positions [5] [5] = new Vector4 (14, 19, -22, 2);
		start_positions [5] [6] = new Vector4 (-14, 19, -22, 2);
		start_positions [5] [7] = new Vector4 (26, 6, -38, 3);
		start_positions [5] [8] = new Vector4 (6, 8, -40, 3);
		start_positions [5] [9] = new Vector4 (-6, 8, -40, 3);
		start_positions [5] [10] = new Vector4 (-26, 6, -38, 3);

	}
	

	void Start () {
		// The checks run in increasing order and each overwrites the last, so the widest threshold
		// met wins. Example: width 1000 gives size 3 and fsize 0.8, so fontsize = 128*0.8*0.4 =
		// 40.96.
		size = 1; 
		float fsize = 0.3f;
		if (Screen.width >= 600) {
			size = 2;
			fsize = 0.5f;
		}
		if (Screen.width >= 900) {
			size=3;
			fsize = 0.8f;
		}
		if (Screen.width >= 1280) {
			size = 4;
			fsize = 1f;
		}
		if (Screen.width >= 1600) {
			size = 5;
			fsize = 1.5f;
		}
		// Example: at 1920x1080, f = 1.35 and w = 1.5, so scl = 1.35.
		f = Screen.height / 800f;
		w = Screen.width / 1280f;
		scl = (f < w) ? f : w;
		fontsize = 128 * fsize * 0.4f;
	}


	void Update () {

		// GetKey reports the key as held, not just pressed, so this fires on every frame while
		// Escape is down.
		if (Input.GetKey (KeyCode.Escape)) {
			if (PlayerPrefs.GetInt ("sound", 1) == 1) {
				AudioSource.PlayClipAtPoint (buttonClip, Camera.main.transform.position);
			}
			Application.LoadLevel ("Menu");
		}
		// Steps by 0.25 per frame and wraps at 16. Example: bindex 9.5 gives by = 2 and bx =
		// floor(9.5 - 8) = 1.
		bindex += 0.25f;
		if (bindex >= 16) {
			bindex = 0;
		}
		by = (int)Mathf.Floor (bindex / 4);
		bx = (int)Mathf.Floor (bindex - by * 4);

	}

	void OnGUI(){
		// Rebuilt on every OnGUI call, with the font picked by size.
		GUIStyle style2 = new GUIStyle ();
		style2.font = font0[size-1];
		style2.normal.textColor = Color.black;
		style2.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;

		Texture[] tab = titles2014;
		// Every layout rectangle below uses 1380x900 reference units times scl, offset so this
		// panel is centred on screen.
		GUI.DrawTexture (new Rect ((Screen.width - 1380 * scl) / 2, (Screen.height - 900 * scl) / 2, 1380 * scl, 900 * scl), screen, 
		                 ScaleMode.ScaleToFit, true, 0f);
		// Indexed by ilang, so titles2014 needs one texture per language.
		GUI.DrawTexture (new Rect ((Screen.width - 1380 * scl + 124*scl) / 2, (Screen.height - 900 * scl + 112*scl) / 2, 450 * scl, 240 * scl), tab [ilang], 
		                 ScaleMode.ScaleToFit, true, 0f);
		// Centres the label on 940*scl, since each glyph is fontsize wide at scale 1; write adds
		// the panel origin itself.
		write(strats[strategy], 940*scl-strats[strategy].Length*fontsize/2, 90*scl, font1, 1);

		// Rows start 300*scl below the panel top and step by 84*scl, leaving 4*scl between the
		// 80*scl buttons.
		float dy = (Screen.height - 900 * scl)/ 2 + 300 * scl;
		float h = 84 * scl;

		// The label style draws only the texture, with no button frame. The matching GUI.Label
		// then prints text over the same rectangle.
		if (GUI.Button (new Rect ((Screen.width - 1380 * scl) / 2 + 75 * scl, dy, 420*scl, 80*scl), buttonTexture, GUI.skin.label)) {
			if (PlayerPrefs.GetInt ("sound", 1) == 1) {
				AudioSource.PlayClipAtPoint (buttonClip, Camera.main.transform.position);
			}
			// The markers are read after the buttons, so a click moves them in the same OnGUI
			// pass.
			strategy = 0;
		}
		GUI.Label (new Rect ((Screen.width - 1380 * scl) / 2 + 75 * scl, dy, 420*scl, 80*scl), strats[0], style2);
		dy += h;
		if (GUI.Button (new Rect ((Screen.width - 1380 * scl) / 2 + 75 * scl, dy, 420*scl, 80*scl), buttonTexture, GUI.skin.label)) {
			if (PlayerPrefs.GetInt ("sound", 1) == 1) {
				AudioSource.PlayClipAtPoint (buttonClip, Camera.main.transform.position);
			}
			strategy = 1;
		}
		GUI.Label (new Rect ((Screen.width - 1380 * scl) / 2 + 75 * scl, dy, 420*scl, 80*scl), strats[1], style2);
		dy += h;
		if (GUI.Button (new Rect ((Screen.width - 1380 * scl) / 2 + 75 * scl, dy, 420*scl, 80*scl), buttonTexture, GUI.skin.label)) {
			if (PlayerPrefs.GetInt ("sound", 1) == 1) {
				AudioSource.PlayClipAtPoint (buttonClip, Camera.main.transform.position);
			}
			strategy = 2;
		}
		GUI.Label (new Rect ((Screen.width - 1380 * scl) / 2 + 75 * scl, dy, 420*scl, 80*scl), strats[2], style2);
		dy += h;
		if (GUI.Button (new Rect ((Screen.width - 1380 * scl) / 2 + 75 * scl, dy, 420*scl, 80*scl), buttonTexture, GUI.skin.label)) {
			if (PlayerPrefs.GetInt ("sound", 1) == 1) {
				AudioSource.PlayClipAtPoint (buttonClip, Camera.main.transform.position);
			}
			strategy = 3;
		}
		GUI.Label (new Rect ((Screen.width - 1380 * scl) / 2 + 75 * scl, dy, 420*scl, 80*scl), strats[3], style2);
		dy += h;
		if (GUI.Button (new Rect ((Screen.width - 1380 * scl) / 2 + 75 * scl, dy, 420*scl, 80*scl), buttonTexture, GUI.skin.label)) {
			if (PlayerPrefs.GetInt ("sound", 1) == 1) {
				AudioSource.PlayClipAtPoint (buttonClip, Camera.main.transform.position);
			}

			strategy = 4;
		}
		GUI.Label (new Rect ((Screen.width - 1380 * scl) / 2 + 75 * scl, dy, 420*scl, 80*scl), strats[4], style2);
		dy += h;
		// Drawn with blueButton to set the play row apart from the five formation rows.
		if (GUI.Button (new Rect ((Screen.width - 1380 * scl) / 2 + 75 * scl, dy, 420*scl, 80*scl), blueButton, GUI.skin.label)) {
			if (PlayerPrefs.GetInt ("sound", 1) == 1) {
				AudioSource.PlayClipAtPoint (buttonClip, Camera.main.transform.position);
			}
			// Stores a value from 1 to 5, the same index used into start_positions.
			GameManager.configuration = strategy+1;
			Application.LoadLevel ("Opponent");
		}
		// Text comes from entry 6 of the current language's table.
		GUI.Label (new Rect ((Screen.width - 1380 * scl) / 2 + 75 * scl, dy, 420*scl, 80*scl), textes[ilang][6], style2);
		dy += h;

		Vector4[] positions = start_positions[strategy+1];

		for (int i=0;i<11;i++) {
			// The x origin reduces to panel left + 923*scl and the y origin to panel top +
			// 160*scl. Example: entry (0, 51.7) with scl 1 lands 923 right and 160 + 51.7*12 =
			// 780.4 below the panel's corner.
			GUI.DrawTexture (new Rect ((Screen.width - 1380 * scl + 1846 * scl) / 2 + positions [i].x * 7 * scl, 
			                           (Screen.height - 900 * scl + 320 * scl) / 2 + positions [i].y * 12 * scl, 
			                           40 * scl, 40 * scl), mark, 
			                 ScaleMode.ScaleToFit, true, 0f);
		}

	}

	/// <summary>
	/// Draws s from a bitmap font atlas split into 128-pixel cells, with glyphs numbered six per
	/// row. The caller passes x and y relative to the panel.
	/// </summary>
	void write(string s, float x, float y, Texture font, float scale) {
		float sx = 0;
		float sy = 0;
		char[] c = s.ToCharArray ();
		for (int i=0;i<c.Length;i++) {
			int v = 0;
			char ca = c[i];
			// A skipped space still advances the pen, because the draw position uses i and not a
			// count of drawn glyphs.
			if (ca == ' ') {
				continue;
			}
			// Letters map to 0-25, '%' to 27 and '0' through ':' to 30-40. Any other character,
			// uppercase included, keeps v = 0 and draws the 'a' glyph.
			if ((ca >= 'a') && (ca <= 'z')) {
				v = ca - 'a';
			}
			if ((ca >= '0') && (ca <= ':')) {
				v = ca - '0' + 30;
			}
			if (ca == '%') {
				v = 27;
			}
	
			// Integer division gives the row, and the remainder is the column.
			sy = (int)Mathf.Floor (v / 6);
			sx = v - sy * 6;
		
			// Texture coordinates count from the bottom, so row sy starts at (896 - sy*128)/1024.
			// Example: '4' gives v = 34, row 5, column 4, so u = 0.5 and v = 0.25, with each cell
			// 0.125 wide.
			GUI.DrawTextureWithTexCoords (new Rect ((Screen.width - 1380 * scl)/2 + x + i * fontsize*scale, 
			                                        (Screen.height - 900 * scl)/2 + y, 
			                                        fontsize*scale, fontsize*scale), 
			                              font, new Rect (sx * 128 / 1024, 
			                                              (896 - sy * 128) / 1024,
			                                              0.125f, 0.125f), true);
		}
		
	}
}
