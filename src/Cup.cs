using UnityEngine;

/// <summary>
/// The knockout cup, cup days 10..13 in "poolday" (round of 16, quarter-finals, semi-finals,
/// final). Day d holds its ties in "cup_day_d_team_<slot>", pairs (0,1), (2,3) ..., their goals in
/// "cup_day_d_team_sc_<slot>", and the winner of slots (2p, 2p+1) goes to slot p of day d+1.
/// endMatch does a World Cup match's bookkeeping, group day or cup day.
/// </summary>
public class Cup : MonoBehaviour
{
	public Font[] font0;
	public Texture font1;
	public Texture screen;
	public Texture buttonTexture;
	int size;
	float w,f,scl;
	int day;
	void  Start (){
		size = 1;
		if (Screen.width >= 600) {
			size = 2;
		}
		if (Screen.width >= 900) {
			size = 3;
		}
		if (Screen.width >= 1280) {
			size = 4;
		}
		if (Screen.width >= 1600) {
			size = 5;
		}
		f = Screen.height / 800.0f;
		w = Screen.width / 1280.0f;
		scl = (f < w)? f:w;
		day = PlayerPrefs.GetInt("poolday", 0);
		// The round of 16 from the group standings: pair p has the winner of group 2*(p%4)+p/4
		// against the runner-up of its neighbour (A-B, C-D ... then B-A, D-C ...), so pairs 0..3
		// and 4..7 meet only in the final. The standings are final, so a second visit refills the
		// same.
		if(day==10){
			for(int p=0;p<8;p++){
				int g=2*(p%4)+p/4;
				PlayerPrefs.SetInt("cup_day_10_team_"+(2*p),standing(g)[0]);
				PlayerPrefs.SetInt("cup_day_10_team_"+(2*p+1),standing(g^1)[1]);
			}
		}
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
		
		GUI.DrawTexture(new Rect((Screen.width - 1380 * scl) / 2, (Screen.height - 900 * scl) / 2, 1380 * scl, 900 * scl), screen, ScaleMode.ScaleToFit, true,0);
		if (GUI.Button(new Rect(1000 * scl, 0 * scl, 250 * scl, 100 * scl), buttonTexture, GUI.skin.label)) {
			if(Menu3D.lost || Menu3D.win){
				Pools.reset();
				Application.LoadLevel("Menu");
			}else{
				Application.LoadLevel("Opponent");
			}
		}
		GUI.Label(new Rect(1000 * scl, 0 * scl, 250 * scl, 100 * scl),"NEXT",nstyle); 
		
		// One column a round up to the current one; a played round shows its goals and its
		// winners in red.
		for(int d=10;d<=day && d<14;d++){
			int n=16>>(d-10);
			float h=42*scl*(1<<(d-10));
			for(int i=0;i<n;i++){
				int team=getTeam(d,i);
				float y=(Screen.height - 900 * scl) / 2 + 150 * scl+i*h+(h-42*scl)/2;
				GUI.Label(new Rect((Screen.width - 1380 * scl) / 2 + 100 * scl+(d-10)*300*scl, y,200*scl,20*scl), TeamSelection.team2014[team],(d<day && getTeam(d+1,i/2)==team)?styler:style);
				if(d<day){
					GUI.Label(new Rect((Screen.width - 1380 * scl) / 2 + 320 * scl+(d-10)*300*scl, y,40*scl,20*scl), ""+PlayerPrefs.GetInt("cup_day_"+d+"_team_sc_"+i,0),style);
				}
			}
		}
		if(Menu3D.lost){
			write("you lost",Screen.width/2-"you lost".Length*GameManager.fontsize*2.0f/2.0f,Screen.height/2.5f,font1,2.0f);
		}
		if(Menu3D.win){
			write("you won",Screen.width/2-"you won".Length*GameManager.fontsize*2.0f/2.0f,Screen.height/2.5f,font1,2.0f);
		}
	}
	
	public static int getTeam (int d, int i)
	{
		return PlayerPrefs.GetInt("cup_day_"+d+"_team_"+i, 0);
	}
	
