using UnityEngine;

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
}
