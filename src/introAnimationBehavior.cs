/*
 * Hides the text box, the inv button and the dialog box at start, and shows all three together
 * three seconds later; hideDialog hides them again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class introAnimationBehavior : MonoBehaviour
{
    public GameObject txtBox;
    public GameObject invButton;
    public GameObject dialogBox;

    void Start()
        {
        txtBox.active = false;
        invButton.active = false;
        dialogBox.active = false;
        StartCoroutine(dialogCoroutine());
        }

    IEnumerator dialogCoroutine()
        {
        yield return new WaitForSeconds(3);
        txtBox.active = true;
        invButton.active = true;
        dialogBox.active = true;
        }

    /// <summary>
    /// The coroutine isn't stopped, so a call within the first three seconds is undone when the
    /// delay ends.
    /// </summary>
    public void hideDialog()
        {
        txtBox.active = false;
        invButton.active = false;
        dialogBox.active = false;
        }

    // Update is called once per frame
    void Update()
    {
        
    }
}
