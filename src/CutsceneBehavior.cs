/*
 * Types out a list of dialog strings one character at a time, and shows the arrow once the current
 * line is complete. Space, Z or a screen touch either finishes the current line or moves on to the
 * next one. A coroutine started in Start does the typing, while Update only reads and moves
 * stringIndex and charIndex. Advancing past the last line calls CutsceneManager.hideCutscene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CutsceneBehavior : MonoBehaviour {
    public Text textarea;
    public string[] strings;
    public int stringIndex;
    public int charIndex;
    public AudioSource audio;
    public AudioClip click;
    public GameObject arrow;
    public GameObject cutsceneManager;
    public bool toched;

    /// <summary>
    /// This is the delay in seconds between typed characters, so 25 characters take about one
    /// second.
    /// </summary>
    private float speed = 0.04f;

    void Start() {
        arrow.active = false;
        audio = GetComponent<AudioSource>();
        StartCoroutine(displayTimer());
        if (GameObject.Find("Player")) {

        }
    }

    /// <summary>
    /// The coroutine runs for the life of the component and reads strings[stringIndex] directly, so
    /// strings must hold at least one entry.
    /// </summary>
    IEnumerator displayTimer() {
        yield return new WaitForSeconds(1f);
        while (true) {
            // NEWLINE markers become real line breaks before the length checks, so the counts
            // match the shown text; a skip counted on the longer line is cut back to it.
            strings[stringIndex] = strings[stringIndex].Replace("NEWLINE", "\n");
            if (charIndex > strings[stringIndex].Length) {
                charIndex = strings[stringIndex].Length;
            }
            yield return new WaitForSeconds(speed);
            // After the full line is shown, charIndex reaches Length + 1. The clamp above pulls it
            // back on each tick, so the full text keeps being redrawn.
            if (charIndex <= strings[stringIndex].Length) {
                textarea.text = strings[stringIndex].Substring(0, charIndex);
                audio.clip = click;
                charIndex++;
            }
        }
    }

    void Update() {
        if (stringIndex < strings.Length) {
            if (charIndex < strings[stringIndex].Length) {
                arrow.active = false;
            } else {
                arrow.active = true;
            }
        }
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Z)) {
            if (stringIndex < strings.Length) {
                // A press in the middle of a line only jumps charIndex to the end, and the
                // coroutine shows the whole line on its next tick.
                if (charIndex < strings[stringIndex].Length) {
                    charIndex = strings[stringIndex].Length;
                } else {
                    // stringIndex only advances while another string follows, so it never leaves
                    // the array.
                    if ((stringIndex + 1) < strings.Length) {
                        stringIndex++;
                        charIndex = 0;
                    } else {
                        cutsceneManager.GetComponent<CutsceneManager>().hideCutscene();
                    }
                }
            }
        }
        // A touch is latched by TouchedScreen and handled here once, with the same steps as a key
        // press.
        if (toched) {
            toched = false;
            if (stringIndex < strings.Length) {
                if (charIndex < strings[stringIndex].Length) {
                    charIndex = strings[stringIndex].Length;
                } else {
                    if ((stringIndex + 1) < strings.Length) {
                        stringIndex++;
                        charIndex = 0;
                    } else {
                        cutsceneManager.GetComponent<CutsceneManager>().hideCutscene();
                    }
                }
            }
        }
    }
    public void TouchedScreen() {
        toched = true;
    }
}
