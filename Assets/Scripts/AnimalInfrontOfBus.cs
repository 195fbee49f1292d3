/*
 * Flags when one of six specifically named road animals enters this trigger and keeps that animal
 * for callers of Return, which gives null before the first match and otherwise the latest one;
 * nothing here resets the flag.
 */
using UnityEngine;

public class AnimalInfrontOfBus : MonoBehaviour {

	GameObject animalInFront;
	public bool animalintrigger=false;


	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name.Equals ("OnRoadGoat") || other.gameObject.name.Equals ("OnRoadCow") || other.gameObject.name.Equals ("OnRoadSheep") || other.gameObject.name.Equals ("OnRoadGoat2") || other.gameObject.name.Equals ("OnRoadCow2") || other.gameObject.name.Equals ("OnRoadSheep2"))
		{
			animalintrigger = true;
			animalInFront = other.gameObject;

		}
	}

	public GameObject Return()
	{
		return animalInFront;
	}
}
