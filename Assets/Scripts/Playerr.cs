/*
 * Shows or hides TruckCurve; a coroutine that finishes in its first step.
 */
using UnityEngine;
using System.Collections;

public class Playerr : MonoBehaviour {

	public GameObject TruckCurve;

	IEnumerator ActiveTruckCurve (bool on)
	{
		TruckCurve.SetActive (on);
		yield break;
	}
}
