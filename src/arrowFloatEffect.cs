/*
 * Bobs the object up and down around its starting height, following a cosine of elapsed time.
 */
using UnityEngine;

public class arrowFloatEffect : MonoBehaviour
{
    float duration = 2.0f;
    float startY;

    void Start(){
        startY = transform.position.y;
    }

    void Update()
    {   
        float y = startY + Mathf.Cos(Time.time * duration * 3f) / 0.2f;
        transform.position = new Vector2(transform.position.x, y);
    }
}
