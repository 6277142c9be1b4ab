/*
 * Tracks what the player's trigger overlaps, by layer: ladders, barrier slots, pickups and
 * supplies. OnTriggerStay2D sets the ladder flag, the barrier slot and the hovered object and
 * shows a help prompt; OnTriggerExit2D clears them and closes the prompt. PlayerMovement,
 * PlayerBuild and PlayerPickup poll these properties every frame.
 */
using UnityEngine;

public class TriggerCollider : MonoBehaviour
{
    //the trigger collider
    
    private bool inLadder; //for climbables checker onwards
    public bool InLadder {
        get { return inLadder; }
    }


    private GameObject slot; //for barriers
    public GameObject BarrierSlot {
        get { return slot; }
    }


    GameObject hoverObject; //pickupable and coollectible varible
    /// <summary>
    /// pickupObject and supplyObj both return hoverObject, so whichever pickup or supply
    /// OnTriggerStay2D saw last is what both report.
    /// </summary>
    public GameObject pickupObject { //for pickups
        get { return hoverObject; }
    }

    public GameObject supplyObj { //for supply collectibles
        get { return hoverObject; }
    }



    void Awake()
    {
        inLadder = false;
    }


    //all below is to check for collision with different stuffz, i didnt use bintaries or algos becayse negligable

   
    private void OnTriggerStay2D(Collider2D collision)
    {
        // Runs every physics step while an overlap lasts, so fields and prompts are refreshed
        // continuously, not only on entry.
        switch (collision.gameObject.layer) 
        {
            case 8: //on ladder
                inLadder = true;
                if (transform.parent != null && transform.parent.CompareTag("Player"))
                {
                    UIManager.Instance.openHelp("W/S TO CLIMB");
                }
                break;
            case 11: //near barrier slot
                if (transform.parent != null && transform.parent.CompareTag("Player"))
                {
                    // Child 0 of a slot is the barrier PlayerBuild activates; child 1 is shown
                    // only while child 0 is inactive.
                    slot = collision.transform.GetChild(0).gameObject;
                    if (!collision.transform.GetChild(0).gameObject.activeSelf)
                    {
                        collision.transform.GetChild(1).gameObject.SetActive(true);
                        UIManager.Instance.openHelp("E TO PLACE");
                    }
                    else
                    {
                        UIManager.Instance.closeHelp();
                    }
                }
                break;
            case 12: //near pickupable
                if (transform.parent != null && transform.parent.CompareTag("Player"))
                {
                    // If the collider's grandparent is this object's parent, the pickup is already
                    // held here, so it is not offered again.
                    if (collision.transform.parent.parent != transform.parent) //if not equipped
                    {
                        UIManager.Instance.openHelp("E TO PICKUP");
                        hoverObject = collision.gameObject;
                    } else
                    {
                        UIManager.Instance.closeHelp();
                    }
                }
                break;
            case 13: //near supply
                if (transform.parent != null && transform.parent.CompareTag("Player"))
                {
                    UIManager.Instance.openHelp("E TO COLLECT");
                    hoverObject = collision.gameObject;
                }
                break;
            // Coin and health layers are matched but ignored.
            case 9: //near coin
            case 10: //near health
                break;
        }
    }



    
    private void OnTriggerExit2D(Collider2D collision)
    {
        switch (collision.gameObject.layer)
        {
            case 8:
                // Cleared on leaving; if another ladder still overlaps, the next OnTriggerStay2D
                // sets it again.
                inLadder = false;
                if (transform.parent != null && transform.parent.CompareTag("Player"))
                {
                    UIManager.Instance.closeHelp();
                }
                break;
            case 11:
                if (transform.parent != null && transform.parent.CompareTag("Player"))
                {
                    // Clearing slot makes a later E press in PlayerBuild do nothing once the
                    // player walks away.
                    collision.transform.GetChild(1).gameObject.SetActive(false);
                    UIManager.Instance.closeHelp();
                    slot = null;
                }
                break;
            case 12:
                if (transform.parent != null && transform.parent.CompareTag("Player"))
                {
                    UIManager.Instance.closeHelp();
                    hoverObject = null;
                }
                break;
            case 13:
                if (transform.parent != null && transform.parent.CompareTag("Player"))
                {
                    UIManager.Instance.closeHelp();
                    hoverObject = null;
                }
                break;
            case 9:
            case 10:
                break;
        }
    }
   
}
