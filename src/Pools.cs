/*
 * Draws a screen of eight groups of four teams, labelled A to H, in two rows of four columns over
 * a background scaled to fit the display. Each slot's team comes from the PlayerPrefs key team_N.
 * Depending on the stored pool day and the static phase, the screen shows plain names, per-day
 * scores with the higher score of each pair in red, or each team's class_team value. The NEXT
 * button may reorder slots within each group and then loads the next scene. reset rebuilds every
 * stored value, and Start must run before OnGUI because OnGUI relies on size and scl.
 */
using UnityEngine;

public class Pools : MonoBehaviour
{
	/// <summary>
	/// Indexed by size - 1, so it needs one font for each size Start can pick, up to 5.
	/// </summary>
	public Font[] font0;
	public Texture font1;
	public Texture screen;
	public Texture buttonTexture;
	public static int size = 4;
	/// <summary>
	/// scl is the smaller of height/800 and width/1280, so a 1280x800 layout fits both ways; for
	/// 1920x1080, f=1.35 and w=1.5, giving scl=1.35.
	/// </summary>
	float w,f,scl;
	int day;
    public static string[] group2014={"A","B","C","D","E","F","G","H"};
    /// <summary>
    /// Static, so it survives scene loads; the first NEXT press turns 0 into 1 and reloads this
    /// scene.
    /// </summary>
    public static int phase=0;
	void  Start (){
		size = 1;
		float fontSc = 0.3f;
		// Thresholds are tested in rising order so the last match wins; a 1000-pixel-wide screen
		// ends with size 3.
		if (Screen.width >= 600) {
			size = 2;
			fontSc = 0.5f;
		}
		if (Screen.width >= 900) {
			size = 3;
			fontSc = 0.8f;
		}
		
		if (Screen.width >= 1280) {
			size = 4;
			fontSc = 1.0f;
		}
		if (Screen.width >= 1600) {
			size = 5;
			fontSc = 1.5f;
		}
		f = Screen.height / 800.0f;
		w = Screen.width / 1280.0f;
		scl = (f < w)? f:w;
		day = PlayerPrefs.GetInt("poolday", 0);
		
	}
	
	void  Update (){
		
	}
	
