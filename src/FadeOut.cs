/*
 * Calls FadeOut on the FadeCanvas object's Fading component exactly once, searching for the canvas
 * by name each frame until it is found.
 */
using UnityEngine;

public class FadeOut : MonoBehaviour
{
    public GameObject fadeCanvas;
    bool call;

    // Use this for initialization
    void Start()
        {
        fadeCanvas = GameObject.Find("FadeCanvas");
        }

    // Update is called once per frame
    void Update()
    {
        if (fadeCanvas)
        {
            // call latches after the first call, so later frames don't restart the fade.
            if (!call)
            {
                call = true;
                fadeCanvas.GetComponent<Fading>().FadeOut();
            }                               
        }
        else
            fadeCanvas = GameObject.Find("FadeCanvas");
    }
}
