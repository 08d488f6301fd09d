using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Fading : MonoBehaviour
{

	public string nextLevelName;
	public GameObject panel;
	/// <summary>
	/// Stops a second FadeIn from loading the level again; cleared by Start and after each
	/// fade-out.
	/// </summary>
	bool proceed;


	/**
     * Main Fade Function, everything here happen on the current level, no need for picture override
     * Call this function to fade the panel out and hide it
     */
	public void FadeOut(){
		StartCoroutine(DoFadeOut());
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
		// Switch off the panel object once faded out
		if(canvasGroup.alpha == 0){
			panel.SetActive(false);
		}
		proceed = false;

	}

	public void FadeIn() {
        // fades the panel in and then loads nextLevelName; a fade-out still running is stopped
        StopAllCoroutines();
        StartCoroutine(DoFadeIn());
    }
    IEnumerator DoFadeIn() {
		panel.SetActive(true);
		CanvasGroup canvasGroup = panel.GetComponent<CanvasGroup>();
		while (canvasGroup.alpha < 1) {
			canvasGroup.alpha += Time.deltaTime;
			yield return null;
		}
		// CanvasGroup caps alpha at 1, so this holds once the loop ends. nextLevelName must be set
		// before FadeIn.
		if(canvasGroup.alpha == 1 && !proceed){
			proceed = true;
			Application.LoadLevel(nextLevelName);
		}
	}

	 void Start(){
		// Every scene opens covered, then fades out.
		panel.SetActive(true);
		proceed = false;
		FadeOut();
   }
 }
