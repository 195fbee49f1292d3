/*
 * Runs the truck-loading sequence through trigger objects that share one static counter. The
 * player first parks in a start stop, which opens the gates, shows three markers and sends the
 * animals walking. Each animal reaching its own marker is counted. At three, FinalStop reopens
 * driving and arms the final stop. Parking there starts the level-complete camera and the call to
 * PlayUI.
 */
using UnityEngine;
using System.Collections;

public class AnimalLoader : MonoBehaviour {
    /// <summary>
    /// Counts OnTriggerStay calls for the player on this object and is never reset, so stays from
    /// earlier entries add up.
    /// </summary>
    int playerStayCount=0;
    /// <summary>
    /// Static, so the First, Second and Third markers all add to one total. Every instance's Start
    /// sets it back to zero.
    /// </summary>
    static int AnimalInTruck=0;
    RCCCarControllerV2 rccspeed;

    void Start()
    {
        AnimalInTruck = 0;
        rccspeed = GameObject.FindObjectOfType(typeof(RCCCarControllerV2)) as RCCCarControllerV2;
    }
    void OnTriggerEnter(Collider col)
    {
		// Only animals tagged Cow, Sheep or Goat go on; each marker then takes only its own kind:
		// First takes a Cow, Second a Goat, Third a Sheep.
		if (col.gameObject.CompareTag ("Cow") || col.gameObject.CompareTag ("Sheep") || col.gameObject.CompareTag ("Goat")) 
		{
			if (this.gameObject.name.Equals ("First") && col.gameObject.CompareTag ("Cow")) {
				// Destroy only takes effect at the end of the frame, so the marker's collider is
				// switched off first to take it out of collisions before it is removed.
				GetComponent<BoxCollider> ().enabled = false;
				Destroy (col.gameObject);
				AnimalInTruck++;
				Debug.Log (AnimalInTruck);
				Debug.Log ("first");
				PlayUI playui = GameObject.FindObjectOfType (typeof(PlayUI)) as PlayUI;
				playui.StartCoroutine ("ActiveAnimalsOnTruck", 1);
				// The third animal counted, whatever its order, hands control back to the driver
				// through FinalStop.
				if (AnimalInTruck >= 3)
					FinalStop ();
				Destroy (this.gameObject);
			} else if (this.gameObject.name.Equals ("Second") && col.gameObject.CompareTag ("Goat")) {
				GetComponent<BoxCollider> ().enabled = false;
				Destroy (col.gameObject);
				AnimalInTruck++;
				Debug.Log (AnimalInTruck);
				PlayUI playui = GameObject.FindObjectOfType (typeof(PlayUI)) as PlayUI;
				playui.StartCoroutine ("ActiveAnimalsOnTruck", 2);
				if (AnimalInTruck >= 3)
					FinalStop ();
				Destroy (this.gameObject);
			} else if (this.gameObject.name.Equals ("Third") && col.gameObject.CompareTag ("Sheep")) {
				GetComponent<BoxCollider> ().enabled = false;
				Destroy (col.gameObject);
				AnimalInTruck++;
				Debug.Log (AnimalInTruck);
				if (AnimalInTruck >= 3)
					FinalStop ();
				Destroy (this.gameObject);
			}
		}
		
	}

