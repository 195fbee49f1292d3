/*
 * Ends the game as soon as the player enters this off-road trigger.
 */
using UnityEngine;

public class BusIsOffRoad : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
            Debug.Log("Why Going Off Road");
            // The truck is frozen and its box collider turned off, so this and other triggers stop
            // reacting to it. The camera then orbits this trigger while the game-over message
            // shows.
            other.gameObject.GetComponent<Rigidbody>().constraints=RigidbodyConstraints.FreezeAll;

            other.GetComponent<BoxCollider>().enabled = false;


            GameObject temprotationalcamera = GameObject.FindGameObjectWithTag("RotationalCamera");
            temprotationalcamera.transform.position = GameObject.FindGameObjectWithTag("MainCamera").transform.position;
            temprotationalcamera.GetComponent<Camera>().enabled = true;
            temprotationalcamera.GetComponent<CameraOnAnimalAccident>().enabled = true;
            temprotationalcamera.GetComponent<CameraOnAnimalAccident>().StartCoroutine("CameraRotation", this.gameObject.transform);



            GameObject.FindGameObjectWithTag("PlayUI").GetComponent<PlayUI>().GameOver("No Shortcut... Follow Road");

		}
	}
}