	/// <summary>
	/// A group's four teams, best first: points, then goals scored over the three days (rank
	/// counts a point as 1000 goals); a full tie keeps the slot order.
	/// </summary>
	public static int[] standing (int g){
		int[] t=new int[4];
		for(int i=0;i<4;i++){
			t[i]=PlayerPrefs.GetInt("team_"+(g*4+i),0);
		}
		for(int i=1;i<4;i++){
			for(int j=i;j>0 && rank(t[j])>rank(t[j-1]);j--){
				int x=t[j];
				t[j]=t[j-1];
				t[j-1]=x;
			}
		}
		return t;
	}
	
	static int rank (int t){
		return PlayerPrefs.GetInt("class_team_"+t,0)*1000+PlayerPrefs.GetInt("score_1_team_"+t,0)+PlayerPrefs.GetInt("score_2_team_"+t,0)+PlayerPrefs.GetInt("score_3_team_"+t,0);
	}
	
	/// <summary>
	/// Goals of team a against team b: the player's side from the match, the others from the two
	/// strengths, e.g. 0..2 between equals, 0..4 for 92% against 64%, 0..1 the other way.
	/// </summary>
	static int goals (int a, int b, int myscore, int oppscore){
		if(a==TeamSelection.playerTeam){
			return myscore;
		}
		if(b==TeamSelection.playerTeam){
			return oppscore;
		}
		int k=3+(TeamSelection.strength2014[a]-TeamSelection.strength2014[b])/10;
		return Random.Range(0, (k<2)?2:k);
	}
	
	/// <summary>
	/// Full time of a World Cup match (team 0 scored myscore, the opponent oppscore): the day's
	/// other matches are decided, then poolday moves on and Pools (group day) or Cup (cup day)
	/// shows the results.
	/// </summary>
	public static void endMatch (int myscore, int oppscore){
		int day=PlayerPrefs.GetInt("poolday", 0);
		int play=TeamSelection.playerTeam;
		if(day<10){
			// Slots (0,1) and (2,3) of each group play each other; 3 points a win, 1 a draw.
			for(int i=0;i<32;i+=2){
				int t1=PlayerPrefs.GetInt("team_"+i,0);
				int t2=PlayerPrefs.GetInt("team_"+(i+1),0);
				int s1=goals(t1,t2,myscore,oppscore);
				int s2=goals(t2,t1,myscore,oppscore);
				PlayerPrefs.SetInt("score_"+(day+1)+"_team_"+t1,s1);
				PlayerPrefs.SetInt("score_"+(day+1)+"_team_"+t2,s2);
				PlayerPrefs.SetInt("class_team_"+t1,PlayerPrefs.GetInt("class_team_"+t1,0)+(s1>s2?3:(s1==s2?1:0)));
				PlayerPrefs.SetInt("class_team_"+t2,PlayerPrefs.GetInt("class_team_"+t2,0)+(s2>s1?3:(s1==s2?1:0)));
			}
			if(day==2){
				int[] st=standing(Menu3D.groupe);
				Menu3D.lost=(st[0]!=play && st[1]!=play);
			}
			PlayerPrefs.SetInt("poolday",(day==2)?10:day+1);
			Application.LoadLevel("Pools");
		}else{
			int n=16>>(day-10);
			for(int i=0;i<n;i+=2){
				int t1=getTeam(day,i);
				int t2=getTeam(day,i+1);
				int s1=goals(t1,t2,myscore,oppscore);
				int s2=goals(t2,t1,myscore,oppscore);
				PlayerPrefs.SetInt("cup_day_"+day+"_team_sc_"+i,s1);
				PlayerPrefs.SetInt("cup_day_"+day+"_team_sc_"+(i+1),s2);
				// A drawn tie is settled as by penalties: a pick weighted by the two strengths.
				int winner=(s1>s2 || (s1==s2 && Random.Range(0,TeamSelection.strength2014[t1]+TeamSelection.strength2014[t2])<TeamSelection.strength2014[t1]))?t1:t2;
				PlayerPrefs.SetInt("cup_day_"+(day+1)+"_team_"+(i/2),winner);
				if((t1==play || t2==play) && winner!=play){
					Menu3D.lost=true;
				}
			}
			// Opponent looks for the player in all 16 slots: the unused ones hold -1, as 0 they
			// would read as team 0.
			for(int i=n/2;i<16;i++){
				PlayerPrefs.SetInt("cup_day_"+(day+1)+"_team_"+i,-1);
			}
			Menu3D.win=(day==13 && !Menu3D.lost);
			PlayerPrefs.SetInt("poolday",day+1);
			Application.LoadLevel("Cup");
		}
	}
	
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
