/*
 * Fades a full-screen overlay between fully transparent and its original sprite colour, and shows
 * one of five banner objects on top of it. A start method resets t and raises fade_in, and Update
 * then advances t each frame and lerps the overlay's material colour in the direction fade_in
 * selects. Each banner start method also launches a show coroutine that activates its banner after
 * 0.3 seconds and chains a hide coroutine that deactivates it 2.5 seconds later, so the banner is
 * gone before the 3-second timer lowers fade_in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives a full-screen fade overlay and one-shot banners. Each start method resets t and sets
/// fade_in so the overlay fades in, and fades it out again after 3 seconds.
/// </summary>
public class SpecialScreenEffects : MonoBehaviour 
{
    public GameObject fade;

    SpriteRenderer spriteRenderer;
    /// <summary>
    /// origin is the overlay sprite's colour at Start; start copies it and end is the same colour
    /// with alpha 0, and these two are the ends of every fade.
    /// </summary>
    Color origin;
    Color start;
    Color end;

    /// <summary>
    /// Fade progress, which grows by 10 per second in Update and is reset on each fade-in and
    /// fade-out so the next lerp begins from its first end.
    /// </summary>
    float t = 0;

    public GameObject effectHeal;
    public GameObject effectSp;
    public GameObject effectReveal;
    public GameObject effectXFive;
    public GameObject effectJackpot;

    public bool fade_in;

    bool marker;

    public void fadeIn()
    {
        t = 0;
        fade_in = true;

        
        StartCoroutine(exitSpecialEffect());
    }

    /// <summary>
    /// Every call starts its own timer, so when start methods overlap, the earliest pending timer
    /// lowers fade_in 3 seconds after its own call.
    /// </summary>
    IEnumerator exitSpecialEffect()
    {
        yield return new WaitForSeconds(3);

        t = 0;
        fade_in = false;
    }

    public void startHealScreen()
    {
        t = 0;
        fade_in = true;

        
        StartCoroutine(screenHeal());
        StartCoroutine(exitSpecialEffect());
    }

    IEnumerator screenHeal()
    {
        yield return new WaitForSeconds(0.3f);
        effectHeal.SetActive(true);

        StartCoroutine(hideScreenHeal());
    }

    IEnumerator hideScreenHeal()
    {
        yield return new WaitForSeconds(2.5f);
        effectHeal.SetActive(false);
    }

    public void startSpScreen()
    {
        t = 0;
        fade_in = true;

        
        StartCoroutine(screenSp());
        StartCoroutine(exitSpecialEffect());
    }

    IEnumerator screenSp()
    {
        yield return new WaitForSeconds(0.3f);
        effectSp.SetActive(true);

        StartCoroutine(hideScreenSp());
    }

    IEnumerator hideScreenSp()
    {
        yield return new WaitForSeconds(2.5f);
        effectSp.SetActive(false);
    }

    public void startRevealScreen()
    {
        t = 0;
        fade_in = true;

        
        StartCoroutine(screenReveal());
        StartCoroutine(exitSpecialEffect());
    }

    IEnumerator screenReveal()
    {
        yield return new WaitForSeconds(0.3f);
        effectReveal.SetActive(true);

        StartCoroutine(hideScreenReveal());
    }

    IEnumerator hideScreenReveal()
    {
        yield return new WaitForSeconds(2.5f);
        effectReveal.SetActive(false);
    }

    public void startXfiveScreen()
    {
        t = 0;
        fade_in = true;

        
        StartCoroutine(screenXfive());
        StartCoroutine(exitSpecialEffect());
    }

    IEnumerator screenXfive()
    {
        yield return new WaitForSeconds(0.3f);
        effectXFive.SetActive(true);

        StartCoroutine(hideScreenXfive());
    }

    IEnumerator hideScreenXfive()
    {
        yield return new WaitForSeconds(2.5f);
        effectXFive.SetActive(false);
    }

    public void startJackpotScreen()
    {
        t = 0;
        fade_in = true;

        StartCoroutine(screenJackpot());
        StartCoroutine(exitSpecialEffect());
    }

    IEnumerator screenJackpot()
    {
        yield return new WaitForSeconds(0.3f);
        effectJackpot.SetActive(true);

        StartCoroutine(hideScreenJackpot());
    }

    IEnumerator hideScreenJackpot()
    {
        yield return new WaitForSeconds(2.5f);
        effectJackpot.SetActive(false);
    }

    // Use this for initialization
    void Start () {

        spriteRenderer = fade.GetComponent<SpriteRenderer>();

        origin = spriteRenderer.color;

        start = new Color(origin.r, origin.g, origin.b, origin.a);

        end = new Color(origin.r, origin.g, origin.b, 0);

        // The overlay begins fully transparent, so nothing covers the screen until a fade-in.
        fade.GetComponent<Renderer>().material.color = end;
    }
	
	// Update is called once per frame
	void Update () {


        if (fade_in == true)
        {
            // Lerp clamps at 1, so a fade finishes when t reaches 2, after 0.2 seconds; at 50
            // frames per second t gains 0.2 and t/2 gains 0.1 each frame, which is ten frames in
            // all.
            t += Time.deltaTime * 10;

            fade.GetComponent<Renderer>().material.color = Color.Lerp(end, start, t / 2);

        }
        else
        {
            // While idle, t keeps growing, but the clamp holds the colour at end.
            t += Time.deltaTime * 10;

            fade.GetComponent<Renderer>().material.color = Color.Lerp(start, end, t / 2);
        }

	}
}
