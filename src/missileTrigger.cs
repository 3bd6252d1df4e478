/*
 * Runs the launch sequence after the last drop. A trigger contact tagged "Missilee" or "tankk" is
 * accepted only once GameManager.missiles is zero or less; it shows the vehicles and the side
 * camera, then two seconds later swaps to the tank camera and instruction panel. The activate
 * button sets check, which Update reads: below level 6 it tilts the missile stand barrels and
 * hands mouse aiming to the first stand, and from level 6 it animates the ground tanks and starts
 * wait for the same hand-over.
 */
using UnityEngine;
using System.Collections;

public class missileTrigger : MonoBehaviour {

	public GameObject MissileStands;
	public GameObject Player;
	public GameObject sideCamera;
	public GameObject guncamera;
	public GameObject trollycontrol;
	public GameObject GroundControl;
	public GameObject activatebtn;
	public GameObject tanks;
	public GameObject map;
	public GameObject tankcamera;
	public GameObject tankinspanel;
	public GameObject tanknaale;
	public GameObject tanknaalecamera;
	public GameObject groundtank;
	public GameObject tanktrollycontrols;
	public GameObject tankGroundControl;
	bool check;
	bool once;
	bool handedover;
	bool tagged;
	MapCanvasController mcc;

	/// <summary>
	/// Both counts are read once in Start, so children added later are never iterated.
	/// </summary>
	int totalchilds;
	int tanktotalchilds;
	void Start () {
		mcc = map.GetComponent<MapCanvasController> ();
		check = false;
		once = false;
		tagged = false;
		handedover = false;
		totalchilds = MissileStands.transform.GetChildCount ();
		tanktotalchilds = groundtank.transform.GetChildCount();
		}
	
	// Update is called once per frame
	void Update () {
		if (Guimanager.levelno < 6) 
		{
			// Each stand's "Missille" moves forward 0.1 per frame while its local z is at most
			// 0.01, and only while the MissileStands object is active.
			for (int i = 0; i < totalchilds; i++) {
				if (MissileStands.activeSelf) {
					if ((MissileStands.transform.GetChild(i).FindChild ("Missille")).gameObject.transform.localPosition.z <= 0.01f) 
						{
							(MissileStands.transform.GetChild(i).FindChild ("Missille")).gameObject.transform.Translate (0, 0, 0.1f);
						}
					}
				}
			if (check) {
				for (int i = 0; i < totalchilds; i++) {

				// eulerAngles.x reads in the 0 to 360 range, and each barrel turns one degree per
				// frame while that reading is 11 or more.
				if (((MissileStands.transform.GetChild(i).FindChild ("Missille")).transform.FindChild ("naale")).transform.rotation.eulerAngles.x >= 11) {
					((MissileStands.transform.GetChild(i).FindChild ("Missille")).transform.FindChild ("naale")).transform.Rotate (1, 0, 0);
							print ("player tag");
					
						// Only the first stand's barrel is tagged Player, and only once.
						if(!tagged)
							{
							((MissileStands.transform.GetChild(0).FindChild ("Missille")).transform.FindChild ("naale")).tag="Player";
							tagged=true;
							}
					
						}
					}
				}
			// Runs only after the first stand's barrel has been lowered below 11 degrees; handedover
			// keeps this hand-over to mouse aiming to a single frame.
			if (((MissileStands.transform.GetChild (0).FindChild ("Missille")).transform.FindChild ("naale")).transform.rotation.eulerAngles.x < 11 && !(handedover)) {
				(((MissileStands.transform.GetChild (0).FindChild ("Missille")).transform.FindChild ("naale")).gameObject.GetComponent (typeof(SimpleMouseRotator)) as MonoBehaviour).enabled = true;
				sideCamera.SetActive (false);
				((((MissileStands.transform.GetChild (0).FindChild ("Missille")).transform.FindChild ("naale")).transform.FindChild ("GunCamera"))).gameObject.SetActive (true);
				GroundControl.SetActive (true);
				// once is shared with the level 6 branch, where it guards the coroutine start
				// instead.
				if(!once)
				{
					mcc.delay();
					once=true;
				}
				handedover = true;
			}		
		}
		else if (Guimanager.levelno >= 6) 
		{
			if (check) {
				for (int i = 0; i < tanktotalchilds; i++) {
					(groundtank.transform.GetChild(i).GetComponent(typeof(Animator)) as Animator).enabled=true;
				}
				// One coroutine waits 7 seconds, then steps the barrels each frame until the hand-over.
				if(!once)
				{
					StartCoroutine(wait());
					once=true;
				}
			   }
		  }
		}
		
	IEnumerator wait()
	{
		if(!tagged)
		{
			(((groundtank.transform.GetChild(0)).transform.FindChild ("Plane012")).transform.FindChild ("naale")).tag="Player";
			tagged=true;
		}
		yield return new WaitForSeconds(7);
		while (check) {
			for (int i = 0; i < tanktotalchilds; i++) {
				// localRotation.x is a quaternion component, not an angle. Each barrel turns one
				// degree per frame while it is at least 0.8235, and any tank below that value
				// hands the camera and mouse aiming to tank 0.
				if (((((groundtank.transform.GetChild(i)).transform.FindChild ("Plane012")).transform.FindChild ("naale")).transform.localRotation.x) >= 0.8235f) 
					{
						(((groundtank.transform.GetChild(i)).transform.FindChild ("Plane012")).transform.FindChild ("naale")).transform.Rotate (1,0,0);
					}
				else
					{
				sideCamera.SetActive(false);
						((groundtank.transform.GetChild(0)).transform.FindChild ("Plane012")).transform.FindChild ("naale").transform.FindChild ("Camera").gameObject.SetActive(true);
				((((groundtank.transform.GetChild(0)).transform.FindChild ("Plane012")).transform.FindChild ("naale")).gameObject.GetComponent(typeof(SimpleMouseRotator1)) as MonoBehaviour).enabled=true;
						// Clearing check here ends the stepping.
						check=false;
						tankGroundControl.SetActive(true);
					}
			}
			yield return null;
		}
		// This is reached once check is cleared, so the map delay follows the hand-over.
		mcc.delay ();
		}

	void OnTriggerEnter(Collider col)
	{
		if (GameManager.missiles <= 0) {
			if (col.gameObject.tag == "Missilee") {
				tanks.SetActive (true);
				MissileStands.SetActive (true);
				sideCamera.SetActive (true);
				this.trollycontrol.SetActive (false);
				Player.SetActive (false);
				
				Invoke ("call",2);
			} else if (col.gameObject.tag == "tankk") {
				tanks.SetActive (true);
				groundtank.SetActive (true);
				sideCamera.SetActive (true);
				tanktrollycontrols.SetActive (false);
				Player.SetActive (false);
				Invoke ("call",2);
			}
		}
	}
	/// <summary>
	/// close undoes these three steps and shows the activate button again.
	/// </summary>
	void call()
	{
		sideCamera.SetActive (false);
		tankcamera.SetActive (true);
		tankinspanel.SetActive (true);
		}
	public void activate()
	{
		check = true;
		activatebtn.SetActive (false);
		}
	public void close()
	{
		tankinspanel.SetActive (false);
		tankcamera.SetActive (false);
	sideCamera.SetActive (true);
		activatebtn.SetActive (true);
	}
}
