using UnityEngine;

public class OpenStageBehavior : MonoBehaviour
{
    public GameObject fading;

    // Start is called before the first frame update
    void Start()
    {
        // Needs a FadeCanvas with Fading in the scene; reveals the stage on start.
        fading = GameObject.Find("FadeCanvas");
        fading.GetComponent<Fading>().FadeOut();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
