using UnityEngine;

/// <summary>
/// Carries the damage set by the firing weapon. Removed on first contact with a zombie or the
/// ground.
/// </summary>
public class NoteBehaviour : MonoBehaviour
{
    [SerializeField] private ParticleSystem zombieDeathParticle; //prefab

    private float damage;
    public float Damage {
        get { return damage;  }
        set { damage = value; }
    }


    private void OnTriggerEnter2D(Collider2D collision) //stuff happens when it hits
    {
        if (collision.gameObject.tag == "Zombie") //if hits zombie
        {
            hitZombie(collision.gameObject);
        }
        
        if (collision.gameObject.layer == 9) //if hits ground
        {
            Destroy(this.gameObject); //destroy bullet
        }
    }


    private void hitZombie(GameObject zombie) //for zombie collisons
    {
        bool zombieIsDead = zombie.GetComponent<ZombieDamage>().FinalHit(damage); //puts damage on zombie. if dead, it returns true
        Destroy(this.gameObject); //destroys bullet
        if (zombieIsDead)
        {
            //destroy zombie and instantiate the death particle
            Destroy(zombie);
            // Destroy is deferred to the end of the frame, so the zombie's position is still
            // readable here. The particle is removed after its main duration.
            Destroy(Instantiate(zombieDeathParticle, zombie.transform.position, Quaternion.identity).gameObject, zombieDeathParticle.main.duration);
        }
    }
}
