/*
 * Stops any of the three truck animals, matched by exact name, when it reaches this destination:
 * navigation is switched off and the running animation cleared.
 */
using UnityEngine;

public class UnloadedDesitination : MonoBehaviour {

    private void OnTriggerEnter(Collider col)
    {
        if (col.name.Equals("COWInTruck") || col.name.Equals("GOATInTruck") || col.name.Equals("SHEEPInTruck"))
        {
            col.GetComponent<NavMeshAgent>().enabled=false;
           col.GetComponent<Animator>().SetBool("IsRunning",false);
        }
    }
}
