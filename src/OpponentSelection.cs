/*
 * Shows the 32 team shirts as 3D objects on a grid and lets the player pick an opponent. Start
 * chooses the language, sizes the fonts, spawns one shirt copy per team and builds two label
 * styles. OnGUI then projects each shirt to screen space, labels it with the team name and stored
 * strength, and places an invisible button over it. Clicking a shirt stores its index in the
 * static opponentTeam, which the Opponent screen reads, and loads the Strategy scene.
 */
using System;
using UnityEngine;

public class OpponentSelection : MonoBehaviour
{
	public GameObject shirt;

	public GameObject[] shirts;

	public Texture font1;

	public Texture emptyTexture;

	/// <summary>
	/// Index into the TeamSelection team arrays, read by the following screens.
	/// </summary>
	public static int opponentTeam;

	private int size;

	public Font[] font0;

	private GUIStyle style1;

	private GUIStyle style2;

	private float scl;

	private float fontsize;

	private string[][] textes;

	private int nsentences = 5;

	/// <summary>
	/// Number of shirts labelled in OnGUI; it must not exceed the 32 shirts Start creates.
	/// </summary>
	public static int nteams = 32;

	public static int competion = 1;

	public static int ilang = 1;

	public static int nlang = 6;

	public AudioClip buttonClip;

	private void Start ()
	{
		if (!Menu3D.debug) {
			switch (Application.systemLanguage) {
			case SystemLanguage.English:
				OpponentSelection.ilang = 0;
				break;
			case SystemLanguage.French:
				OpponentSelection.ilang = 1;
				break;
			case SystemLanguage.Spanish:
				OpponentSelection.ilang = 2;
				break;
			case SystemLanguage.German:
				OpponentSelection.ilang = 3;
				break;
			case SystemLanguage.Italian:
				OpponentSelection.ilang = 4;
				break;
			// Languages not listed use row 0.
			default:
				OpponentSelection.ilang = 0;
				break;
			}
		}
		// Only slots 0 and 1 of each row are filled; the rest stay null.
		this.textes = new string[OpponentSelection.nlang] [];
		for (int i = 0; i < OpponentSelection.nlang; i++) {
			this.textes [i] = new string[this.nsentences];
		}
		this.textes [0] [0] = "choose your opponent";
		this.textes [0] [1] = "strength";
		this.textes [1] [0] = "choisissez votre adversaire";
		this.textes [1] [1] = "force";
		this.textes [2] [0] = "celige tu oponente";
		this.textes [2] [1] = "fuerza";
		this.textes [3] [0] = "waehle dein gegner";
		this.textes [3] [1] = "Stärke";
		this.textes [4] [0] = "scegli il tuo sfidante";
		this.textes [4] [1] = "forza";
		this.textes [5] [0] = "choisissez votre pays";
		this.textes [5] [1] = "forca";
		this.size = 1;
		// The width tiers match the Opponent screen except for the smallest font factor, 0.2,
		// which gives fontsize 10.24 below 600 pixels.
		float fsize = 0.2f;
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
		float f = Screen.height / 800f;
		float w = Screen.width / 1280f;
		this.scl = ((f >= w) ? w : f);
		this.fontsize = 128f * fsize * 0.4f;
		// Replaces any Inspector array with 32 fresh copies in 8 columns and 4 rows: column j sits
		// at x = 4.5j and row k at y = 12 − 4k, so row 0 is at the top. Team k × 8 + j gets that
		// jersey, so column 2 of row 1 is team 10.
		this.shirts = new GameObject[32];
		for (int j = 0; j < 8; j++) {
			for (int k = 0; k < 4; k++) {
				GameObject newShirt = UnityEngine.Object.Instantiate (this.shirt, new Vector3 (j * 4.5f, 12f - k * 4f, 0f), this.shirt.transform.rotation) as GameObject;
				MeshRenderer meshRenderer = newShirt.GetComponent ("MeshRenderer") as MeshRenderer;
				meshRenderer.materials [0].mainTexture = TeamSelection.teamJerseys [k * 8 + j];
				this.shirts [k * 8 + j] = newShirt;
			}
		}
		// White style for team names, red style for strength.
		this.style1 = new GUIStyle ();
		this.style1.font = this.font0 [this.size - 1];
		this.style1.normal.textColor = Color.white;
		this.style1.alignment = TextAnchor.MiddleCenter;
		this.style2 = new GUIStyle ();
		this.style2.font = this.font0 [this.size - 1];
		this.style2.normal.textColor = Color.red;
		this.style2.alignment = TextAnchor.MiddleCenter;
	}

