using UnityEngine;

/// <summary>
/// Keeps the shared FadeCanvas aimed at this object's level every frame. If the canvas appears
/// later, it is found by name once it exists.
/// </summary>
public class proceedToLvl : MonoBehaviour
{
    public GameObject fadeCanvas;
    public string level;

    // Start is called before the first frame update
    void Start()
    {
        fadeCanvas = GameObject.Find("FadeCanvas");
    }

    // Update is called once per frame
    void Update()
    {
        if (!fadeCanvas)
        {
            fadeCanvas = GameObject.Find("FadeCanvas");
        } else
        {
            if (fadeCanvas.GetComponent<Fading>().nextLevelName != level)
            {
                fadeCanvas.GetComponent<Fading>().nextLevelName = level;
            }
        }        
    }
}
