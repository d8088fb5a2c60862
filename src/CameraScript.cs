using UnityEngine;

/// <summary>
/// Match camera: stays behind and above its target, which Ball, Player and MainRefereePlayer
/// point at the ball, a scorer, a referee or a taker.
/// </summary>
public class CameraScript : MonoBehaviour {
	public Transform target;
	public float height = 14.0f;
	public float distance = 22.0f;

	void LateUpdate () {
		if (target == null) return;
		transform.position = new Vector3(target.position.x, height, target.position.z - distance);
	}
}
