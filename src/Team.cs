/*
 * Plain component holding a team index, a played count and a match list.
 */
using UnityEngine;
using System.Collections.Generic;

public class Team : MonoBehaviour {

	public int index;
	public int nplayed;
	public List<int> matches;

}
