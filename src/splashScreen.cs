using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class splashScreen : MonoBehaviour 
{
	// Use this for initialization
	void Start () {

        StartCoroutine(enterTitleScreen());
	}

    IEnumerator enterTitleScreen()
    {
        // Holds the splash for three seconds, then loads scene_enter.
        yield return new WaitForSeconds(3);

        Application.LoadLevel("scene_enter");
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