	private void Update ()
	{
		if (Input.GetKey (KeyCode.Escape)) {
			if (PlayerPrefs.GetInt ("sound", 1) == 1) {
				AudioSource.PlayClipAtPoint (this.buttonClip, Camera.main.transform.position);
			}
			Application.LoadLevel ("Menu");
		}
	}

	private void OnGUI ()
	{
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		for (int i = 0; i < OpponentSelection.nteams; i++) {
			this.ShowObjectNameInGUIForObject (this.shirts [i], i);
		}
		// A scale of 15 / length makes the title span 15 glyph cells centred at 690 × scl,
		// whatever the language.
		this.write (this.textes [OpponentSelection.ilang] [0], 690f * this.scl - this.textes [OpponentSelection.ilang] [0].Length * this.fontsize * (15f / this.textes [OpponentSelection.ilang] [0].Length) / 2f, 75f * this.scl, 15f / this.textes [OpponentSelection.ilang] [0].Length);
	}

	private void ShowObjectNameInGUIForObject (GameObject targetObject, int i)
	{
		// WorldToScreenPoint counts y from the bottom while GUI counts from the top, hence the
		// flip; x then moves left by half the 40 × size label width to centre the labels.
		Vector2 screenPos = Camera.main.WorldToScreenPoint (targetObject.transform.position);
		screenPos.y = Screen.height - screenPos.y;
		screenPos.x -= 40 * this.size * 0.5f;
		// A strength saved under force_<team name> overrides the default from strength2014.
		int strength = PlayerPrefs.GetInt ("force_" + TeamSelection.team2014 [i], TeamSelection.strength2014 [i]);
		// The label is shifted down by Screen.height/120 for every grid row.
		GUI.Label (new Rect (screenPos.x, screenPos.y + Screen.height / 60f - Screen.height / 30f + Screen.height / 120f * Mathf.Floor (i / 8), 40 * this.size, 15 * this.size), TeamSelection.team2014 [i], this.style1);
		// Relative to the projected point, the name label sits at −Screen.height/60 and the
		// strength at +Screen.height/240; on an 800-pixel screen that is −13.3 and +3.3 before the
		// row shift.
		GUI.Label (new Rect (screenPos.x, screenPos.y + Screen.height / 60f - Screen.height / 80f + Screen.height / 120f * Mathf.Floor (i / 8), 40 * this.size, 15 * this.size), this.textes [OpponentSelection.ilang] [1] + " " + strength + "%", this.style2);
		// The clickable area is an empty texture in label style, offset right by a fortieth of the
		// width and up by an eleventh of the height; a click stores i as the opponent and loads
		// Strategy.
		if (GUI.Button (new Rect (screenPos.x + Screen.width / 40f, screenPos.y - Screen.height / 11f, 100f * this.scl, 120f * this.scl), this.emptyTexture, GUI.skin.label)) {
			if (PlayerPrefs.GetInt ("sound", 1) == 1) {
				AudioSource.PlayClipAtPoint (this.buttonClip, Camera.main.transform.position);
			}
			OpponentSelection.opponentTeam = i;
			Application.LoadLevel ("Strategy");
		}
	}

	/// <summary>
	/// Uses the same atlas lookup as Opponent.write, but always with font1 and this screen's
	/// fontsize; 'c' is cell 2, row 0, column 2, so u = 0.25 and v = 0.875.
	/// </summary>
	private void write (string s, float x, float y, float scale)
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
			yoffset = Mathf.Floor (t / 6);
			xoffset = t - yoffset * 6f;
			GUI.DrawTextureWithTexCoords (new Rect ((Screen.width - 1380f * this.scl) / 2f + x + i * this.fontsize * scale, (Screen.height - 900f * this.scl) / 2f + y, this.fontsize * scale, this.fontsize * scale), this.font1, new Rect (xoffset * 128f / 1024f, (896f - yoffset * 128f) / 1024f, 128f / 1024f, 128f / 1024f), true);
		}
	}
}
