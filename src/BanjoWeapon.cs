using UnityEngine;

/// <summary>
/// Fires the base single aimed note unchanged.
/// </summary>
public class BanjoWeapon : MusicalWeapon
{
    //script for banjo weapon

    protected override void PlayNote()
    {
        //fucntion to play the note
        base.PlayNote();
    }
}
