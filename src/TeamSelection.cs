using UnityEngine;

public class TeamSelection : MonoBehaviour {
	public static string[] team2014;
	public static int[] strength2014;
	public static int[] teamColors;
	public static Texture[] teamJerseys;
	public static Texture[] teamJerseys_b;
	public static int playerTeam = 0;
}
