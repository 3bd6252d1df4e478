/*
 * Drives a trolley and a carrier of tanks with hold buttons and releases the tanks one by one. One
 * second after Start, assign fills tan from the object tagged "tank". Each dropdown press frees
 * the next tank's Rigidbody once the carrier has passed that slot and spends one missile. After
 * the last missile, Update waits for the last dropped tank to fall below y -5, then tags it
 * "tankk" and calls SmoothFollow.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class tanktrollycontrol : MonoBehaviour {

	bool farward;
	bool backwork;
	private float speed = 0.04f;
	public GameObject tanks;
	public GameObject player;
	public GameObject terrain;
	public GameObject cam;
	GameObject tank;
	bool drop;
	bool tankfarward;
	/// <summary>
	/// j is static and reset in Start; it indexes the next tank in tan to drop.
	/// </summary>
	public static int j = 0;
	bool once;
	public Transform[] tan;
	int dropped=0;
	bool watchpending; 
	bool check;
	public Text totalmissiles;
	SmoothFollow sf;


	// Use this for initialization
	void Start () {
		watchpending = true;
		dropped = 0;
		j = 0;
		check = false;
		totalmissiles.text = GameManager.missiles.ToString ("00");
		sf = cam.GetComponent<SmoothFollow> ();
		tank = GameObject.FindGameObjectWithTag ("tank");
		Invoke ("assign", 1);
		once = true;
	}
	void assign()
	{
		// tan needs at least five slots, or this throws.
		for (int i = 0; i < 5; i++) {
			tan [i] = (tank.transform.GetChild (i)).transform.GetChild (0);
		}
				
	}
	// Update is called once per frame
	void Update () {
		if (farward) {
			// The trolley stops at local z -9.42, and tanksfarwarddown lets the carrier move only
			// past that point.
			if (this.transform.localPosition.z > -9.42f ) {

				this.transform.Translate (0, 0, speed * -1);
				(player.gameObject.GetComponent (typeof(Animation)) as Animation).enabled = true;
				}
			}
		else
			{
			(player.gameObject.GetComponent (typeof(Animation)) as Animation).enabled = false;
			}
		if (tankfarward) {
			if (tanks.transform.localPosition.z > -13.7f) {
				tanks.transform.Translate (0, 0, speed * 1);
				}
			}
		if (GameManager.missiles <= 0) {
			// Stops at dropped-1, so the last dropped tank is skipped here and is handled by the check
			// block instead.
			for (int k = 0; k < (dropped-1); k++) {

				// Activating the child marks the tank as handled, so each is rotated only once.
				if (!tan [k].transform.GetChild (0).gameObject.activeSelf) {
					tan [k].transform.Rotate (-90, 0, 0);
					tan [k].transform.GetChild (0).gameObject.SetActive (true);
				}
			}
		}
		if (check) {
			// tan[j - 1] is the last tank dropped.
			if (tan [j - 1].transform.localPosition.y < -5) {
				tan [j - 1].transform.GetChild (0).gameObject.SetActive (true);	

				if (once) {
					sf.call1 ();	
					tan [j - 1].transform.Rotate (-90, 0, 0);
					tan [j - 1].gameObject.tag = "tankk";
					SmoothFollow.islerp = true;
				
					once = false;
				}
					

			}
		}
	}

	public void farwarddown()
	{
		farward = true;
	}
	public void farwardup()
	{
		farward = false;
	}
	public void backwarddown()
	{
		backwork = true;
	}
	public void backworkup()
	{
		backwork = false;
	}
	public void dropdown()
	{
		if (GameManager.missiles > 0) {
			// Each slot needs the carrier further along: below z -1.98, then -5.30, -8.8, -11 and
			// -13.5. For example, a press at z -4 with j at 1 does nothing, and once j reaches 5
			// no branch matches.
			if (j == 0) {
				if (tanks.transform.localPosition.z < -1.98f) {
					dropped++;
					GameManager.missiles--;
					tan [j].gameObject.GetComponent<Rigidbody> ().isKinematic = false;
					j++;
				}
			} else if (j == 1) {
				if (tanks.transform.localPosition.z < -5.30f) {
					dropped++;
					GameManager.missiles--;
					tan [j].gameObject.GetComponent<Rigidbody> ().isKinematic = false;
					j++;
				}
			} else if (j == 2) {
				if (tanks.transform.localPosition.z < -8.8f) {
					dropped++;
					GameManager.missiles--;
					tan [j].gameObject.GetComponent<Rigidbody> ().isKinematic = false;
					j++;
				}
			} else if (j == 3) {
				if (tanks.transform.localPosition.z < -11) {
					dropped++;
					GameManager.missiles--;
					tan [j].gameObject.GetComponent<Rigidbody> ().isKinematic = false;
					j++;
				}
			} else if (j == 4) {
				if (tanks.transform.localPosition.z < -13.5f) {
					dropped++;
					GameManager.missiles--;
					tan [j].gameObject.GetComponent<Rigidbody> ().isKinematic = false;
					j++;
				}
			} 
		}
		// "00" pads to two digits, so 3 shows as "03".
		totalmissiles.text = GameManager.missiles.ToString ("00");
		// watchpending ensures the fall watch starts just once after the last drop.
		if (GameManager.missiles <= 0 && watchpending) {
			check = true;
			watchpending = false;

		}
	}
	public void dropup()
	{
		drop = false;

	}
	public void tanksfarwarddown()
	{
		if (this.transform.localPosition.z < -9.42f) {
			tankfarward = true;
			}
	}
	public void tanksfarwardup()
	{
		tankfarward = false;
	}
}
