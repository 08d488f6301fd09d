/*
 * Sets this SpriteRenderer's sprite from the array at start: a random entry when currentSprite is
 * -1, otherwise that index, clamped to the last entry if too large.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomSprite : MonoBehaviour
{
    public Sprite[] sprites;
    public int currentSprite = -1;
    // Use this for initialization
    void Start()
        {
        if (currentSprite == -1)
            {
            currentSprite = Random.Range(0, sprites.Length);
            }
        else if (currentSprite >= sprites.Length)
            {
            currentSprite = (sprites.Length - 1);
            }
        GetComponent<SpriteRenderer>().sprite = sprites[currentSprite];
        }
}
