/*
 * On start, calls FadeOut on the Fading component of the object named FadeCanvas, if it exists.
 */
using UnityEngine;

public class FadeIn : MonoBehaviour 
{
    public GameObject fadeCanvas;

    
	void Start () 
    {
        fadeCanvas = GameObject.Find("FadeCanvas");
        if (fadeCanvas)  
        {
            fadeCanvas.GetComponent<Fading>().FadeOut();
        }	
	}
	
	void Update () 
    {
	    
	}
}
