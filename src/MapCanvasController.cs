/*
 * Turns the canvas on two seconds after delay is called.
 */
using UnityEngine;

public class MapCanvasController : MonoBehaviour {

	public GameObject canvas;

	public void delay()
	{
		Invoke ("show", 2);
	}
	void show()
	{
		canvas.SetActive (true);
	}
}
