using System;
using UnityEngine;

/// <summary>
/// Opponent picker: a grid of 8 by 4 shirts, one per team, each with its name and strength.
/// Clicking one stores the index and loads the Strategy scene.
/// </summary>
public class OpponentSelection : MonoBehaviour
{
	public GameObject shirt;

	public GameObject[] shirts;

	public Texture font1;

	public Texture emptyTexture;

	public static int opponentTeam;

	private int size;

	public Font[] font0;

	private GUIStyle style1;

	private GUIStyle style2;

	private float scl;

	private float fontsize;

	private string[][] textes;

	private int nsentences = 5;

	public static int nteams = 32;

	public static int competion = 1;

	public static int ilang = 1;

	public static int nlang = 6;

	public AudioClip buttonClip;

	private void Start ()
	{
		if (!Menu3D.debug) {
			// Portuguese is not mapped here and falls back to English, so row 5 is never chosen.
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
			default:
				OpponentSelection.ilang = 0;
				break;
			}
		}
		// Only entries 0 and 1 of each row are filled.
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
		float num = 0.2f;
		if (Screen.width >= 600) {
			this.size = 2;
			num = 0.5f;
		}
		if (Screen.width >= 900) {
			this.size = 3;
			num = 0.8f;
		}
		if (Screen.width >= 1280) {
			this.size = 4;
			num = 1f;
		}
		if (Screen.width >= 1600) {
			this.size = 5;
			num = 1.5f;
		}
		float num2 = (float)Screen.height / 800f;
		float num3 = (float)Screen.width / 1280f;
		this.scl = ((num2 >= num3) ? num3 : num2);
		this.fontsize = 128f * num * 0.4f;
		this.shirts = new GameObject[32];
		for (int j = 0; j < 8; j++) {
			for (int k = 0; k < 4; k++) {
				// Column j is placed 4.5 units apart and row k 4 units apart, with row 0 at the
				// top. The team index is k * 8 + j, so for example column 2, row 1 shows team 10.
				GameObject gameObject = UnityEngine.Object.Instantiate (this.shirt, new Vector3 ((float)j * 4.5f, 12f - (float)k * 4f, 0f), this.shirt.transform.rotation) as GameObject;
				MeshRenderer meshRenderer = gameObject.GetComponent ("MeshRenderer") as MeshRenderer;
				meshRenderer.materials [0].mainTexture = TeamSelection.teamJerseys [k * 8 + j];
				this.shirts [k * 8 + j] = gameObject;
			}
		}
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
		// nteams must not exceed the 32 shirts created in Start.
		for (int i = 0; i < OpponentSelection.nteams; i++) {
			this.ShowObjectNameInGUIForObject (this.shirts [i], i);
		}
		this.write (this.textes [OpponentSelection.ilang] [0], 690f * this.scl - (float)this.textes [OpponentSelection.ilang] [0].Length * this.fontsize * (15f / (float)this.textes [OpponentSelection.ilang] [0].Length) / 2f, 75f * this.scl, 15f / (float)this.textes [OpponentSelection.ilang] [0].Length);
	}

	private void ShowObjectNameInGUIForObject (GameObject targetObject, int i)
	{
		Vector2 vector = Camera.main.WorldToScreenPoint (targetObject.transform.position);
		// WorldToScreenPoint counts y from the bottom, while GUI counts from the top.
		vector.y = (float)Screen.height - vector.y;
		vector.x -= (float)(40 * this.size) * 0.5f;
		int num = PlayerPrefs.GetInt ("force_" + TeamSelection.team2014 [i], TeamSelection.strength2014 [i]);
		// The label is shifted down by Screen.height/120 for every grid row.
		GUI.Label (new Rect (vector.x, vector.y + (float)Screen.height / 60f - (float)Screen.height / 30f + (float)Screen.height / 120f * Mathf.Floor ((float)(i / 8)), (float)(40 * this.size), (float)(15 * this.size)), TeamSelection.team2014 [i], this.style1);
		GUI.Label (new Rect (vector.x, vector.y + (float)Screen.height / 60f - (float)Screen.height / 80f + (float)Screen.height / 120f * Mathf.Floor ((float)(i / 8)), (float)(40 * this.size), (float)(15 * this.size)), this.textes [OpponentSelection.ilang] [1] + " " + num + "%", this.style2);
		if (GUI.Button (new Rect (vector.x + (float)Screen.width / 40f, vector.y - (float)Screen.height / 11f, 100f * this.scl, 120f * this.scl), this.emptyTexture, GUI.skin.label)) {
			if (PlayerPrefs.GetInt ("sound", 1) == 1) {
				AudioSource.PlayClipAtPoint (this.buttonClip, Camera.main.transform.position);
			}
			OpponentSelection.opponentTeam = i;
			Application.LoadLevel ("Strategy");
		}
	}

	/// <summary>
	/// Same atlas text drawing as in Opponent, but always using font1.
	/// </summary>
	private void write (string s, float x, float y, float scale)
	{
		float num = 0f;
		float num2 = 0f;
		char[] array = s.ToCharArray ();
		for (int i = 0; i < array.Length; i++) {
			int num3 = 0;
			char c = array [i];
			if (c == ' ') {
				continue;
			}
			if (c >= 'a' && c <= 'z') {
				num3 = (int)(c - 'a');
			}
			if (c >= '0' && c <= ':') {
				num3 = (int)c - 18;
			}
			if (c == '%') {
				num3 = 27;
			}
			num2 = (float)((int)Mathf.Floor ((float)(num3 / 6)));
			num = (float)num3 - num2 * 6f;
			GUI.DrawTextureWithTexCoords (new Rect (((float)Screen.width - 1380f * this.scl) / 2f + x + (float)i * this.fontsize * scale, ((float)Screen.height - 900f * this.scl) / 2f + y, this.fontsize * scale, this.fontsize * scale), this.font1, new Rect ((float)((int)num) * 128f / 1024f, (896f - num2 * 128f) / 1024f, 128f / 1024f, 128f / 1024f), true);
		}
	}
}
