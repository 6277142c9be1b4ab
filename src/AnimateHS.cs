/*
 * Loops the renderer through hs, one sprite per 1/animSpeed rendered frames, wrapping to the
 * first.
 */
using UnityEngine;

public class AnimateHS : MonoBehaviour
{
    [SerializeField] private Sprite[] hs; //hot springs sprites
    [SerializeField] private float animSpeed;

    private void Update()
    {
        int index = Mathf.FloorToInt(Time.frameCount * animSpeed);

        GetComponent<SpriteRenderer>().sprite = hs[index % hs.Length];
    }
}
