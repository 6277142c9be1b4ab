/*
 * Each frame reads the barrier slot the trigger collider is touching and, on E, activates that
 * barrier; with no slot nearby, E does nothing.
 */
using UnityEngine;

public class PlayerBuild : MonoBehaviour
{
    [SerializeField] private TriggerCollider triggerCollider;

    private GameObject currentBarrier;


    private void Update()
    {
        currentBarrier = triggerCollider.BarrierSlot;

        Place();
    }


    private void Place()
    {
        if (Input.GetKeyDown(KeyCode.E) && currentBarrier != null)
        {
            currentBarrier.SetActive(true);
        }
        
    }
}
