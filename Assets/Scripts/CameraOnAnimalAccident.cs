/*
 * Orbits this object about the world up axis through a target, RotationSpeed degrees a second,
 * until disabled.
 */
using UnityEngine;
using System.Collections;

public class CameraOnAnimalAccident : MonoBehaviour {

	// Degrees a second.
	public float RotationSpeed = 30f;

	IEnumerator CameraRotation (Transform target)
	{
		while (enabled) {
			transform.RotateAround (target.position, Vector3.up, RotationSpeed * Time.deltaTime);
			yield return null;
		}
	}
}
