using UnityEngine;

public class PatrolBehavior : MonoBehaviour
{
    public GameObject idlePos;
    public GameObject targetPos;
    public int speed;

    // Start is called before the first frame update
    void Start()
    {
        // Both points are found by name, replacing any inspector value.
        idlePos = GameObject.Find("idlePos");
        targetPos = GameObject.Find("targetPos");
    }

    // Update is called once per frame
    void Update()
    {
        // MoveTowards never overshoots, so the object stops exactly on targetPos, moving speed
        // units per second.
        if(transform.position != targetPos.transform.position){
            transform.position = Vector3.MoveTowards(transform.position, targetPos.transform.position, speed * Time.deltaTime);
        }
    }
}
