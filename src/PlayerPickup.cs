using UnityEngine;

public class PlayerPickup : MonoBehaviour
{
    

    [SerializeField] private Transform holdSlot;
    public Transform HoldSlotTransform {
        get { return holdSlot; }
    }

    [SerializeField] private Transform instruments; //instrument holdem
    [SerializeField] private TriggerCollider triggerCollider;
    GameObject hoverObject; //pickable objecct registered in triggerColldiore



    private void Update()
    {
        hoverObject = triggerCollider.pickupObject;

        //e key to drop or take
        if (Input.GetKeyDown(KeyCode.E))
        {
            // Drop runs before Take, so with an item held, E swaps it for the hovered one.
            if (holdSlot.childCount != 0)
            {
                Drop();
            }

            if (hoverObject != null)
            {
                Take();
            }
        }
    }


    void Drop()
    {
        if (holdSlot.childCount != 0) //if empty
        {
            holdSlot.GetChild(0).localPosition = new Vector3(0, -0.2f, -0.1f); //misc adjustments
            holdSlot.GetChild(0).GetComponent<Pickup>().Release();
            // Reparenting empties the slot, which lets Take fill it in the same press.
            holdSlot.GetChild(0).SetParent(instruments); //send back into weapons holder
        }
    }

    void Take()
    {
        // Parent first: MusicalWeapon.Setup sets localPosition and reads transform.parent.parent.
        hoverObject.transform.SetParent(holdSlot); //parent this child
        hoverObject.GetComponent<Pickup>().Setup(); //misc adjungement
    }
}
