/*
 * Each frame sets this UI Image's sprite from a ten-entry tier table by the weapon level in
 * HeroVariables for the hero named in hero_name: sword level for Knight, bow level for Archer,
 * staff level for Mage. The tiers are below 5, 5 to 9, ten-level bands from 10 to 79, and 80 or
 * more. If no HeroVariables object was assigned, one is found by name at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class weaponSprites : MonoBehaviour
    {
    public GameObject variables;
    /// <summary>
    /// Compared exactly and case-sensitively with Knight, Archer and Mage; any other value leaves
    /// the sprite unchanged.
    /// </summary>
    public string hero_name;
    /// <summary>
    /// Indexed 0 through 9 by tier, so the array needs ten entries once a level reaches 80.
    /// </summary>
    public Sprite[] sprites;

    // Use this for initialization
    void Start()
        {
        // Looks up HeroVariables only when none was assigned; if the lookup finds nothing,
        // Update's null check skips all work.
        if (variables == null)
            {
            variables = GameObject.Find("HeroVariables");
            }
        
        }

    // Update is called once per frame
    void Update()
        {
        // An empty hero_name or missing HeroVariables leaves the Image's current sprite in place.
        if(hero_name != "" && variables != null)
            {
            if(hero_name == "Knight")
                {
                int swordLvl = variables.GetComponent<HeroVariables>().swordLvl;

                // Example: swordLvl 4 gives index 0, 7 gives 1, 35 gives 4, and 80 or more gives
                // 9. Negative levels fall into the first tier.
                if (swordLvl < 5)                
                    GetComponent<Image>().sprite = sprites[0];
                    
                else if (swordLvl >= 5 && swordLvl < 10)                
                    GetComponent<Image>().sprite = sprites[1];
                    
                else if (swordLvl >= 10 && swordLvl < 20)                
                    GetComponent<Image>().sprite = sprites[2];                
                else if (swordLvl >= 20 && swordLvl < 30)                
                    GetComponent<Image>().sprite = sprites[3];               
                else if (swordLvl >= 30 && swordLvl < 40)                
                    GetComponent<Image>().sprite = sprites[4];                
                else if (swordLvl >= 40 && swordLvl < 50)                
                    GetComponent<Image>().sprite = sprites[5];                
                else if (swordLvl >= 50 && swordLvl < 60)                
                    GetComponent<Image>().sprite = sprites[6];                
                else if (swordLvl >= 60 && swordLvl < 70)                
                    GetComponent<Image>().sprite = sprites[7];             
                else if (swordLvl >= 70 && swordLvl < 80)                
                    GetComponent<Image>().sprite = sprites[8];               
                else if (swordLvl >= 80)                
                    GetComponent<Image>().sprite = sprites[9];
                }
            // The name checks are separate ifs, but a name matches at most one of them, so at most
            // one block sets the sprite per frame.
            if(hero_name == "Archer")
                {
                int bowLvl = variables.GetComponent<HeroVariables>().bowLvl;

                // Bow levels use the same bands as the sword; for example, bowLvl 12 gives index
                // 2.
                if (bowLvl < 5)                
                    GetComponent<Image>().sprite = sprites[0];

                else if (bowLvl >= 5 && bowLvl < 10)                
                    GetComponent<Image>().sprite = sprites[1];

                else if (bowLvl >= 10 && bowLvl < 20)                
                    GetComponent<Image>().sprite = sprites[2];               
                else if (bowLvl >= 20 && bowLvl < 30)                
                    GetComponent<Image>().sprite = sprites[3];                
                else if (bowLvl >= 30 && bowLvl < 40)               
                    GetComponent<Image>().sprite = sprites[4];                
                else if (bowLvl >= 40 && bowLvl < 50)               
                    GetComponent<Image>().sprite = sprites[5];                
                else if (bowLvl >= 50 && bowLvl < 60)                
                    GetComponent<Image>().sprite = sprites[6];              
                else if (bowLvl >= 60 && bowLvl < 70)               
                    GetComponent<Image>().sprite = sprites[7];

                else if (bowLvl >= 70 && bowLvl < 80)              
                    GetComponent<Image>().sprite = sprites[8];
                
                else if (bowLvl >= 80)                
                    GetComponent<Image>().sprite = sprites[9];
                }
            // Mage reads staffLvl with the same bands; for example, staffLvl 65 gives index 7.
            if (hero_name == "Mage")
                {
                int staffLvl = variables.GetComponent<HeroVariables>().staffLvl;

                if (staffLvl < 5)
                    { 
                    GetComponent<Image>().sprite = sprites[0];
                    }
                else if (staffLvl >= 5 && staffLvl < 10)
                    { 
                    GetComponent<Image>().sprite = sprites[1];
                    }
                else if (staffLvl >= 10 && staffLvl < 20)
                    {
                    GetComponent<Image>().sprite = sprites[2];
                    }
                else if (staffLvl >= 20 && staffLvl < 30)
                    {
                    GetComponent<Image>().sprite = sprites[3];
                    }
                else if (staffLvl >= 30 && staffLvl < 40)
                    {
                    GetComponent<Image>().sprite = sprites[4];
                    }
                else if (staffLvl >= 40 && staffLvl < 50)
                    {
                    GetComponent<Image>().sprite = sprites[5];
                    }
                else if (staffLvl >= 50 && staffLvl < 60)
                    {
                    GetComponent<Image>().sprite = sprites[6];
                    }
                else if (staffLvl >= 60 && staffLvl < 70)
                    {
                    GetComponent<Image>().sprite = sprites[7];
                    }
                else if (staffLvl >= 70 && staffLvl < 80)
                    {
                    GetComponent<Image>().sprite = sprites[8];
                    }
                else if (staffLvl >= 80)
                    {
                    // Every level from 80 upward shares this last sprite.
                    GetComponent<Image>().sprite = sprites[9];
                    }
                }
            }
        }
    }
