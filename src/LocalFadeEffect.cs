using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene-local fade panel: shown at scene start, then faded out.
/// </summary>
public class LocalFadeEffect : MonoBehaviour
{

	public GameObject panel;

	public void SimpleFadeIn() {
        // call to this function will simple cause the fardin on current level
        // no need to specify anything, no need to have script
        // it will simply fade in on current level if called
        StartCoroutine(JustFadeIn());
    }

	/**
     * Main Fade Function, everything here happen on the current level, no need for picture override
     * Call this function to fade the panel out and hide it
     */
	public void FadeOut(){
		StartCoroutine(DoFadeOut());
	}

	/**
     * This is just Fade In function ONLY, used by simple fade simple fade function only, you do not NEED to call this
     */
	IEnumerator JustFadeIn() {
		// Alpha rises about 1 per second; CanvasGroup keeps it within 0..1, so the loop ends at 1
		// and the panel stays up.
		CanvasGroup canvasGroup = panel.GetComponent<CanvasGroup>();

		while (canvasGroup.alpha < 1) {
			canvasGroup.alpha += Time.deltaTime;
			yield return null;
		}
	}

	/**
     * main fade function, do not call this here, use FadeOut, keep thee Do..., DoFadeOut for internal use
     */
	IEnumerator DoFadeOut() {
		CanvasGroup canvasGroup = panel.GetComponent<CanvasGroup>();
		
		// Gradually alpha at 0
		while (canvasGroup.alpha > 0)
		{
			canvasGroup.alpha -= Time.deltaTime;
			yield return null;
		}
		// Hidden once transparent so the panel no longer covers the scene.
		panel.SetActive(false);
	}

	 void Start(){
		// Shown first so the scene opens behind the panel and is then revealed.
		panel.SetActive(true);
		FadeOut();
   }
 }
