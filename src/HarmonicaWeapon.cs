using UnityEngine;

/// <summary>
/// Fires the base single aimed note unchanged.
/// </summary>
public class HarmonicaWeapon : MusicalWeapon
{
    //script for harmonica weapon

    protected override void PlayNote()
    {
        //fucntion to play the note
        base.PlayNote();
    }
}
