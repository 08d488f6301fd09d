using UnityEngine;

public class floatEffect : MonoBehaviour
    {
    float startY;
    float duration = 2.0f; 

    // Use this for initialization
    void Start()
        {
        startY = transform.position.y;       
        }

    // Update is called once per frame
    void Update()
        {
        // The sprite bobs around its starting height by up to 1 / 0.6 ≈ 1.67 units.
        float newY = startY + Mathf.Cos(Time.time * duration * 2) / 0.6f;
        transform.position = new Vector2(transform.position.x, newY);
        }
    }
