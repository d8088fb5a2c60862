/*
 * Turns its object about the vertical axis, half a degree per physics step.
 */
using UnityEngine;

public class ShirtScript : MonoBehaviour {
	float yrot= 0.0f;

  void  Start (){
	
  }

  void  FixedUpdate (){
		yrot += 0.5f;
		if (yrot > 360.0f) {
			yrot -= 360.0f;
		}
		transform.eulerAngles = new Vector3(10.0f, yrot, 0.0f);
  }
}
