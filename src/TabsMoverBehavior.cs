using UnityEngine;

/// <summary>
/// Slides this object toward targetPos at speed units per second. idlePos is only checked for
/// presence, and movement stops once the two positions are equal.
/// </summary>
public class TabsMoverBehavior : MonoBehaviour
{

    public GameObject idlePos, targetPos;

    public int speed;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (idlePos && targetPos)
        {
            if (transform.position != targetPos.transform.position)
            {
                transform.position = Vector3.MoveTowards(transform.position, targetPos.transform.position, speed * Time.deltaTime);
            }
        }
    }
}
