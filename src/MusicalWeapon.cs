using UnityEngine;

/// <summary>
/// Base instrument. While held in a HandSlot it fires at the cursor once every reloadSpeed seconds
/// with the left button held.
/// </summary>
public class MusicalWeapon : Pickup
{
    //generic musical weapon for all musical instruments

    [Space(10)]
    [SerializeField] protected float bulletForce = 20.0f;
    [SerializeField] protected float bulletSize = 1.0f;
    [SerializeField] protected float reloadSpeed = 0.3f;

    [Space(10)]
    [SerializeField] protected GameObject bullet; //prefab
    [SerializeField] protected Sprite bulletSprite; //sprite

    [SerializeField] protected AudioClip equipAudio;
    [SerializeField] protected AudioClip shotAudio;
    [Space(10)]
    [SerializeField] protected float tempPitch = 1.0f; //barebones "tempo"
    
    protected GameObject currentBullet;


    protected Camera cam; //main cam
    protected AudioSource audioSource;
    protected Rigidbody2D playerRB; //parent's rigidbody
    protected float timer; //barebones "reload" for smoother firing


    public override void Setup() //to equip
    {
        // Local to the hand slot, so Take must reparent before calling Setup.
        transform.localPosition = new Vector3(0.3f, -0.1f, -0.1f);

        timer = 0.0f;

        //setup the audio
        audioSource = GetComponent<AudioSource>();
        audioSource.clip = equipAudio;
        audioSource.pitch = tempPitch;

        // Runs before base.Setup sets Prepared, so references are fetched and bulletSize halved
        // only on the first equip.
        if (!Prepared)
        {
            DefineReferences();
        }

        base.Setup(); //base method
    }


    public override void Release() //to release from hand
    {
        base.Release(); //base method
    }


    protected void DefineReferences() //on prepared
    {
        cam = Camera.main;
        // Needs Setup to have run after SetParent(holdSlot); reads the body on the slot's parent.
        playerRB = transform.parent.parent.GetComponent<Rigidbody2D>();

        audioSource = GetComponent<AudioSource>();

        // A second call would halve the size again.
        bulletSize /= 2; //for some ungodly scaling issue
    }
    

    protected void Update() 
    {
        // A reloadSpeed of 0 is excluded, which keeps the division below from dividing by zero.
        if (transform.parent.tag == "HandSlot" && reloadSpeed != 0) //to check if equpped
        {
            // Charge reaches 1 after reloadSpeed seconds, so 0.3 gives about 3.3 shots a second.
            timer += Time.deltaTime / reloadSpeed; //gain charge
            if (Input.GetMouseButton(0) && timer >= 1.0f) //if shoot
            {
                PlayNote(); //play the note upon firing
                // Reset after PlayNote, which adds timer to damage, so every shot gets a charge of
                // at least 1.
                timer = 0.0f;
            }
        }
    }
 

    protected virtual void PlayNote() //virtual method to be modified
    {
        //setup the audio
        audioSource.clip = shotAudio;
        audioSource.pitch = tempPitch;
        audioSource.Play();

        //set the paramemters of the bullet
        currentBullet = Instantiate(bullet, transform.position, transform.rotation);
        Vector2 aimDirection = cam.ScreenToWorldPoint(Input.mousePosition) - transform.position; //cursor direction towards cursor
        aimDirection = aimDirection.normalized;

        // Relative force acts on the bullet's local axes, which start at this weapon's rotation.
        currentBullet.GetComponent<Rigidbody2D>().AddRelativeForce(bulletForce * aimDirection); //bullet force

        currentBullet.transform.localScale = new Vector3(bulletSize, bulletSize, 1); //bullet size

        currentBullet.GetComponentInChildren<SpriteRenderer>().sprite = bulletSprite; //bullet sprker

        //bullet damage varies with the timer of the weapon
        //DPS is fixed
        float m = bulletForce * reloadSpeed;
        // With bulletForce 20 and reloadSpeed 0.3, damage is 3 to 6 plus the charge.
        float damage = UnityEngine.Random.Range(m / 2, m) + timer;
        currentBullet.GetComponent<NoteBehaviour>().Damage = damage;
    }
}
