using UnityEngine;

public class Pickup : MonoBehaviour
{
    //script for pickups

    [SerializeField] protected SpriteRenderer spriteRenderer; //sprite visible in-hand

    /// <summary>
    /// Stays true once set. MusicalWeapon uses it to fetch its references on the first equip only.
    /// </summary>
    public bool Prepared;



    /// <summary>
    /// Stores the item in the hand with both sprites hidden.
    /// </summary>
    public virtual void Setup() //put away
    {
        Prepared = true;
        spriteRenderer.enabled = false; //disable sprite visibility
        GetComponent<SpriteRenderer>().enabled = false; //disable hover sprite
    }


    public virtual void Release() //hold
    {
        spriteRenderer.enabled = true; //enable sprite visbility
        GetComponent<SpriteRenderer>().enabled = true; //enable hover sprite
    }
}
