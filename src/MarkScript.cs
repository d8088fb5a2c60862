/*
 * Keeps this marker just above the ground under the static target, or parks it far below when
 * none.
 */
using UnityEngine;

public class MarkScript : MonoBehaviour {
	public static Transform target;
	
	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
	
		if (target != null)
		{
			transform.position = new Vector3(target.position.x, 0.1f, target.position.z);
		}
		else
		{
			transform.position = new Vector3(0, -100, 0);
		}
	}
}
