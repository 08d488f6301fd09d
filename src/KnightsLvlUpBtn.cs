/*
 * Each frame reads the knight's level, active flag and coin count from HeroVariables and shows the
 * level-up cost. It enables disabledButton unless the knight is active and the coins cover the
 * cost.
 */
using UnityEngine;
using UnityEngine.UI;

public class KnightsLvlUpBtn : MonoBehaviour
{
    public GameObject variables;
    public Text costTxt;
    public GameObject disabledButton;

    // Use this for initialization
    void Start()
        {
        if (variables == null)
            {
            variables = GameObject.Find("HeroVariables");
            }
        disabledButton.active = false;
        }

    // Update is called once per frame
    void Update()
        {
        int lvl = variables.GetComponent<HeroVariables>().knightLvl;
        bool active = variables.GetComponent<HeroVariables>().knightActive;
        int coins = variables.GetComponent<HeroVariables>().coins;

        int totalCost = 0;
        // Only the last pass counts, so totalCost is (lvl - 2) + (lvl - 1) = 2 * lvl - 3 for lvl
        // of 1 or more, and 0 otherwise; for example, level 3 costs 3.
        for (int i = 0; i < lvl; i++)
            {
            int prev = i - 1;
            int next = i;
            totalCost = prev + next;
            }
        costTxt.text = "" + totalCost;

        if (coins - totalCost >= 0)
            {
            if (!active)
                {
                disabledButton.active = true; ;
                }
            else
                {
                disabledButton.active = false;
                }
            }
        else
            {
            disabledButton.active = true;
            }
        }
    }
