/*
 * Makes an animal wander on the navmesh between randomly chosen walk points, picking a new one
 * whenever it reaches any of them. If it touches the player, it freezes the truck and ends the
 * game after an orbiting death shot.
 */
using UnityEngine;
using System.Collections;


public class AnimalsWalkingPoints : MonoBehaviour {

	public GameObject RotationalCamera;
	GameObject[] AnimalsWalkPoints;
	void Awake()
	{
	
	// Gathered in Awake so Start can use them. At least one object needs this tag, because
	// indexing an empty array throws.
	AnimalsWalkPoints=GameObject.FindGameObjectsWithTag("AnimalWalkPoint");
	}
	// Use this for initialization
	void Start () {
	
		GetComponent<NavMeshAgent>().SetDestination(
			
			AnimalsWalkPoints[Random.Range(0, AnimalsWalkPoints.Length)].transform.position);
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
            other.gameObject.GetComponent<Rigidbody>().constraints=RigidbodyConstraints.FreezeAll;
            other.GetComponent<BoxCollider>().enabled = false;
            StartCoroutine("GameOverOnAnimalHit");
		}
		else if (other.gameObject.CompareTag ("AnimalWalkPoint"))
		{
			GetComponent<NavMeshAgent>().SetDestination(
				
				AnimalsWalkPoints[Random.Range(0, AnimalsWalkPoints.Length)].transform.position);
		}
	}

    IEnumerator GameOverOnAnimalHit()
    {
        // After 0.5 s the animal plays its death animation and stops navigating. The camera then
        // orbits it for 3 s before GameOver is shown.
        yield return new WaitForSeconds(0.5f);

        GetComponent<Animator>().SetBool ("IsDead", true);
        GetComponent <NavMeshAgent>().enabled = false;
        GetComponent<AudioSource>().Play();


        RotationalCamera.transform.position = GameObject.FindGameObjectWithTag("MainCamera").transform.position;
        RotationalCamera.GetComponent<Camera>().enabled = true;
        RotationalCamera.GetComponent<CameraOnAnimalAccident>().enabled = true;
        RotationalCamera.GetComponent<CameraOnAnimalAccident>().StartCoroutine("CameraRotation", this.gameObject.transform);

        yield return new WaitForSeconds(3);
        GameObject.FindGameObjectWithTag("PlayUI").GetComponent<PlayUI>().GameOver("Watch Animals ....");

    }
}
