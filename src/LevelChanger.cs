 /*
  * Loads a named scene after starting LocalFadeCanvas's fade-in and waiting one second, so the
  * fade runs before the scene changes.
  */
 using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelChanger : MonoBehaviour
{
    public void nextLevel(string nextScene){
        StartCoroutine(changeLevel(nextScene));
    }

    // Fade In
    IEnumerator changeLevel(string nextScene){
        LocalFadeEffect fader = GameObject.Find("LocalFadeCanvas").GetComponent<LocalFadeEffect>();
        fader.panel.SetActive(true);
        fader.SimpleFadeIn();
        yield return new WaitForSeconds(1f);
        Application.LoadLevel(nextScene);
    }

    /// <summary>
    /// A fixed shortcut to scene_1.
    /// </summary>
    public void sceneOne(){
        string to = "scene_1";
        StartCoroutine(changeLevel(to));
    }
}
