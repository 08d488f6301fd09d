/*
 * Types dialog lines one character at a time, advancing on a Space or Z press or a screen touch,
 * and starts a scene fade after the last line. A coroutine, after a one-second delay, reveals one
 * more character of the current line every 0.04 seconds. Update shows the arrow once a line is
 * complete. On input it first completes the line, then moves to the next one, and after the final
 * line it hands the NextScene name to Fading and calls FadeIn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IntroDialog : MonoBehaviour
{

    public Text textarea;
    public string[] strings;
    /// <summary>
    /// stringIndex picks the line being typed; charIndex is how many of its characters are shown,
    /// and Update sets it to the line's length to skip the typing.
    /// </summary>
    public int stringIndex = 0, charIndex = 0;
    public AudioSource audio;
    public AudioClip click;
    /// <summary>
    /// Seconds between revealed characters.
    /// </summary>
    float speed = 0.04f;
    public GameObject arrow;
    /// <summary>
    /// Set by TouchedScreen and cleared by the next Update, so a touch acts like one key press.
    /// </summary>
    public bool toched;

    void Start()
        {
        this.arrow.active = false;
        audio = GetComponent<AudioSource>();
        StartCoroutine(displayTimer());
        }

    IEnumerator displayTimer()
        {
        yield return new WaitForSeconds(1);
        // Runs while the object lives. Once a line is complete, the clamp and the increment
        // alternate, and the full line is rewritten every tick.
        while (true)
            {
            // Each line has NEWLINE replaced with a line break before it is typed; a skip counted
            // on the longer line is cut back to it.
            strings[stringIndex] = strings[stringIndex].Replace("NEWLINE", "\n");
            if (charIndex > strings[stringIndex].Length)
                {
                charIndex = strings[stringIndex].Length;
                }
            yield return new WaitForSeconds(speed);
            // Example: for a five-character line, charIndex runs from 0 to 5 and the text grows
            // from empty to the whole line.
            if (charIndex <= strings[stringIndex].Length)
                {
                textarea.text = strings[stringIndex].Substring(0, charIndex); // Change text.
                audio.clip = click;

                charIndex++;
                }
            }
        }

    void Update()
        {
        // The arrow is shown only while the current line is fully revealed.
        if (stringIndex < strings.Length)
            {
            if (charIndex < strings[stringIndex].Length)
                {
                this.arrow.active = false;
                }
            else
                {
                this.arrow.active = true;
                }
            }
        // The first press completes a line still being typed. The next press moves to the
        // following line and resets charIndex to 0, so typing starts again.
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Z))
            {
            if (stringIndex < strings.Length)
                {
                if (charIndex < strings[stringIndex].Length)
                    {
                    charIndex = strings[stringIndex].Length;
                    }
                else
                {
                    if (stringIndex + 1 < strings.Length)
                        {
                        stringIndex++;
                        charIndex = 0;
                        }
                    else
                        {
                            // On the last line, the next_scene of the NextScene object's
                            // NextSceneBehavior goes to Fading, and its panel is enabled before
                            // FadeIn starts.
                            GameObject fading = GameObject.Find("FadeCanvas");
                            Fading f = fading.GetComponent<Fading>();
                        string next_scene = GameObject.Find("NextScene").GetComponent<NextSceneBehavior>().next_scene;
                            f.nextLevelName = next_scene;
                            f.panel.active = true;
                            f.FadeIn();
                         }
                    }
                }
            }

        // Touch repeats the key logic; toched is cleared first, so one tap acts only once.
        if (toched)
            {
            toched = false;
            if (stringIndex < strings.Length)
                {
                if (charIndex < strings[stringIndex].Length)
                    {
                    charIndex = strings[stringIndex].Length;
                    }
                else
                {
                    if (stringIndex + 1 < strings.Length)
                        {
                        stringIndex++;
                        charIndex = 0;
                        }
                    else
                        {
                            GameObject fading = GameObject.Find("FadeCanvas");
                            Fading f = fading.GetComponent<Fading>();
                        string next_scene = GameObject.Find("NextScene").GetComponent<NextSceneBehavior>().next_scene;
                            f.nextLevelName = next_scene;
                            f.panel.active = true;
                            f.FadeIn();
                        }
                    }
                }
            }
        }

    /// <summary>
    /// Only records the tap; the dialog advances in the next Update.
    /// </summary>
    public void TouchedScreen()
        {
        this.toched = true;
        }
}