	void  OnGUI (){
		
		GUIStyle style = new GUIStyle();
		style.font = font0[size - 1];
		style.normal.textColor = Color.white;
		style.alignment = TextAnchor.MiddleLeft;
		
		GUIStyle styler = new GUIStyle();
		styler.font = font0[size - 1];
		styler.normal.textColor = Color.red;
		styler.alignment = TextAnchor.MiddleLeft;
		
		GUI.skin.label.alignment=TextAnchor.MiddleCenter;
		GUIStyle nstyle = new GUIStyle();
		nstyle.font = font0[size - 1];
		nstyle.normal.textColor = Color.black;
		nstyle.alignment = TextAnchor.MiddleCenter;
		
		// Every label uses this same centred 1380x900 origin, so text stays aligned with the
		// background.
		GUI.DrawTexture(new Rect((Screen.width - 1380 * scl) / 2, (Screen.height - 900 * scl) / 2, 1380 * scl, 900 * scl), screen, ScaleMode.ScaleToFit, true,0);
		if (GUI.Button(new Rect(1000 * scl, 0 * scl, 250 * scl, 100 * scl), buttonTexture, GUI.skin.label)) {
			if(Menu3D.lost){
				reset();
				Application.LoadLevel("Menu");
			}else{
				// Keeps slot 0 of each group fixed and moves the other three: day 1 turns t1 t2 t3
				// t4 into t1 t3 t2 t4, day 2 into t1 t4 t3 t2.
				if (phase==1){
					for(int i=0;i<32;i+=4){
						int t1=getTeam(i);
						int t2=getTeam(i+1);
						int t3=getTeam(i+2);
						int t4=getTeam(i+3);
						
						
						Debug.Log("poolsday:"+day);
						if(day==1){
							PlayerPrefs.SetInt("team_"+(i),t1);
							PlayerPrefs.SetInt("team_"+(i+1),t3);
							PlayerPrefs.SetInt("team_"+(i+2),t2);
							PlayerPrefs.SetInt("team_"+(i+3),t4);
							Debug.Log("team2"+PlayerPrefs.GetInt("team_"+(i+1),0));
							Debug.Log("team3"+PlayerPrefs.GetInt("team_"+(i+2),0));
						}
						if(day==2){
							PlayerPrefs.SetInt("team_"+(i),t1);
							PlayerPrefs.SetInt("team_"+(i+1),t4);
							PlayerPrefs.SetInt("team_"+(i+2),t3);
							PlayerPrefs.SetInt("team_"+(i+3),t2);
						}
					}
				}
				// Runs after the reordering, so a phase 1 press stores the new order before
				// leaving; day 10 leads to Cup.
				if (phase==0){
					phase=1;
					Application.LoadLevel("Pools");
				}else if(day==10){
					Application.LoadLevel("Cup");
				}else{
					Application.LoadLevel("Opponent");
				}
			}
		}
		GUI.Label(new Rect(1000 * scl, 0 * scl, 250 * scl, 100 * scl),"NEXT",nstyle); 
		
		// team runs 0 to 31 across the loops: k is the group row, j the column and i the slot, so
		// the group letter is j+k*4.
		int team=0;
		if(day==0){
			for(int k=0;k<2;k++){
				for(int j=0;j<4;j++){
					GUI.Label(new Rect((Screen.width - 1380 * scl) / 2 + 160 * scl+(j)*300*scl, (Screen.height - 900 * scl) / 2 + 190 * scl+370*scl*k,80*size,20*scl), "GROUP "+group2014[j+k*4],style); 
					for(int i=0;i<4;i++){
						GUI.Label(new Rect((Screen.width - 1380 * scl) / 2 + 160 * scl+(j)*300*scl, (Screen.height - 900 * scl) / 2 + 240 * scl+i*50*scl+370*scl*k,80*size,20*scl), TeamSelection.team2014[team],style);
						team++;
					}
				}
			}
		}else{
			// Scores are read per day from keys score_{day}_team_{id}, with day 10 reading day 3's
			// scores.
			if(phase==0){
				for(int k=0;k<2;k++){
					for(int j=0;j<4;j++){
						GUI.Label(new Rect((Screen.width - 1380 * scl) / 2 + 160 * scl+(j)*300*scl, (Screen.height - 900 * scl) / 2 + 190 * scl+370*scl*k,80*size,20*scl), "GROUP "+group2014[j+k*4],style); 
						for(int i=0;i<4;i++){
							int[] us=new int[5];
							int dayy=day;
							if(dayy==10){
								dayy=3;
							}
							int[] sh=new int[5];
							us[1]=PlayerPrefs.GetInt("score_"+dayy+"_team_"+getTeam(k*16+j*4),0);
							us[2]=PlayerPrefs.GetInt("score_"+dayy+"_team_"+getTeam(k*16+j*4+1),0);
							// Slots 0 and 1 form a pair, as do 2 and 3; only the strictly higher
							// score is flagged for red, so a tie colours neither.
							if(us[1]>us[2]){
								sh[1]=1;
							}else if(us[2]>us[1]){
								sh[2]=1;
							}
							us[3]=PlayerPrefs.GetInt("score_"+dayy+"_team_"+getTeam(k*16+j*4+2),0);
							us[4]=PlayerPrefs.GetInt("score_"+dayy+"_team_"+getTeam(k*16+j*4+3),0);
							if(us[3]>us[4]){
								sh[3]=1;
							}else if(us[4]>us[3]){
								sh[4]=1;
							}
							// Slots 1 and 3 rise by 20*scl to sit nearer their partner; slot 1's y
							// offset is 240+50-20=270.
							GUI.Label(new Rect((Screen.width - 1380 * scl) / 2 + 160 * scl+(j)*300*scl, (Screen.height - 900 * scl) / 2 + 240 * scl+i*50*scl+370*scl*k-20*scl*(i!=1 && i!= 3?0:1),80*size,20*scl), TeamSelection.team2014[getTeam(team)],(sh[i+1]!=0)?styler:style);
							
							GUI.Label(new Rect((Screen.width - 1380 * scl) / 2 + 320 * scl+(j)*300*scl, (Screen.height - 900 * scl) / 2 + 240 * scl+i*50*scl+370*scl*k-20*scl*(i!=1 && i!= 3?0:1),80*size,20*scl), ""+us[i+1],style);
							
							
							team++;
						}
					}
				}
			}else{
				for(int k=0;k<2;k++){
					for(int j=0;j<4;j++){
						GUI.Label(new Rect((Screen.width - 1380 * scl) / 2 + 160 * scl+(j)*300*scl, (Screen.height - 900 * scl) / 2 + 190 * scl+370*scl*k,80*size,20*scl), "GROUP "+group2014[j+k*4],style); 
						for(int i=0;i<4;i++){
							int[] uss=new int[5];
							uss[1]=PlayerPrefs.GetInt("class_team_"+getTeam(k*16+j*4) ,0);
							uss[2]=PlayerPrefs.GetInt("class_team_"+getTeam(k*16+j*4+1) ,0);
							uss[3]=PlayerPrefs.GetInt("class_team_"+getTeam(k*16+j*4+2) ,0);
							uss[4]=PlayerPrefs.GetInt("class_team_"+getTeam(k*16+j*4+3) ,0);
							GUI.Label(new Rect((Screen.width - 1380 * scl) / 2 + 160 * scl+(j)*300*scl, (Screen.height - 900 * scl) / 2 + 240 * scl+i*50*scl+370*scl*k,80*size,20*scl), TeamSelection.team2014[getTeam(team)],style);
							GUI.Label(new Rect((Screen.width - 1380 * scl) / 2 + 320 * scl+(j)*300*scl, (Screen.height - 900 * scl) / 2 + 240 * scl+i*50*scl+370*scl*k,80*size,20*scl), ""+uss[i+1],style);
							team++;
						}
					}
				}
			}
				
		}
		if(Menu3D.lost){
			write("you lost",Screen.width/2-"you lost".Length*GameManager.fontsize*2.0f/2.0f,Screen.height/2.5f,font1,2.0f);
		}
	}
    /// <summary>
    /// Returns the team stored in slot i, or 0 when the key is missing.
    /// </summary>
    public  int  getTeam ( int  i  )
	{
        return PlayerPrefs.GetInt("team_" + (i), 0);
	}
	/// <summary>
	/// Restores slot i to team i, zeroes class values, the pool day and scores for 32 days by 32
	/// teams.
	/// </summary>
	public static void reset(){
		int i;
		for(i=0;i<32;i++){
			PlayerPrefs.SetInt("team_" + (i), i);
			PlayerPrefs.SetInt("class_team_" + (i), 0);
		}
		PlayerPrefs.SetInt("poolday", 0);
		int j;
		for(i=0;i<32;i++){
			for(j=0;j<32;j++){
				PlayerPrefs.SetInt("score_"+(i)+"_team_"+j,0);
				PlayerPrefs.SetInt("cup_day_"+(i)+"_team_"+j,0);
				PlayerPrefs.SetInt("cup_day_"+(i-1)+"_team_sc_"+j,0);
			}
		}
		int k;
		for(k=0;k<16;k++){
			PlayerPrefs.SetInt("cup_day_"+(10)+"_team_"+k,0);
		}
		int group=0;
		int play = TeamSelection.playerTeam;
		
		Menu3D.rank = -1;
		for(i=0;i<32;i++){
			if(i==play){
				group = (int)Mathf.Floor(i/4);
				Menu3D.rank = i;
			}
		} 
		// After the identity reset, slot rank holds the player's team, so the swap moves it to
		// slot 0 of its group: player 6 gives group 1 and place 2, then slot 4 gets 6 and slot 6
		// gets 4.
		int place=Menu3D.rank-group*4;
		Debug.Log("place:"+place);
		int pn=PlayerPrefs.GetInt("team_" + (group*4+place));
		PlayerPrefs.SetInt("team_" + (group*4), pn);
		PlayerPrefs.SetInt("team_" + (pn), group*4);
		
		Menu3D.adversaires = new int[3] {PlayerPrefs.GetInt("team_" + (1+group*4),0) ,PlayerPrefs.GetInt("team_" + (2+group*4),0) ,PlayerPrefs.GetInt("team_" + (3+group*4),0) };
		Menu3D.groupe=group;
	}
	
	/// <summary>
	/// Maps a to z to cells 0-25, '%' to 27 and '0' to ':' to 30-40, six cells per row; 'c' gives
	/// column 2, row 0, so u=0.25 and v=0.875; spaces draw nothing but still advance x, and any
	/// other character uses cell 0.
	/// </summary>
	void write(string s, float x, float y, Texture font, float scale)
	{
		float letx=0.0f;
		float lety=0.0f;
		var chars = s.ToCharArray();
		for(var i=0; i < chars.Length ; ++i)
		{
			int ind = 0;
			char c = chars[i];
			if(c == ' ') continue;
			if(c>='a' && c<='z') ind=c-'a';
			if(c>='0' && c<=':') ind=c-'0'+30;
			if(c=='%') ind=27;
			lety=((Mathf.Floor(ind/6.0f)));
			letx=(ind-lety*6);
			GUI.DrawTextureWithTexCoords(new Rect(x+i*GameManager.fontsize*scale, (Screen.height - 900 * scl) / 2+y, GameManager.fontsize*scale, GameManager.fontsize*scale), font, new Rect(letx*128/1024, (896-lety*128)/1024, 0.125f, 0.125f), true);
		}
	}
}