	/// <summary>
	/// Both the start stop and the final stop use this handler; their tag picks the branch.
	/// </summary>
	void OnTriggerStay(Collider col)
	{
		if (col.CompareTag ("Player")) {
			playerStayCount++;
			// OnTriggerStay fires once per physics step. At Unity's default 0.02 s step, 10 calls
			// is about 0.2 s, and the truck must also be at speed 5 or below.
			if (playerStayCount >= 10 && rccspeed.speed <= 5) {
				// Switching off the capsule trigger makes this sequence run once per stop.
				GetComponent<CapsuleCollider> ().enabled = false;

				GameObject temprotationalcamera = GameObject.FindGameObjectWithTag ("RotationalCamera");
				temprotationalcamera.transform.position = GameObject.FindGameObjectWithTag ("MainCamera").transform.position;
				temprotationalcamera.GetComponent<Camera> ().enabled = true;
				temprotationalcamera.GetComponent<CameraOnAnimalAccident> ().enabled = true;
				temprotationalcamera.GetComponent<CameraOnAnimalAccident> ().StartCoroutine ("CameraRotation", GameObject.FindGameObjectWithTag ("Player").transform);


				// Holds the truck still while animals load; FinalStop sets the constraints back to
				// None.
				col.gameObject.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;
				GameObject[] gates = GameObject.FindGameObjectsWithTag ("AnimalsGate");
				foreach (GameObject g in gates)
				{
					g.GetComponent<Animator> ().SetBool ("IsDoorOpen", true);
				}
				if (this.gameObject.CompareTag ("StartStop")) {
					GetComponent<MeshRenderer> ().enabled = false;
					GetComponent<Animator> ().enabled = false;

					// The three markers are found by exact name, so each must exist with that name
					// and carry a BoxCollider, MeshRenderer and Animator.
					GameObject animalwalk1 = GameObject.Find ("First");
					animalwalk1.GetComponent<BoxCollider>().enabled=true;
					animalwalk1.GetComponent<MeshRenderer> ().enabled = true;
					animalwalk1.GetComponent<Animator> ().enabled = true;

					GameObject animalwalk2 = GameObject.Find ("Second");
					animalwalk2.GetComponent<BoxCollider>().enabled=true;
					animalwalk2.GetComponent<MeshRenderer> ().enabled = true;
					animalwalk2.GetComponent<Animator> ().enabled = true;

					GameObject animalwalk3 = GameObject.Find ("Third");
					animalwalk3.GetComponent<BoxCollider>().enabled=true;
					animalwalk3.GetComponent<MeshRenderer> ().enabled = true;
					animalwalk3.GetComponent<Animator> ().enabled = true;
					// FindGameObjectWithTag returns one object per tag, so one Cow, one Goat and
					// one Sheep get LoadAnimal.
					GameObject animal1 = GameObject.FindGameObjectWithTag ("Cow");
					animal1.GetComponent <LoadLevelAnimalsOnTruck>().LoadAnimal();


					GameObject animal2 = GameObject.FindGameObjectWithTag ("Goat");
					animal2.GetComponent<LoadLevelAnimalsOnTruck>().LoadAnimal();

					GameObject animal3 = GameObject.FindGameObjectWithTag ("Sheep");
					animal3.GetComponent<LoadLevelAnimalsOnTruck>().LoadAnimal();

					PlayUI tempinterfaceactivation = GameObject.FindObjectOfType (typeof(PlayUI)) as PlayUI;
					tempinterfaceactivation.TurnOffPlayPanelAnimalsAreLoading(true);
                    if (GameManager.Instance.GetWhichLevel() >= 10)
                        tempinterfaceactivation.StartCoroutine("ActiveSnow", true);

					Debug.Log ("shift controll to cow");
					// Passing true to the player's ActiveTruckCurve coroutine starts the loading
					// phase; FinalStop later passes false.
					col.gameObject.GetComponent<Playerr> ().StartCoroutine ("ActiveTruckCurve",true);
					GameObject.FindGameObjectWithTag("TruckIndicator").GetComponent<MeshRenderer> ().enabled = false;

					// The start stop is removed once loading begins.
					Destroy (this.gameObject);
				} else if (this.gameObject.CompareTag ("FinalStop")) {
					GetComponent<MeshRenderer> ().enabled = false;
					GetComponent<Animator> ().enabled = false;
					// GetComponentInChildren looks at this object before its children, so it may
					// enable this object's own box collider.
					GetComponentInChildren<BoxCollider> ().enabled = true;

	                PlayUI playuitemp = GameObject.FindObjectOfType(typeof(PlayUI)) as PlayUI;

	                playuitemp.StopCoroutine("Timer");
	                // This object is not destroyed in this branch, so the LevelComplete coroutine
	                // started on it keeps running.
	                StartCoroutine("LevelComplete");
					GameObject.FindGameObjectWithTag("COWInTruck").GetComponent<LoadLevelAnimalsOnTruck>().OnD();
					GameObject.FindGameObjectWithTag("GOATInTruck").GetComponent<LoadLevelAnimalsOnTruck>().OnD();
					GameObject.FindGameObjectWithTag("SHEEPInTruck").GetComponent<LoadLevelAnimalsOnTruck>().OnD();
				}
			}
		}
	}

