// Stand-in for the car-controller asset on the truck: only the speed that the scripts read.
// Nothing drives it but the example's driver, which sets the speed.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour {

	// In km/h.
	public float speed;
}
