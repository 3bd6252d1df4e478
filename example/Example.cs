// Does the engine's part for the game's scripts: builds the scene in code, runs its frames, and turns
// typed lines into the buttons' calls and trigger events.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Example {

	/// <summary>
	/// The first two arguments give the level and the missile count, and each line of standard
	/// input then runs as one command until input ends.
	/// </summary>
	public static void Main (string[] args) {
		build (int.Parse (args [0]), int.Parse (args [1]));
		string line;
		while ((line = Console.ReadLine ()) != null)
			run (line);
	}

	static GameObject add (string name, Transform parent = null, bool active = true) {
		GameObject o = new GameObject (name);
		o.transform.parent = parent;
		o.SetActive (active);
		return o;
	}
	// Slots that each hold a body, which holds its hidden model.
	static GameObject rack (string name, string tag, int slots, float turn) {
		GameObject o = add (name);
		o.tag = tag;
		for (int i = 0; i < slots; i++) {
			Transform slot = add ("slot", o.transform).transform;
			// Each slot turns by turn degrees about x: -90 for the 52-slot missile rack, 0 for the
			// tank carrier.
			slot.Rotate (turn, 0, 0);
			GameObject body = add ("body", slot);
			// The engine's gravity step skips kinematic bodies until a script clears the flag.
			body.AddComponent<Rigidbody> ().isKinematic = true;
			body.AddComponent<Collider> ();
			add ("model", body.transform, false).AddComponent<MeshRenderer> ();
		}
		return o;
	}
	// Fills each script field from the object of its name.
	static void wire (MonoBehaviour script) {
		// GetFields lists public fields only. Fields of types other than GameObject and Text, such
		// as the arrays sized before the call, are left untouched. Find takes the first object
		// with exactly that name, and in this stub inactive objects count too.
		foreach (FieldInfo f in script.GetType ().GetFields ()) {
			GameObject o = GameObject.Find (f.Name);
			if (f.FieldType == typeof(GameObject))
				f.SetValue (script, o);
			if (f.FieldType == typeof(Text))
				f.SetValue (script, o.GetComponent<Text> ());
		}
	}

	/// <summary>
	/// Clearing first drops all objects, pending Invoke calls, coroutines and the clock, so each
	/// build starts at time zero. Scripts are added last because wire can only find objects that
	/// already exist.
	/// </summary>
	public static void build (int level, int count) {
		Engine.Clear ();
		Guimanager.levelno = level;
		GameManager.missiles = count;
		GameObject player = add ("player");
		player.AddComponent<Animation> ().enabled = false;
		add ("terrain").transform.localPosition = new Vector3 (0, -600, 0);
		add ("cam").AddComponent<SmoothFollow> ();
		foreach (string button in new[] { "farwardbtn", "openbtn", "missilefarwarbtn", "dropbtn" })
			add (button).AddComponent<Animator> ().enabled = button == "farwardbtn";
		add ("totalmissiles").AddComponent<Text> ();
		foreach (string name in new[] { "tanks", "sideCamera", "tankcamera", "tankinspanel", "activatebtn", "GroundControl", "tankGroundControl" })
			add (name, null, false);
		add ("trollycontrol");
		add ("tanktrollycontrols");
		GameObject enemy = add ("enemy");
		enemy.tag = "Enemy";
		enemy.AddComponent<Collider> ();
		add ("base").AddComponent<levelfail> ();

		GameObject stands = add ("MissileStands", null, false);
		GameObject groundtank = add ("groundtank", null, false);
		// Names repeat between the two stands and the two tanks, so Find returns the first stand's
		// Missille and naale.
		for (int i = 0; i < 2; i++) {
			Transform missile = add ("Missille", add ("stand", stands.transform).transform).transform;
			missile.localPosition = new Vector3 (0, 0, -1);
			GameObject naale = add ("naale", missile);
			naale.transform.Rotate (-30, 0, 0);
			naale.AddComponent<SimpleMouseRotator> ().enabled = false;
			add ("GunCamera", naale.transform, false);

			GameObject tank = add ("tank", groundtank.transform);
			tank.AddComponent<Animator> ().enabled = false;
			naale = add ("naale", add ("Plane012", tank.transform).transform);
			naale.transform.Rotate (120, 0, 0);
			naale.AddComponent<SimpleMouseRotator1> ().enabled = false;
			add ("Camera", naale.transform, false);
		}
		GameObject map = add ("map");
		map.AddComponent<MapCanvasController> ().canvas = add ("canvas", map.transform, false);

		GameObject trolley = add ("trolley");
		trolley.transform.localPosition = new Vector3 (0, 0, -6);
		if (level < 6) {
			add ("door");
			rack ("missiles", "missile", 52, -90);
			trolley.transform.Rotate (0, 180, 0);
			trollycontrol control = trolley.AddComponent<trollycontrol> ();
			// The array is sized to the rack's 52 slots before wire runs, since wire leaves arrays
			// alone.
			control.mis = new Transform[52];
			wire (control);
		} else {
			rack ("carrier", "tank", 5, 0).transform.Rotate (0, 180, 0);
			tanktrollycontrol control = trolley.AddComponent<tanktrollycontrol> ();
			control.tan = new Transform[5];
			wire (control);
			// This is set after wire, so the carrier replaces any value wire took from the object
			// named tanks.
			control.tanks = GameObject.Find ("carrier");
		}
		missileTrigger trigger = add ("trigger").AddComponent<missileTrigger> ();
		wire (trigger);
		// Find is case-sensitive and no object is named Player, so this field is set by hand.
		trigger.Player = player;
	}

	public static void run (params string[] lines) {
		foreach (string line in lines) {
			// The appended space gives one-word lines a word[1]: "dropdown" splits into "dropdown"
			// and an empty string.
			string[] word = (line + " ").Split (' ');
			// wait 120 runs 120 frames of 0.02 s, which is 2.4 s of engine time. A non-number
			// falls through to press.
			if (word [0] == "wait" && int.TryParse (word [1], out int frames)) {
				for (; frames > 0; frames--)
					Engine.Frame ();
			} else if (word [0] == "enter" && GameObject.FindGameObjectWithTag (word [1]) is GameObject entered) {
				foreach (string name in new[] { "trigger", "base" })
					GameObject.Find (name).SendMessage ("OnTriggerEnter", entered.GetComponent<Collider> ());
			} else if (word [0] == "show" && GameObject.Find (word [1]) is GameObject o) {
				// Skip(1) leaves out the Transform that every object gets first.
				Console.WriteLine ($"{o.name}: {(o.activeSelf ? "active" : "inactive")}, tag {o.tag}, at {o.transform.localPosition}, turned {o.transform.localRotation.eulerAngles}"
					+ string.Concat (o.GetComponents<Component> ().Skip (1).Select (c => ", " + c.GetType ().Name
						+ (c is Behaviour b ? (b.enabled ? " on" : " off") : "") + (c is Text t ? " \"" + t.text + "\"" : ""))));
			} else if (!press (word [0]))
				Console.WriteLine (line + ": no command");
		}
	}
	// Calls the public method of that name on the trolley's or the landing's script, as its button does.
	static bool press (string method) {
		// The trolley's scripts are searched before the trigger's, and DeclaredOnly keeps
		// inherited members such as Invoke from matching. The first match is called with no
		// arguments.
		foreach (MonoBehaviour script in new[] { "trolley", "trigger" }.SelectMany (n => GameObject.Find (n).GetComponents<MonoBehaviour> ())) {
			MethodInfo m = script.GetType ().GetMethod (method, BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance);
			if (m != null) {
				m.Invoke (script, null);
				return true;
			}
		}
		return false;
	}
}
