using UnityEngine;

public class FluteWeapon : MusicalWeapon
{
    //script for flute weapon
    

    protected override void PlayNote()
    {
        //fucntion to play the note
        base.PlayNote();
        // Lives 0.1s less than the reload interval: reloadSpeed 0.3 gives 0.2s.
        Destroy(currentBullet, reloadSpeed - 0.1f); //destroy bullet afyer short delay from next frame
    }
}
