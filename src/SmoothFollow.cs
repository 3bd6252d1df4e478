using UnityEngine;

/// <summary>
/// Moves the camera part of the way toward a point above and behind the dropped missile or tank.
/// </summary>
public class SmoothFollow : MonoBehaviour {

	public static bool islerp;
	string target;

	public void call()
	{
		target = "Missilee";
	}
	public void call1()
	{
		target = "tankk";
	}
	void LateUpdate () {
		GameObject followed = GameObject.FindGameObjectWithTag (target);
		if (islerp && followed != null) {
			transform.position = transform.position + (followed.transform.position + new Vector3 (0, 5, -10) - transform.position) * 0.1f;
		}
	}
}
