/*
 * Runs the 3D main menu. Awake picks the interface language, builds the translated text table,
 * dresses the rotating player model in the selected team's jersey and loads the team's strength.
 * Start sets the layout scale and font size that OnGUI and write use to place everything inside a
 * centred 1380 by 900 panel. OnGUI switches between the main menu and a credits screen through the
 * step field, and its buttons change scene, toggle sound and shadow settings in PlayerPrefs, or
 * set the static gameType and worldcup flags. The static fields carry the player's team and menu
 * choices into later scenes.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Menu3D : MonoBehaviour
{
    public Font[] font0;
    public GameObject player;
    public static bool debug;
    public Texture logo;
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
    public static bool worldcup;
    public Texture font1, font2, font3;
    public static bool lost;
    public static bool win;
    public static float fontsize;
    public Texture buttonTexture;
    public AudioClip buttonClip;
    /// <summary>
    /// Name of the player's team; write draws it with the glyph atlas, which only covers lowercase
    /// letters, digits, ':' and '%'.
    /// </summary>
    public static string team;
    public static int device;
	public static int reg;
	public static int rank;
    //language selection
    string[][] textes;
    /// <summary>
    /// Row of textes used for every label, set from the system language in Awake; any unlisted
    /// language falls back to row 0.
    /// </summary>
    public static int ilang;
    /// <summary>
    /// 0 after the friendly button and 1 after the world cup button, set just before the scene
    /// change.
    /// </summary>
    public static int gameType = 0;
    public static int[] adversaires;
    public static int nlang = 6;
    /// <summary>
    /// Screen size class from 1 to 5 set in Start; OnGUI reads font0[size - 1], so font0 needs an
    /// entry for each class reached.
    /// </summary>
    public static int size = 4;
    /// <summary>
    /// Strength shown as a percentage on the menu, read from PlayerPrefs in Awake.
    /// </summary>
    public static int force = 99;
    public static int groupe = -1;
    /// <summary>
    /// Slots per language row; only indices 0 to 14 are filled below, so the rest stay null.
    /// </summary>
    int nsentences = 20;

    // Use this for initialization
    public void Awake()
    {
        // Only device 2 hides the shadows button in OnGUI; this value keeps it visible.
        device = 1;
        debug = false;
        // debug is set to false just above, so this branch runs on every Awake.
        if (!debug)
        {
            switch (Application.systemLanguage)
            {
                case SystemLanguage.English: ilang = 0; break;
                case SystemLanguage.French: ilang = 1; break;
                case SystemLanguage.Spanish: ilang = 2; break;
                case SystemLanguage.German: ilang = 3; break;
                case SystemLanguage.Italian: ilang = 4; break;
                case SystemLanguage.Portuguese: ilang = 5; break;
                default: ilang = 0; break;
            }
            // The jersey must be chosen before setPlayer runs at the end of Awake, because that is
            // where it is applied to the model.
            jersey1 = TeamSelection.teamJerseys[TeamSelection.playerTeam];
						team = TeamSelection.team2014[TeamSelection.playerTeam];
        } else
        {
            team = "brazil";
        }
        // One row per language and one slot per sentence; OnGUI picks a row with ilang and a
        // column with the sentence number.
        textes = new string[nlang][];
        for (int i=0; i< nlang; i++)
        {
            textes[i] = new string[nsentences];
        }
        textes[0][0] = "your";
        textes[0][1] = "team";
        textes[0][2] = "strength";
        textes[0][3] = "%";
        textes[0][4] = "friendly";
        textes[0][5] = "world cup";
        // Slot 6 is empty in every row except German.
        textes[0][6] = "";
        textes[0][7] = "loading";
        textes[0][8] = "shadows on";
        textes[0][9] = "shadows off";
        textes[0][10] = "sound fx on";
        textes[0][11] = "sound fx off";
        textes[0][12] = "change team";
        textes[0][13] = "credits";
        textes[0][14] = "quit";

        textes[1][0] = "votre";
        textes[1][1] = "equipe";
        textes[1][2] = "force";
        textes[1][3] = "%";
        textes[1][4] = "amical";
        textes[1][5] = "world cup";
        textes[1][6] = "";
        textes[1][7] = "chargement";
        textes[1][8] = "avec ombres";
        textes[1][9] = "sans ombres";
        textes[1][10] = "avec sons";
        textes[1][11] = "sans sons";
        textes[1][12] = "changer equipe";
        textes[1][13] = "credits";
        textes[1][14] = "quitter";

        textes[2][0] = "tu";
        textes[2][1] = "equipo";
        textes[2][2] = "fuerza";
        textes[2][3] = "%";
        textes[2][4] = "amistoso";
        textes[2][5] = "world cup";
        textes[2][6] = "";
        textes[2][7] = "chargement";
        textes[2][8] = "sombras activadas";
        textes[2][9] = "sombras desactivada";
        textes[2][10] = "efectos de sonido activados";
        textes[2][11] = "efectos de sonido desactivados";
        textes[2][12] = "cambiar equipo";
        textes[2][13] = "creditos";
        textes[2][14] = "quitter";

        textes[3][0] = "deine";
        textes[3][1] = "mannschaft";
        textes[3][2] = "starke";
        textes[3][3] = "%";
        textes[3][4] = "Freundschaftsspiel";
        textes[3][5] = "world cup";
        textes[3][6] = "nachstes";
        textes[3][7] = "chargement";
        textes[3][8] = "Schatten an";
        textes[3][9] = "Schatten aus";
        textes[3][10] = "Klangeffekte an";
        textes[3][11] = "Klangeffekte aus";
        textes[3][12] = "Mannschaft wechseln";
        textes[3][13] = "credits";
        textes[3][14] = "quitter";

        textes[4][0] = "la tua";
        textes[4][1] = "squadra";
        textes[4][2] = "forza";
        textes[4][3] = "%";
        textes[4][4] = "amichevole";
        textes[4][5] = "world cup";
        textes[4][6] = "";
        textes[4][7] = "chargement";
        textes[4][8] = "ombre on ";
        textes[4][9] = "ombre off";
        textes[4][10] = "suoni fx on";
        textes[4][11] = "suoni fx off";
        textes[4][12] = "cambia squadra";
        textes[4][13] = "crediti";
        textes[4][14] = "quitter";

        textes[5][0] = "a sua";
        textes[5][1] = "equipa";
        textes[5][2] = "forca";
        textes[5][3] = "%";
        textes[5][4] = "amigavel";
        textes[5][5] = "world cup";
        textes[5][6] = "";
        textes[5][7] = "chargement";
        textes[5][8] = "ligar sombras";
        textes[5][9] = "desligar sombras";
        textes[5][10] = "ligar sonoros";
        textes[5][11] = "desligar sonoros";
        textes[5][12] = "mudar de equipa";
        textes[5][13] = "creditos";
        textes[5][14] = "quitter";

        // setPlayer has to come after jersey1 is set, since it copies that texture onto the model.
        setPlayer();
        lost = false;
        win = false;
        // The stored strength is keyed by the team's name, so each team keeps its own value; a
        // team with no saved value uses its default from strength2014.
        force = PlayerPrefs.GetInt(TeamSelection.team2014[TeamSelection.playerTeam], TeamSelection.strength2014[TeamSelection.playerTeam]);
    }

    /// <summary>
    /// Searches only the direct children of player for the one named "PM_player" and takes its
    /// SkinnedMeshRenderer. Material 0 gets the jersey, material 1 a body texture and material 2 a
    /// hair texture.
    /// </summary>
    void setPlayer()
    {
        SkinnedMeshRenderer smr = null;
        foreach (Transform child in player.transform)
        {
            if (child.gameObject.name == "PM_player")
            {
                smr = child.gameObject.GetComponent("SkinnedMeshRenderer") as SkinnedMeshRenderer;
                break;
            }
        }
        smr.materials[0].mainTexture = jersey1;
        // Random.Range with int bounds excludes the upper bound, so this picks one of the four
        // cases 0 to 3, each a fixed hair and body pair.
        switch (UnityEngine.Random.Range(0, 4))
        {
            case 0:
                smr.materials[2].mainTexture = hair2;
                smr.materials[1].mainTexture = body1;
                break;
            case 1:
                smr.materials[2].mainTexture = hair1;
                smr.materials[1].mainTexture = body1;
                break;
            case 2:
                smr.materials[2].mainTexture = hair2;
                smr.materials[1].mainTexture = body2;
                break;
            case 3:
                smr.materials[2].mainTexture = hair3;
                smr.materials[1].mainTexture = body3;
                break;
        }
    }
    /// <summary>
    /// Ratios of the screen height to 800 and the screen width to 1280, set in Start.
    /// </summary>
    float w, f;
    void Start()
    {
        // Each width threshold overrides the previous one, so the last threshold reached wins. For
        // example, 1366 pixels gives size 4 and s = 1, so fontsize = 128 * 1 * 0.4 = 51.2.
        size = 1;
        float s = 0.3f;
        if (Screen.width >= 600) { size = 2;s = 0.5f; }
        if (Screen.width >= 900) { size = 3;s = 0.8f; }
        if (Screen.width >= 1280) { size = 4;s = 1f; }
        if (Screen.width >= 1600) { size = 5;s = 1.5f; }
        f = Screen.height / 800f;
        w = Screen.width / 1280f;
        // Takes the smaller ratio so the layout fits both dimensions. For example, a 1366 by 768
        // screen gives f = 0.96 and w ≈ 1.067, so scl = 0.96.
        scl = (f < w) ? f : w;
        fontsize = (128f * s)*0.4f;
        player.animation["still"].speed = 0.5f;
        player.animation["still"].wrapMode = WrapMode.Loop;
        player.animation.CrossFade("still");
    }
    /// <summary>
    /// 0 shows the main menu and 10 shows the credits screen; OnGUI changes it through the credits
    /// and exit buttons.
    /// </summary>
    int step = 0;
    /// <summary>
    /// Current Y rotation of the player model in degrees, advanced in FixedUpdate.
    /// </summary>
    float yrot = 120 ;
    // Update is called once per frame

    void Update()
    {
        // GetKey stays true for every frame the key is held, so the click sound and Quit are
        // requested again each frame until the application closes.
        if (Input.GetKey(KeyCode.Escape))
        {
            if (PlayerPrefs.GetInt("sound", 1) == 1)
            {
                AudioSource.PlayClipAtPoint(buttonClip, Camera.main.transform.position);
            }
            Application.Quit();
        }
    }
    float scl;
    void FixedUpdate()
    {
        // Adds a quarter of a degree per physics step, so the turn speed follows the fixed
        // timestep rather than the frame rate; the wrap keeps yrot between 0 and 360.
        yrot += 0.25f;
        if (yrot>360)
        {
            yrot -= 360;
        }
        // Sets the whole rotation each step with a fixed 5 degree tilt on X, so only the Y angle
        // changes.
        player.transform.eulerAngles=new Vector3(5,yrot,0);
    }



    void OnGUI()
    {
        Texture t = title2104;
        GUIStyle sty = new GUIStyle();
        sty.font = font0[size - 1];
        sty.normal.textColor = Color.white;
        sty.alignment = TextAnchor.MiddleCenter;
        GUI.skin.label.alignment = TextAnchor.MiddleCenter;
        // OnGUI runs several times per frame, once per GUI event, so the whole menu is rebuilt and
        // hit-tested on each call.
        if (step == 0)
        {
            GUI.DrawTexture(new Rect((Screen.width - 1380*scl) / 2, (Screen.height - 900*scl) / 2, 1380 * scl, 900 * scl), screen, ScaleMode.ScaleToFit, true, 0);
            GUI.DrawTexture(new Rect((Screen.width - 1380*scl+124*scl) / 2, (Screen.height - 900*scl+112*scl) / 2, 450 * scl, 240 * scl), t, ScaleMode.ScaleToFit, true, 0);
            // The extra camera draws the player model over the GUI; limiting the Render call to
            // the Repaint event keeps it to one draw per frame instead of one per GUI event.
            if (Event.current.type == EventType.Repaint)
            {
                objCamera.Render();
            }
            write(textes[ilang][0], 690 * scl - textes[ilang][1].Length * fontsize / 2, 80 * scl, font1, 1);
            write(textes[ilang][1], 690 * scl - textes[ilang][1].Length * fontsize / 2, 110 * scl, font1, 1);
            // A scale of 6 / team.Length makes the name always take six glyph widths. For example,
            // "argentina" has 9 letters, so the scale is about 0.667 and the width is still 6 *
            // fontsize. Subtracting 3 * fontsize centres it on 1090 * scl.
            write(team, 1090*scl - (team.Length * fontsize)*((6f/team.Length) * 1) / 2, 40f+6*team.Length*scl, font2, 6f / team.Length);
            // Uses the same trick with 5: the strength word always takes five glyph widths,
            // centred on 690 * scl.
            write(textes[ilang][2], 690*scl - textes[ilang][2].Length * fontsize / 2* (5.0f / textes[ilang][2].Length), 180* scl, font3,5.0f / textes[ilang][2].Length);
            // For example, force 99 gives "99%", three glyphs wide, moved left by 1.5 glyphs
            // around 700 * scl.
            write(force + textes[ilang][3], 700 * scl - (force + textes[ilang][3]).Length * fontsize / 2, 230 * scl, font3, 1);
            // The first button sits 300 * scl below the panel's top edge; each row then moves down
            // 84 * scl, which leaves a 4 * scl gap below each 80-high button.
            float pos = (Screen.height - 900 * scl) / 2 + 300 * scl;
            float dy = 84 * scl;
            // Each row is a textured button drawn with the label style, followed by a label in the
            // same rect; the button handles the click and the label draws the translated text on
            // top of it.
            if (GUI.Button(new Rect((Screen.width - 1380*scl) / 2+75*scl, pos, 420 * scl, 80 * scl), buttonTexture, GUI.skin.label))
            {
                if (PlayerPrefs.GetInt("sound", 1) == 1)
                {
                    AudioSource.PlayClipAtPoint(buttonClip, Camera.main.transform.position);
                }
                gameType = 0;
                Application.LoadLevel("SelectOppoTeam");
            }
            GUI.Label(new Rect((Screen.width - 1380*scl) / 2+75*scl, pos, 420 * scl, 80 * scl), textes[ilang][4], sty);
            pos += dy;
            if (GUI.Button(new Rect((Screen.width - 1380*scl) / 2 + 75 * scl, pos, 420 * scl, 80 * scl), buttonTexture, GUI.skin.label))
            {
                if (PlayerPrefs.GetInt("sound", 1) == 1)
                {
                    AudioSource.PlayClipAtPoint(buttonClip, Camera.main.transform.position);
                }
                gameType = 1;
                worldcup = true;
                // A new tournament unless one is under way: adversaires is empty at start, and before
                // the first match a new draw is harmless and follows a change of team.
                if (adversaires == null || PlayerPrefs.GetInt("poolday", 0) == 0) Pools.reset();
                Application.LoadLevel("Strategy");
            }
            GUI.Label(new Rect((Screen.width - 1380*scl) / 2+75*scl, pos, 420 * scl, 80* scl), textes[ilang][5], sty);
            pos += dy;
            if (GUI.Button(new Rect((Screen.width - 1380*scl) / 2+75*scl, pos, 420 * scl, 80 * scl), buttonTexture, GUI.skin.label))
            {
                // Plays the click only when sound is currently off, that is, when this press is
                // about to turn it on.
                if (PlayerPrefs.GetInt("sound", 1) != 1)
                {
                    AudioSource.PlayClipAtPoint(buttonClip, Camera.main.transform.position);
                }
                PlayerPrefs.SetInt("sound", PlayerPrefs.GetInt("sound", 1) == 0 ? 1 : 0);
            }
            // Sentence 10 reads "on" and 11 reads "off", chosen from the value just saved, so the
            // label shows the state after any toggle in this call.
            GUI.Label(new Rect((Screen.width - 1380*scl) / 2 + 75 * scl, pos, 420 * scl, 80 * scl), textes[ilang][10 + ((PlayerPrefs.GetInt("sound", 1) == 0) ? 1 : 0)], sty);
            pos += dy;
            // When device is 2 the shadows row is skipped and pos does not move, so the rows below
            // move up one slot.
            if (device != 2)
            {
                if (GUI.Button(new Rect((Screen.width - 1380*scl) / 2+75*scl, pos, 420 * scl, 80 * scl), buttonTexture, GUI.skin.label))
                {
                    if (PlayerPrefs.GetInt("sound", 1) == 1)
                    {
                        AudioSource.PlayClipAtPoint(buttonClip, Camera.main.transform.position);
                    }
                    //shadows
                    PlayerPrefs.SetInt("shad", PlayerPrefs.GetInt("shad", 1) == 0 ? 1 : 0);
                }
                // Sentences 8 and 9 give the shadows on and off text; "shad" defaults to 1, which
                // shows the "on" text.
                GUI.Label(new Rect((Screen.width - 1380*scl) / 2+75*scl, pos, 420 * scl, 80 * scl), textes[ilang][8 + ((PlayerPrefs.GetInt("shad", 1) == 0) ? 1 : 0)], sty);
                pos += dy;
            }
            if (GUI.Button(new Rect((Screen.width - 1380*scl) / 2+75*scl, pos, 420 * scl, 80 * scl), buttonTexture, GUI.skin.label))
            {
                if (PlayerPrefs.GetInt("sound", 1) == 1)
                {
                    AudioSource.PlayClipAtPoint(buttonClip, Camera.main.transform.position);
                }
                Application.LoadLevel("SelectPlayerTeam");
            }
            GUI.Label(new Rect((Screen.width - 1380*scl) / 2 + 75 * scl, pos, 420 * scl, 80 * scl), textes[ilang][12], sty);
            pos += dy;
            if (GUI.Button(new Rect((Screen.width - 1380*scl) / 2 + 75 * scl, pos, 420 * scl, 80 * scl), buttonTexture, GUI.skin.label))
            {
                if (PlayerPrefs.GetInt("sound", 1) == 1)
                {
                    	AudioSource.PlayClipAtPoint(buttonClip, Camera.main.transform.position); 
                }
                // Switches to the credits screen from the next OnGUI call; the rest of this call
                // still draws the main menu.
                step = 10;

            }
            GUI.Label(new Rect((Screen.width - 1380*scl) / 2 + 75 * scl, pos, 420 * scl, 80 * scl), textes[ilang][13], sty);
            pos += dy;

        }
        if (step == 10)
        {
            // The credits screen is placed by fractions of the screen height (1/6, 3/6, 4/6)
            // instead of the 900-high panel.
            GUI.DrawTexture(new Rect((Screen.width - 480*scl) / 2, (Screen.height * 1/6), 480 * scl, 320 * scl), logo, ScaleMode.ScaleToFit, true, 0);
            GUI.Label(new Rect((Screen.width - 600 * scl) / 2, (Screen.height * 3/6), 600 * scl, 80 * scl), "by Allatra Evbetia  ", sty);
            if (GUI.Button(new Rect((Screen.width - 420*scl) / 2, (Screen.height * 4 / 6), 420 * scl, 80 * scl), buttonTexture, GUI.skin.label))
            {
                if (PlayerPrefs.GetInt("sound", 1) == 1)
                {
                    AudioSource.PlayClipAtPoint(buttonClip, Camera.main.transform.position);
                }
                step = 0;

            }
            GUI.Label(new Rect((Screen.width - 420 * scl) / 2, (Screen.height * 4 / 6), 420 * scl, 80 * scl), "exit", sty);

        }
    }

    /// <summary>
    /// Draws s one glyph at a time from a texture atlas of 128-pixel cells in a 1024-pixel image.
    /// Positions are relative to the panel's top-left corner, and each glyph is fontsize * scale
    /// wide.
    /// </summary>
    void write(string s, float x, float y,Texture  font,float scale)
    {
        float xoffset = 0, yoffset = 0;
        char[] tabs = s.ToCharArray();
        for (int i = 0; i < tabs.Length; i++)
        {
            int t = 0;
            char c = tabs[i];
            // Spaces draw nothing, but i still advances, so they leave a one-glyph gap.
            if (c == ' ') continue;
            // Letters map to cells 0 to 25, digits and ':' to 30 to 40, and '%' to 27. Uppercase
            // and any other character keep t = 0 and draw the 'a' cell.
            if (c >= 'a' && c <= 'z') t = c - 'a';
            if (c >= '0' && c <= ':') t = c - '0' + 30;
            if (c == '%')t = 27;
            // The cell index is read as 6 cells per row, counted from the top. For example, 'h'
            // gives t = 7, which is row 1 and column 1, giving u = 0.125 and v = (1024 - 256) /
            // 1024 = 0.75. '0' gives t = 30, which is row 5 and column 0, giving v = 0.25.
            yoffset = (int)(Mathf.Floor(t / 6));
            xoffset = t - yoffset * 6;
            GUI.DrawTextureWithTexCoords(new Rect((Screen.width - 1380 * scl) / 2 + x + i * fontsize*scale, (Screen.height - 900 * scl) / 2 + y, fontsize*scale, fontsize*scale), font, new Rect(xoffset * 128 / (1024), (1024 - (128 + yoffset * 128)) / (1024), (0.125f), (0.125f)), true);
        }

    }

	/// <summary>
	/// Builds a random schedule for a 20-team league only when the "day" PlayerPrefs key is
	/// missing; it logs each pairing and collects the matches in the local results list.
	/// </summary>
	void calculateChamp()
	{
        Team[] fixtures;
        List<Renc> results;
		
        int numTeams = 20;
		
		if (PlayerPrefs.GetInt("day", -1) == -1)
		{
			// Each Team starts with nplayed = 0 and a list of the other 19 indices it still has to
			// meet.
			fixtures = new Team[20];
			results = new List<Renc>();
			
			/*
			* on initialise la planification des matchs Tous les joueurs doivent
			* rencontrer tous les autres
			*/
			for (int i = 0; i < numTeams; i++) {
                Debug.Log("pop :" + i);
                Team team = new Team();
                team.index = i;
                team.nplayed = 0;
                team.matches= new List<int>();
				for (int j = 0; j < numTeams; j++)
				{
					if (j != i) {
						int n = j;
						team.matches.Add(n);
					}
				}
                fixtures[i] = team;
			}
			
			/*
			* on calcule un championnat Il y a numTeams-1 journées dans un
			* championnat dans lequel tous les joueurs rencontrent une fois
			* tous les autres joueurs
			*/
			for (int day = 0; day < numTeams - 1; day++) {
				Debug.Log("\nJournée " + day + "\n");
				
				/*
				* dans une journée, chaque joueur rencontre un autre joueur
				* tiré au hasard
				*/
				for (int i = 0; i < numTeams; i++) {
					Team team1 = fixtures[i];
					// A team whose nplayed already exceeds the day index has been paired earlier
					// in this same day and is passed over.
					if (team1.nplayed < day + 1) {
						
						team1.nplayed++;
                        Debug.Log("index: " + team1.index+" played" + team1.nplayed);
						
						// Picks a random opponent from the remaining list, then removes each team
						// from the other's list so the pair is not drawn again from either side.
						int rand = UnityEngine.Random.Range(0, team1.matches.Count);
						
						int id2 = team1.matches[rand];
						
						Team team2 = fixtures[id2];
						
						team2.nplayed++;
						
						team1.matches.RemoveAt(rand);
                        int k;
                        for (k = 0; k < team2.matches.Count; k++)
                        {
                            if (team2.matches[k] == team1.index)
                            {
                                team2.matches.RemoveAt(k);
                            }
                        }

						// found stays true only when the pair, in either order, is not in results
						// yet; the match is added to results in both cases.
						bool found = true;
                        int j;
                        for (j = 0; j < results.Count; j++)
                        {
                            if (results[j].team1 == team1.index && results[j].team2 == team2.index || results[j].team2 == team1.index && results[j].team1 == team2.index)
                            {
                                found = false;
                            }
                        }
						
						if (found)
						{
                            Debug.Log("ok " + team1.index + "/" + team2.index);
						}
                        else
                        {
                            Debug.Log("already played " + team1.index + "/" + team2.index);
                        }

                        Renc mtch = new Renc();
                        mtch.team1 = team1.index;
                        mtch.team2 = team2.index;
						results.Add(mtch);
					}
				}
			}
			Debug.Log(results.Count + "total matches");
		}
	}
}
