/*
 * Holds a zombie's health and applies hits through FinalHit. Each hit flashes the sprite red for
 * half a second. It plays a hit sound here, or a death sound on the parent's AudioSource once
 * health is zero or below.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZombieDamage : MonoBehaviour {
    [SerializeField]
    float maxHealth;

    [Space(10f)]
    [SerializeField]
    SpriteRenderer zombieSprite;

    [Space(10f)]
    [SerializeField]
    AudioClip hitSound;
    [SerializeField]
    AudioClip deathSound;

    float health;

    public float Health {
        get { return health; }
    }

    void Awake() {
        health = maxHealth;
    }

    public bool FinalHit(float damage) {
        StartCoroutine(flashRed());
        health -= damage;
        if(health <= 0) {
            AudioSource death = transform.parent.GetComponent<AudioSource>();
            death.clip = deathSound;
            death.Play();
        } else {
            AudioSource hit = GetComponent<AudioSource>();
            hit.clip = hitSound;
            hit.Play();
        }
        // Clearing OnBarrier before the decrement undoes the increment from ZombieBreak, and the
        // next side contact increments Mult again.
        if (GetComponent<ZombieBreak>().OnBarrier) {
            GetComponent<ZombieBreak>().OnBarrier = false;
            GetComponent<ZombieBreak>().Barrier.Mult--;
        }
            
        // Tells the caller whether this hit killed the zombie; with maxHealth 3, the third hit of
        // damage 1 returns true.
        return health <= 0;
    }

    IEnumerator flashRed() {
        zombieSprite.color = Color.red;
        yield return new WaitForSeconds(0.5f);
        zombieSprite.color = Color.white;
    }
}
