/*
 * Holds two team indices as plain public fields.
 */
using UnityEngine;

public class Renc : MonoBehaviour {
	public int team1;
	public int team2;
}
