/*
 * Every frame copies the coin count from HeroVariables into a text label. Meanwhile a coroutine
 * sets the animator's AnimState to 1 every five seconds by restarting itself after each wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpinningCoin : MonoBehaviour
    {
    public Text totalCoins;
    Animator animator;

    // Use this for initialization
    void Start()
        {
        animator = GetComponent<Animator>();
        StartCoroutine(startSpin());
        }

    IEnumerator startSpin()
        {
        yield return new WaitForSeconds(5);
        animator.SetInteger("AnimState", 1);
        StartCoroutine(startSpin());
        }

    // Update is called once per frame
    void Update()
        {
        int coins = GameObject.Find("HeroVariables").GetComponent<HeroVariables>().coins;
        totalCoins.text = "" + coins;
        }
    }
