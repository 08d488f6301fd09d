/*
 * Shows the chest button and its sign only while the hero's HeroKnightBehavior reports is_chest,
 * polling that flag every frame. OpenChest asks whichever objects tagged Chest and DummyChest
 * exist to open.
 */
using UnityEngine;

public class ChestButtonMechanics : MonoBehaviour
    {
    public GameObject hero;
    public GameObject chestBtn;
    public GameObject sign;

    // Use this for initialization
    void Start()
        {
        chestBtn.active = false;
        sign.active = false;

        }

    public void OpenChest()
        {
        GameObject chest = GameObject.FindGameObjectWithTag("Chest");
        if (chest)
            {
            chest.GetComponent<ChestBehavior>().openChest();
            }
        // Both tags are checked independently: if one object of each tag exists, both open, and a
        // missing one is skipped.
        GameObject dummyChest = GameObject.FindGameObjectWithTag("DummyChest");
        if (dummyChest)
            {
            dummyChest.GetComponent<DummyChestBehavior>().openChest();
            }
        }

    // Update is called once per frame
    void Update()
        {
        if(hero.GetComponent<HeroKnightBehavior>().is_chest)
            {
            sign.active = true;
            chestBtn.active = true;
            }
        else
            {
            sign.active = false;
            chestBtn.active = false;
            }
        }
    }
