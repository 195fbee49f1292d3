using UnityEngine;

public class LoadLevelAnimalsOnTruck : MonoBehaviour {

	/// <summary>
	/// Its slot on the truck for a waiting animal, the unload destination for a riding one.
	/// </summary>
	public Transform Destination;

	public void LoadAnimal ()
	{
		RunToDestination ();
	}

	public void OnD ()
	{
		RunToDestination ();
	}

	void RunToDestination ()
	{
		NavMeshAgent agent = GetComponent<NavMeshAgent> ();
		agent.enabled = true;
		agent.SetDestination (Destination.position);
		GetComponent<Animator> ().SetBool ("IsRunning", true);
	}
}
