// One test for each part of play, each building the example's scene and playing it by the
// buttons and frames.
// The scripts keep static state, so all tests stay in this one class and never run in parallel.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests {

	static GameObject find (string name) => GameObject.Find (name);
	/// <summary>
	/// The named object must carry a T, or the null from GetComponent makes this throw.
	/// </summary>
	static bool on<T> (string name) where T : Behaviour => find (name).GetComponent<T> ().enabled;
	/// <summary>
	/// This is the body in slot i of the missile rack; the body's own child 0 is its hidden model.
	/// </summary>
	static Transform missile (int i) => find ("missiles").transform.GetChild (i).GetChild (0);

	// Drives the trolley to the door, opens it and pushes the rack out.
	static void pushOut () => Example.run ("farwarddown", "wait 120", "farwardup", "dooropendown", "wait 1", "missilefarwarddown", "wait 45");

	[Fact]
	public void trolleyDrivesOpensAndPushes () {
		// Level 1 builds the missile level with two missiles to drop.
		Example.build (1, 2);
		Transform trolley = find ("trolley").transform;
		// Pressing dooropendown away from the door must leave the open button's animator off.
		Example.run ("dooropendown", "farwarddown", "wait 10");
		Assert.True (on<Animation> ("player"));
		Assert.False (on<Animator> ("openbtn"));
		Example.run ("wait 110", "farwardup", "missilefarwarddown", "wait 1");
		// After 121 frames (2.42 s), the trolley has gone from z -6 to about -10.65.
		Assert.InRange (trolley.localPosition.z, -10.7f, -10.6f);
		Assert.False (on<Animation> ("player"));
		Assert.True (on<Animator> ("openbtn"));
		Assert.True (find ("door").activeSelf);
		Assert.Equal (0, find ("missiles").transform.localPosition.z);

		Example.run ("dooropendown", "wait 1", "dooropenup", "missilefarwarddown", "wait 45", "missilefarwardup");
		Assert.False (find ("door").activeSelf);
		// 45 frames of pushing (0.9 s) move the rack from z 0 to between 1.6 and 1.7.
		Assert.InRange (find ("missiles").transform.localPosition.z, 1.6f, 1.7f);
		Assert.True (on<Animator> ("dropbtn"));

		Example.run ("backwarddown", "wait 150", "backworkup", "doorclosedown", "wait 10", "doorcloseup");
		// 150 frames back bring the trolley to within 0.05 of its start at -6.
		Assert.InRange (trolley.localPosition.z, -6.05f, -5.95f);
		Assert.InRange (find ("door").transform.localPosition.x, 0.14f, 0.2f);
	}

	[Fact]
	public void missilesDropFallAndAreFollowed () {
		Example.build (1, 2);
		// Before the rack is out, dropdown leaves the count at 2.
		Example.run ("dropdown");
		Assert.Equal (2, GameManager.missiles);
		pushOut ();
		Example.run ("dropdown");
		Assert.Equal ("01", find ("totalmissiles").GetComponent<Text> ().text);
		// The first drop makes slot 5's body non-kinematic while slot 6's stays kinematic.
		Assert.False (missile (5).GetComponent<Rigidbody> ().isKinematic);
		Assert.True (missile (6).GetComponent<Rigidbody> ().isKinematic);

		Example.run ("dropdown", "wait 70");
		Assert.Equal ("00", find ("totalmissiles").GetComponent<Text> ().text);
		Assert.True (missile (11).GetChild (0).gameObject.activeSelf);
		Assert.True (missile (0).GetChild (0).gameObject.activeSelf);
		Assert.Equal ("Missilee", missile (6).tag);
		Assert.True (missile (11).GetChild (0).GetComponent<MeshRenderer> ().enabled);
		// With only two drops, slot 12 stays held.
		Assert.True (missile (12).GetComponent<Rigidbody> ().isKinematic);

		Example.run ("wait 180");
		// After 180 more frames, the camera has followed the falling bodies below y -50.
		Assert.True (find ("cam").transform.position.y < -50);
		Assert.False (missile (11).GetChild (0).GetComponent<MeshRenderer> ().enabled);

		// The rack's eight groups drop in turn, the last one watched like the others.
		foreach (int count in new[] { 7, 8 }) {
			Example.build (1, count);
			pushOut ();
			for (int i = 0; i < count; i++)
				Example.run ("dropdown");
			Example.run ("wait 70");
			// The last dropped slot is 6 × count - 1: 41 for seven drops and 47 for eight, both
			// within the 52 slots.
			Assert.True (missile (6 * count - 1).GetChild (0).gameObject.activeSelf);
		}
	}

	[Fact]
	public void landingShowsAndHandsOverTheLaunchers () {
		Example.build (1, 2);
		pushOut ();
		Example.run ("dropdown", "dropdown", "wait 250");
		// The count is set by hand: with one missile left, the landing must not show the stands
		// yet.
		GameManager.missiles = 1;
		Example.run ("enter Missilee");
		Assert.False (find ("MissileStands").activeSelf);

		GameManager.missiles = 0;
		Example.run ("enter Missilee", "wait 1");
		Assert.True (find ("tanks").activeSelf && find ("MissileStands").activeSelf && find ("sideCamera").activeSelf);
		Assert.False (find ("trollycontrol").activeSelf || find ("player").activeSelf || find ("tankinspanel").activeSelf);
		Example.run ("wait 100");
		Assert.True (find ("tankcamera").activeSelf && find ("tankinspanel").activeSelf);
		Assert.False (find ("sideCamera").activeSelf);
		Example.run ("close");
		Assert.True (find ("sideCamera").activeSelf && find ("activatebtn").activeSelf);
		Assert.False (find ("tankinspanel").activeSelf);
		// Find gives the first stand's Missille, which started at z -1.
		Assert.True (find ("Missille").transform.localPosition.z > 0.01f);
		Assert.False (on<SimpleMouseRotator> ("naale"));

		Example.run ("activate", "wait 40");
		Transform stands = find ("MissileStands").transform;
		Assert.False (find ("activatebtn").activeSelf || find ("sideCamera").activeSelf);
		// Rotate(-30) gave this naale an eulerAngles.x of 330, so a value below 11 means it has
		// moved from 330 to between 0 and 11.
		Assert.True (stands.GetChild (1).FindChild ("Missille").FindChild ("naale").rotation.eulerAngles.x < 11);
		// find("naale") is the first stand's naale, so the tag and rotator checks are on stand 0.
		Assert.Equal ("Player", find ("naale").tag);
		Assert.True (on<SimpleMouseRotator> ("naale"));
		Assert.True (find ("GunCamera").activeSelf && find ("GroundControl").activeSelf);
		Assert.False (find ("canvas").activeSelf);
		// 100 frames are 2 s of engine time.
		Example.run ("wait 100");
		Assert.True (find ("canvas").activeSelf);
	}

	[Fact]
	public void tanksDropLandAndAreHandedOver () {
		// Level 6 builds the tank level with its five-slot carrier.
		Example.build (6, 2);
		Transform carrier = find ("carrier").transform;
		// Pushing the carrier before driving must leave it at z 0.
		Example.run ("tanksfarwarddown", "wait 5");
		Assert.Equal (0, carrier.localPosition.z);
		Example.run ("farwarddown", "wait 90", "tanksfarwarddown", "wait 10", "dropdown");
		Assert.Equal (2, GameManager.missiles);
		Example.run ("wait 50", "dropdown", "dropdown");
		Assert.Equal (1, GameManager.missiles);
		Example.run ("wait 90", "dropdown", "wait 60");
		Assert.Equal ("00", find ("totalmissiles").GetComponent<Text> ().text);
		Transform tank = carrier.GetChild (1).GetChild (0);
		Assert.Equal ("tankk", tank.tag);
		Assert.True (tank.GetChild (0).gameObject.activeSelf);
		// 270 is -90 brought into the 0 to 360 range of eulerAngles, and the two are compared to
		// one decimal place.
		Assert.Equal (270, tank.localRotation.eulerAngles.x, 1);
		Assert.True (find ("cam").transform.position.y < 0);

		Example.run ("enter tankk", "activate", "wait 340");
		Transform ground = find ("groundtank").transform;
		Assert.True (find ("groundtank").activeSelf && ground.GetChild (1).GetComponent<Animator> ().enabled);
		Transform barrel = ground.GetChild (0).FindChild ("Plane012").FindChild ("naale");
		// Rotate(120) set this barrel's x component to sin 60° ≈ 0.866, so a value above 0.86
		// means it has barely moved.
		Assert.True (barrel.localRotation.x > 0.86f);
		Assert.False (find ("Camera").activeSelf);
		Example.run ("wait 200");
		// A value below 0.8235 means it has left that starting value.
		Assert.True (barrel.localRotation.x < 0.8235f);
		Assert.True (find ("Camera").activeSelf && barrel.GetComponent<SimpleMouseRotator1> ().enabled && find ("tankGroundControl").activeSelf);
		// The barrel stays where the mouse aims it once it is handed over.
		barrel.Rotate (-20, 0, 0);
		Example.run ("wait 100");
		Assert.True (barrel.localRotation.x > 0.9f);
		Assert.True (find ("canvas").activeSelf);
	}

	[Fact]
	public void enemyAtTheBaseFailsTheLevel () {
		Example.build (1, 1);
		GameObject enemy = GameObject.FindGameObjectWithTag ("Enemy");
		enemy.tag = "Player";
		Example.run ("enter Player");
		// A collider tagged Player reaching the base must not fail the level.
		Assert.False (GameManager.levelfailb);
		enemy.tag = "Enemy";
		Example.run ("enter Enemy");
		Assert.True (GameManager.levelfailb);
	}
}
