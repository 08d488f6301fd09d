/*
 * Glides this object toward target's position at speed units per second each frame.
 */
using UnityEngine;

public class LandscapeMover : MonoBehaviour
{
    public GameObject landscape;
    public GameObject background_1;
    public GameObject background_2;
    public Transform target;
    public float speed = 100;
    int index;
    bool canMove;

    // Use this for initialization
    void Start()
        {
        }

    // Update is called once per frame
    void Update()
        {
        // MoveTowards doesn't overshoot, so the positions become equal and the motion stops until
        // target moves.
        if (transform.position != target.position)
            transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
        }
}