    /// <summary>
    /// Shows the rotating camera around this stop for 5 seconds before PlayUI.LevelComplete is
    /// called.
    /// </summary>
    IEnumerator LevelComplete()
    {
        var tempplayui = GameObject.FindObjectOfType(typeof(PlayUI)) as PlayUI;

        tempplayui.TurnOffPlayPanelAnimalsAreLoading(true);
        tempplayui.StopCoroutine("Timer");

        GameObject temprotationalcamera = GameObject.FindGameObjectWithTag("RotationalCamera");
        temprotationalcamera.transform.position = GameObject.FindGameObjectWithTag("MainCamera").transform.position;
        temprotationalcamera.GetComponent<Camera>().enabled = true;
        temprotationalcamera.GetComponent<CameraOnAnimalAccident>().enabled = true;
        temprotationalcamera.GetComponent<CameraOnAnimalAccident>().StartCoroutine("CameraRotation", this.gameObject.transform);


        yield return new WaitForSeconds(5);

        tempplayui.LevelComplete();
    }

    /// <summary>
    /// Undoes the loading state. It frees the truck, moves the CurrentStop marker onto the final
    /// stop and arms that stop's trigger and visuals. It then restarts the timer, switches off the
    /// rotating camera and closes the gates.
    /// </summary>
    void FinalStop()
    {
        Debug.Log("jkfhsdjsd");

		GameObject.FindGameObjectWithTag("Player").GetComponent<Playerr> ().StartCoroutine ("ActiveTruckCurve", false);
		GameObject tempbox = GameObject.FindGameObjectWithTag ("FinalStop");
		GameObject.FindGameObjectWithTag ("CurrentStop").transform.position = tempbox.transform.position;
		tempbox.GetComponent<CapsuleCollider > ().enabled = true;
		tempbox.GetComponentInParent<MeshRenderer> ().enabled = true;
		tempbox.GetComponent<Animator> ().enabled = true;
		GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>().constraints=RigidbodyConstraints.None;
		GameObject.FindGameObjectWithTag("TruckIndicator").GetComponent<MeshRenderer> ().enabled =true;


		PlayUI tempinterfaceactivation = GameObject.FindObjectOfType (typeof(PlayUI)) as PlayUI;
		tempinterfaceactivation.TurnOffPlayPanelAnimalsAreLoading(false);
        tempinterfaceactivation.StartCoroutine("Timer");
        tempinterfaceactivation.StartCoroutine("ActiveAnimalsOnTruck", 3);
        if (GameManager.Instance.GetWhichLevel() >= 10)
            tempinterfaceactivation.StartCoroutine("ActiveSnow", false);

        GameObject temprotationalcamera = GameObject.FindGameObjectWithTag ("RotationalCamera");
		temprotationalcamera.GetComponent <CameraOnAnimalAccident>().enabled = false;
		temprotationalcamera.GetComponent<Camera> ().enabled = false;


		GameObject[] gates = GameObject.FindGameObjectsWithTag ("AnimalsGate");
		foreach (GameObject g in gates)
		{
			g.GetComponent<Animator> ().SetBool ("IsDoorOpen", false);

		}

    }

}
