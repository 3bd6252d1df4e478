using UnityEngine;

/// <summary>
/// Raises the static level-fail flag when an object tagged Enemy enters this trigger; the flag is
/// never cleared here.
/// </summary>
public class levelfail : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Enemy") 
		{
			GameManager.levelfailb=true;
		}
	}
}
