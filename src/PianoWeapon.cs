using UnityEngine;

public class PianoWeapon : MusicalWeapon
{
    //script for the piano weapon

    protected override void PlayNote()
    {
        //fucntion to play the note
        int notes = UnityEngine.Random.Range(7, 10);
        for (int i = 0; i < notes; i++)
        {
            audioSource.clip = shotAudio;
            audioSource.pitch = tempPitch; //apply tempo
            audioSource.Play();

            //set up the bullet
            GameObject bull = Instantiate(bullet, transform.position, transform.rotation);
            float divergence = 2.2f;
            Vector2 randomDirection = cam.ScreenToWorldPoint(Input.mousePosition) - transform.position; //cursor direction
            // Jitter is added before normalising, so it bends the aim more when the cursor is
            // close.
            randomDirection += new Vector2(UnityEngine.Random.Range(-divergence, divergence), UnityEngine.Random.Range(-divergence, divergence)); //some diveragence jitter on the aim
            randomDirection = randomDirection.normalized;

            // Each note's force is scaled by a factor from 0.7 to 1.3.
            bull.GetComponent<Rigidbody2D>().AddRelativeForce(UnityEngine.Random.Range(0.7f, 1.3f) * bulletForce * randomDirection); //vary the bullet force

            bull.transform.localScale = new Vector3(bulletSize, bulletSize, 1); //bulletsize

            bull.GetComponentInChildren<SpriteRenderer>().sprite = bulletSprite; //bullet sprite change

            //bullet damage varies with the timer of the weapon
            //DPS is fixed
            float m = bulletForce * reloadSpeed;
            // With the defaults 20 and 0.3, m is 6, so each note does 3 to 6 plus the charge.
            float damage = UnityEngine.Random.Range(m / 2, m) + timer;
            Debug.Log(damage);
            bull.GetComponent<NoteBehaviour>().Damage = damage;
        }
    }
}
