// Does the engine's part for one level: it builds the level's objects in place of a
// scene, runs frames of the stand-in engine, and plays the commands read from standard input.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	public static void Main (string[] args)
	{
		// The level comes from the first argument, 1 when none is given; Build also runs the first
		// frame.
		Build (args.Length > 0 ? int.Parse (args [0]) : 1);
		string line;
		// Commands are read until standard input ends, so a test's whole script runs within this
		// one call.
		while ((line = Console.ReadLine ()) != null)
			Command (line);
	}

	// A component name ending in '-' is added disabled.
	static GameObject Make (string name, string tag, GameObject parent, string components = "")
	{
		var g = new GameObject (name) { tag = tag };
		g.transform.parent = parent?.transform;
		// Each name is looked up as given, then with the UnityEngine prefix, so
		// "UnityEngine.UI.Text" and "BoxCollider" both resolve.
		foreach (var c in components.Split (' ', StringSplitOptions.RemoveEmptyEntries)) {
			var type = c.TrimEnd ('-');
			var component = g.AddComponent (Type.GetType (type) ?? Type.GetType ("UnityEngine." + type));
			// Disabling goes through reflection on a field called enabled because Behaviour,
			// Collider and Renderer each declare their own such field with no shared base.
			if (c.EndsWith ("-"))
				component.GetType ().GetField ("enabled").SetValue (component, false);
		}
		return g;
	}

	static GameObject Inactive (GameObject g)
	{
		g.SetActive (false);
		return g;
	}

	static void Build (int level)
	{
		// Tests call Main many times, so the static object list, coroutines and clock are emptied
		// before anything is built.
		Engine.Clear ();
		var truck = Make ("Truck", "Player", null, "Rigidbody BoxCollider RCCCarControllerV2 Playerr");
		truck.GetComponent<Playerr> ().TruckCurve = Inactive (Make ("TruckCurve", "Untagged", truck));
		Make ("Front", "Untagged", truck, "BoxCollider AnimalInfrontOfBus");
		Make ("TruckIndicator", "TruckIndicator", null, "MeshRenderer");
		Make ("CurrentStop", "CurrentStop", null);
		Make ("MainCamera", "MainCamera", null, "Camera");
		// The camera and its orbit script start disabled, so Frame skips Start and Update for
		// them.
		var rotational = Make ("RotationalCamera", "RotationalCamera", null, "Camera- CameraOnAnimalAccident-");
		Make ("GameManager", "GameManager", null, "GameManager").GetComponent<GameManager> ().Level = level;
		Make ("StartStop", "StartStop", null, "CapsuleCollider MeshRenderer Animator AnimalLoader");
		// While its collider is disabled, Touch sends no trigger message between FinalStop and
		// anything else.
		var final = Make ("FinalStop", "FinalStop", null, "CapsuleCollider- MeshRenderer- Animator- AnimalLoader");
		final.transform.position = new Vector3 (0, 0, 500);
		var unload = Make ("UnloadedDestination", "Untagged", final, "BoxCollider- UnloadedDesitination");
		unload.transform.position = new Vector3 (10, 0, 500);
		Make ("Gate1", "AnimalsGate", null, "Animator");
		Make ("Gate2", "AnimalsGate", null, "Animator");
		string[] slots = { "First", "Second", "Third" }, waiting = { "Cow", "Goat", "Sheep" };
		string[] riding = { "COWInTruck", "GOATInTruck", "SHEEPInTruck" };
		var onTruck = new GameObject [3];
		// For i = 0 the waiting Cow gets the slot First, at (-1, 1, -3), and COWInTruck rides
		// hidden under the truck, headed for UnloadedDestination.
		for (int i = 0; i < 3; i++) {
			var slot = Make (slots [i], "Untagged", truck, "BoxCollider- MeshRenderer- Animator- AnimalLoader");
			slot.transform.position = new Vector3 (i - 1, 1, -3);
			var animal = Make (waiting [i], waiting [i], null, "BoxCollider NavMeshAgent- Animator LoadLevelAnimalsOnTruck");
			animal.GetComponent<LoadLevelAnimalsOnTruck> ().Destination = slot.transform;
			onTruck [i] = Inactive (Make (riding [i], riding [i], truck, "BoxCollider NavMeshAgent- Animator LoadLevelAnimalsOnTruck"));
			onTruck [i].GetComponent<LoadLevelAnimalsOnTruck> ().Destination = unload.transform;
		}
		// Every PlayUI field is set before the Frame at the end, which runs Start and so starts
		// the timer that writes SecondsLeft.
		var ui = Make ("PlayUI", "PlayUI", null, "PlayUI").GetComponent<PlayUI> ();
		ui.PlayPanel = Make ("PlayPanel", "Untagged", ui.gameObject);
		ui.SecondsLeft = Make ("SecondsLeft", "Untagged", ui.PlayPanel, "UnityEngine.UI.Text").GetComponent<Text> ();
		ui.LoadingPanel = Inactive (Make ("LoadingPanel", "Untagged", ui.gameObject));
		ui.LevelCompletePanel = Inactive (Make ("LevelCompletePanel", "Untagged", ui.gameObject));
		ui.GameOverPanel = Inactive (Make ("GameOverPanel", "Untagged", ui.gameObject));
		ui.GameOverReason = Make ("GameOverReason", "Untagged", ui.GameOverPanel, "UnityEngine.UI.Text").GetComponent<Text> ();
		ui.Snow = Inactive (Make ("Snow", "Untagged", null));
		ui.AnimalsOnTruck = onTruck;
		Make ("WalkPoint1", "AnimalWalkPoint", null, "BoxCollider").transform.position = new Vector3 (-20, 0, 100);
		Make ("WalkPoint2", "AnimalWalkPoint", null, "BoxCollider").transform.position = new Vector3 (20, 0, 100);
		var cow = Make ("OnRoadCow", "Untagged", null, "BoxCollider NavMeshAgent Animator AudioSource AnimalsWalkingPoints");
		cow.GetComponent<AnimalsWalkingPoints> ().RotationalCamera = rotational;
		Make ("OffRoad", "Untagged", null, "BoxCollider BusIsOffRoad");
		Make ("Ads", "Untagged", null, "AdmobInterstitial");
		Make ("Road", "Untagged", null, "MeshRenderer ScrollUV");
		// This first frame calls Awake on the scripts of active objects and Start on the enabled
		// ones, so the level runs before any command.
		Engine.Frame ();
	}

	static void Command (string line)
	{
		Console.WriteLine ("> " + line);
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		// A blank line or an unknown first word does nothing; a known command with too few words
		// throws.
		switch (words.FirstOrDefault ()) {
		case "speed":
			Named ("Truck").GetComponent<RCCCarControllerV2> ().speed = float.Parse (words [1]);
			break;
		case "enter":
			Touch (words [1], words [2], "OnTriggerEnter", 1);
			break;
		case "stay":
			Touch (words [1], words [2], "OnTriggerStay", int.Parse (words [3]));
			break;
		case "wait":
			// Seconds become whole frames of Time.deltaTime, rounded to the nearest: wait 4.9 is
			// 78.4, so 78 frames; wait 0.1 is 1.6, so 2.
			for (int i = 0; i < Math.Round (float.Parse (words [1]) / Time.deltaTime); i++)
				Engine.Frame ();
			break;
		case "show":
			Show (words [1]);
			break;
		}
	}

	static GameObject Named (string name)
	{
		// This searches every object, inactive ones too, unlike GameObject.Find, so hidden objects
		// can be shown; a missing name prints a line and gives null.
		var g = GameObject.all.Find (o => o.name == name);
		if (g == null)
			Console.WriteLine (name + " is not in the level");
		return g;
	}

	// The engine's physics part: a trigger message to the scripts of both, each with the other's collider.
	static void Touch (string first, string second, string message, int frames)
	{
		GameObject a = Named (first), b = Named (second);
		if (a == null || b == null)
			return;
		for (int i = 0; i < frames; i++) {
			Collider ca = a.GetComponent<Collider> (), cb = b.GetComponent<Collider> ();
			// Checked in each frame, since an earlier message can destroy, hide or disable either
			// side; the frame still runs when the check fails.
			if (GameObject.all.Contains (a) && GameObject.all.Contains (b) && a.activeInHierarchy && b.activeInHierarchy
				&& ca != null && cb != null && ca.enabled && cb.enabled) {
				a.SendMessage (message, cb);
				b.SendMessage (message, ca);
			}
			Engine.Frame ();
		}
	}

	static void Show (string name)
	{
		var g = Named (name);
		if (g == null)
			return;
		var line = name + " active=" + g.activeInHierarchy;
		// Every public field of every component is printed; collections are joined with commas, so
		// Animator bools print as "[IsRunning, True]", and strings stay whole.
		foreach (var c in g.components) {
			line += " | " + c.GetType ().Name;
			foreach (var field in c.GetType ().GetFields ()) {
				var value = field.GetValue (c);
				line += " " + field.Name + "=" + (value is IEnumerable e && !(value is string) ? string.Join (",", e.Cast<object> ()) : value);
			}
		}
		Console.WriteLine (line);
	}
}
