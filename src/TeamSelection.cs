using System;
using UnityEngine;

/// <summary>
/// First scene: the 32 teams of the 2014 World Cup, in group order A to H, on a grid of 8 by 4
/// shirts with their names and strengths. Clicking one makes it the player's team and loads the
/// Menu scene. The tables here are read by every other screen.
/// </summary>
public class TeamSelection : MonoBehaviour
{
	public static string[] team2014 = new string[] {
		"brazil", "croatia", "mexico", "cameroon",
		"spain", "netherlands", "chile", "australia",
		"colombia", "greece", "ivorycoast", "japan",
		"uruguay", "costarica", "england", "italy",
		"switzerland", "ecuador", "france", "honduras",
		"argentina", "bosnia", "iran", "nigeria",
		"germany", "portugal", "ghana", "usa",
		"belgium", "algeria", "russia", "southkorea"
	};

	public static int[] strength2014 = new int[] {
		92, 80, 78, 70,
		92, 88, 80, 68,
		84, 74, 76, 72,
		84, 70, 84, 86,
		78, 74, 88, 64,
		92, 74, 66, 72,
		94, 86, 72, 74,
		84, 68, 76, 70
	};

	/// <summary>
	/// Main shirt colour of each team (0 white, 1 red, 2 blue, 3 yellow, 4 green, 5 orange, 6 sky
	/// blue); two teams of the same colour cannot both wear their first jersey.
	/// </summary>
	public static int[] teamColors = new int[] {
		3, 1, 4, 4,
		1, 5, 1, 3,
		3, 0, 5, 2,
		6, 1, 0, 2,
		1, 3, 2, 0,
		6, 2, 0, 4,
		0, 1, 0, 0,
		1, 0, 1, 1
	};

	public static Texture[] teamJerseys;

	public static Texture[] teamJerseys_b;

	public static int playerTeam = 0;

	public Texture[] jerseys;

	public Texture[] jerseys_b;

	public GameObject shirt;

	public GameObject[] shirts;

	public Texture emptyTexture;

	private int size;

	public Font[] font0;

	private GUIStyle style1;

	private GUIStyle style2;

	private float scl;

	private string[][] textes;

	private int nsentences = 5;

	public static int ilang = 0;

	public static int nlang = 6;

	public AudioClip buttonClip;

	private void Awake ()
	{
		TeamSelection.teamJerseys = this.jerseys;
		TeamSelection.teamJerseys_b = this.jerseys_b;
	}

	private void Start ()
	{
		if (!Menu3D.debug) {
			switch (Application.systemLanguage) {
			case SystemLanguage.English:
				TeamSelection.ilang = 0;
				break;
			case SystemLanguage.French:
				TeamSelection.ilang = 1;
				break;
			case SystemLanguage.Spanish:
				TeamSelection.ilang = 2;
				break;
			case SystemLanguage.German:
				TeamSelection.ilang = 3;
				break;
			case SystemLanguage.Italian:
				TeamSelection.ilang = 4;
				break;
			case SystemLanguage.Portuguese:
				TeamSelection.ilang = 5;
				break;
			default:
				TeamSelection.ilang = 0;
				break;
			}
		}
		this.textes = new string[TeamSelection.nlang] [];
		for (int i = 0; i < TeamSelection.nlang; i++) {
			this.textes [i] = new string[this.nsentences];
		}
		this.textes [0] [0] = "choose your team";
		this.textes [0] [1] = "strength";
		this.textes [1] [0] = "choisissez votre equipe";
		this.textes [1] [1] = "force";
		this.textes [2] [0] = "elige tu equipo";
		this.textes [2] [1] = "fuerza";
		this.textes [3] [0] = "Wähle deine Mannschaft";
		this.textes [3] [1] = "Stärke";
		this.textes [4] [0] = "scegli la tua squadra";
		this.textes [4] [1] = "forza";
		this.textes [5] [0] = "escolha a sua equipa";
		this.textes [5] [1] = "forca";
		this.size = 1;
		if (Screen.width >= 600) {
			this.size = 2;
		}
		if (Screen.width >= 900) {
			this.size = 3;
		}
		if (Screen.width >= 1280) {
			this.size = 4;
		}
		if (Screen.width >= 1600) {
			this.size = 5;
		}
		float f = Screen.height / 800f;
		float w = Screen.width / 1280f;
		this.scl = ((f >= w) ? w : f);
		// Same grid as the opponent picker: team k * 8 + j in column j, row k.
		this.shirts = new GameObject[32];
		for (int j = 0; j < 8; j++) {
			for (int k = 0; k < 4; k++) {
				GameObject newShirt = UnityEngine.Object.Instantiate (this.shirt, new Vector3 (j * 4.5f, 12f - k * 4f, 0f), this.shirt.transform.rotation) as GameObject;
				MeshRenderer meshRenderer = newShirt.GetComponent ("MeshRenderer") as MeshRenderer;
				meshRenderer.materials [0].mainTexture = TeamSelection.teamJerseys [k * 8 + j];
				this.shirts [k * 8 + j] = newShirt;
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
		for (int i = 0; i < 32; i++) {
			this.ShowObjectNameInGUIForObject (this.shirts [i], i);
		}
		GUI.Label (new Rect ((Screen.width - 1380f * this.scl) / 2f, 40f * this.scl, 1380f * this.scl, 60f * this.scl), this.textes [TeamSelection.ilang] [0], this.style1);
	}

	private void ShowObjectNameInGUIForObject (GameObject targetObject, int i)
	{
		Vector2 screenPos = Camera.main.WorldToScreenPoint (targetObject.transform.position);
		screenPos.y = Screen.height - screenPos.y;
		screenPos.x -= 40 * this.size * 0.5f;
		// A strength saved under the team's name wins over the built-in one, as in Menu3D.
		int strength = PlayerPrefs.GetInt (TeamSelection.team2014 [i], TeamSelection.strength2014 [i]);
		GUI.Label (new Rect (screenPos.x, screenPos.y - Screen.height / 60f, 40 * this.size, 15 * this.size), TeamSelection.team2014 [i], this.style1);
		GUI.Label (new Rect (screenPos.x, screenPos.y + Screen.height / 80f, 40 * this.size, 15 * this.size), this.textes [TeamSelection.ilang] [1] + " " + strength + "%", this.style2);
		if (GUI.Button (new Rect (screenPos.x + Screen.width / 40f, screenPos.y - Screen.height / 11f, 100f * this.scl, 120f * this.scl), this.emptyTexture, GUI.skin.label)) {
			if (PlayerPrefs.GetInt ("sound", 1) == 1) {
				AudioSource.PlayClipAtPoint (this.buttonClip, Camera.main.transform.position);
			}
			TeamSelection.playerTeam = i;
			Application.LoadLevel ("Menu");
		}
	}
}
