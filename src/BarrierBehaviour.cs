/*
 * Drains barrier health at Mult per second and swaps to a more damaged sprite as health falls. On
 * reaching zero it resets itself and deactivates.
 */
using UnityEngine;

public class BarrierBehaviour : MonoBehaviour
{
    [SerializeField] private float totalHealth;
    [SerializeField] private Sprite[] healthSprites;


    private float health;
    private float damageMultiplier;
    public float Mult {
        get { return damageMultiplier; }
        set { damageMultiplier = value; }
    }


    private void Awake()
    {
        damageMultiplier = 0.0f;
        health = totalHealth;
        GetComponent<SpriteRenderer>().sprite = healthSprites[0];
    }


    private void Update() 
    {
        health -= damageMultiplier * Time.deltaTime;

        // The fraction of health lost picks the sprite: with 4 sprites and health 60 of 100, 4 ×
        // 0.4 = 1.6 gives index 1, and full health gives 0.
        int spriteIndex = (int)(healthSprites.Length * (1.0f - health / totalHealth));
        if (0 <= spriteIndex && spriteIndex < healthSprites.Length)
        {
            GetComponent<SpriteRenderer>().sprite = healthSprites[spriteIndex];
        }

        
        if (health <= 0.0f)
        {
            damageMultiplier = 0.0f;
            health = totalHealth;
            gameObject.SetActive(false);
        }
    }
}
