/*
 * Drives the shop panel for the knight, archer and mage. Each frame, Update reads coins, levels,
 * active flags and ability flags from the HeroVariables component, plus each hero's death flag. It
 * works out the level-up, weapon, hire and restore costs, writes them into the cost labels, and
 * shows either the enabled or the disabled copy of each button, with every button kept as a pair
 * of GameObjects set to opposite states. The public handlers either pass the cost that Update
 * stored last to HeroVariables, or call a skill or restore method on a hero found by name. A shine
 * object is switched on when its *_shined flag goes from false to true.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds inspector references to panels, buttons, cost labels and shine objects. The cost fields
/// are computed by Update, and the *_shined flags are set and cleared there.
/// </summary>
public class SkillButtonBehavior : MonoBehaviour
{
    /// <summary>
    /// variables must end up holding the object that carries HeroVariables. Start fills it by name
    /// if it was left empty, and Update and the purchase handlers read through it with no null
    /// check. knight is used only to read the knight's death flag in Update.
    /// </summary>
    public GameObject variables, knight;
    //knight panels
    public GameObject knightPrimaryButtons;
    public GameObject knightRestoreButtons;
    public GameObject knightRestoreButtonsAlt;
    //knight restore objects
    public GameObject restoreButton;
    public Text restoreCostTxt;
    public GameObject restoreButtonDisable;
    public Text restoreCostDisabledTxt;
    //knight restore alter objects
    public GameObject restoreAlterButton;
    public Text restoreAlterCostTxt;
    public GameObject restoreAlterButtonDisable;
    public Text restoreAlterCostDisabledTxt;

    //Shine Objects
    public GameObject knightLvlUpShine;
    public GameObject knightSwordUpShine;
    public GameObject knightAbilityShine;
    public GameObject knightRestoreShine;
    /// <summary>
    /// Each *_shined flag records that its shine object has already been switched on. This way the
    /// shine is activated once, when its option first becomes available, rather than every frame.
    /// In several of Update's disabled branches the flag is set back to false, which lets the shine
    /// fire again the next time the option turns available. This class only ever switches shine
    /// objects on.
    /// </summary>
    public bool knight_swordup_shined = false;
    public bool knight_lvlup_shined = false;
    public bool knight_ability_shined = false;
    public bool knight_restore_shined = false;
    

    //knight lvl up cost objects
    public Text knightLvlUpTxt;
    public Text knightDisabledLvlUpTxt;
    public GameObject disabledKnightUpButton;
    public GameObject enabledKnightUpButton;
    //sword lvl up cost objects
    public Text swordLvlUpTxt;
    public Text swordDisabledLvlUpTxt;
    public GameObject disabledswordUpButton;
    public GameObject enabledswordUpButton;
    //knight skill button
    public GameObject disabledBashButton;
    public GameObject enabledBashButton;

    //lvl up costs
    private int knight_cost;
    /// <summary>
    /// Unlike knight_cost, this field is not reset at the start of each frame. While swordLvl is 0
    /// the computing block is skipped, so it keeps its last value.
    /// </summary>
    private int sword_cost;

    //archer panels and objects
    public GameObject archer;
    public GameObject archerActivePanel;
    public GameObject archerPrimaryButtons;
    public GameObject archerRestoreButtons;
    public GameObject archerRestoreButtonsAlt;
    //archer restore objects
    public GameObject archerRestoreButton;
    public Text archerRestoreCostTxt;
    public GameObject archerRestoreButtonDisable;
    public Text archerRestoreCostDisabledTxt;
    //archer restore alter objects
    public GameObject archerRestoreAlterButton;
    public Text archerRestoreAlterCostTxt;
    public GameObject archerRestoreAlterButtonDisable;
    public Text archerRestoreAlterCostDisabledTxt;

    //archer shine objects
    public GameObject archerLvlUpShine;
    public GameObject archerBowUpShine;
    public GameObject archerAbilityShine;
    public GameObject archerHireShine;
    public GameObject archerRestoreShine;
    public bool archer_bowup_shined = false;
    public bool archer_lvlup_shined = false;
    public bool archer_ability_shined = false;
    public bool archer_hire_shined = false;
    public bool archer_restore_shined = false;

    //archer hire objects
    public GameObject archerHirePanel;
    public Text archerHireTxt;
    public Text archerDisabledHireTxt;
    public GameObject disabledArcherHireButton;
    public GameObject enabledArcherHireButton;
    //archer lvl up cost objects
    public Text archerLvlUpTxt;
    public Text archerDisabledLvlUpTxt;
    public GameObject disabledArcherUpButton;
    public GameObject enabledArcherUpButton;
    //bow lvl up cost objects
    public Text bowLvlUpTxt;
    public Text bowDisabledLvlUpTxt;
    public GameObject disabledBowUpButton;
    public GameObject enabledBowUpButton;
    //archer skill button
    public GameObject disabledSharpButton;
    public GameObject enabledSharpButton;

    //lvl up costs
    private int archer_hire_cost;
    private int archer_cost;
    private int bow_cost;

    //mage panels and objects
    public GameObject mage;
    public GameObject mageActivePanel;
    public GameObject magePrimaryButtons;
    public GameObject mageRestoreButtons;
    public GameObject mageRestoreAlt;
    //mage restore objects
    public GameObject mageHirePanel;
    public GameObject mageRestoreButton;
    public Text mageRestoreCostTxt;
    public GameObject mageRestoreButtonDisable;
    public Text mageRestoreCostDisabledTxt;
    //mage restore alter objects
    public GameObject mageRestoreAlterButton;
    public Text mageRestoreAlterCostTxt;
    public GameObject mageRestoreAlterButtonDisable;
    public Text mageRestoreAlterCostDisabledTxt;

    //mage shine objects
    public GameObject mageLvlUpShine;
    public GameObject mageStaffUpShine;
    public GameObject mageAbilityShine;
    public GameObject mageHireShine;
    public GameObject mageRestoreShine;
    public bool mage_staffup_shined = false;
    public bool mage_lvlup_shined = false;
    public bool mage_ability_shined = false;
    public bool mage_hire_shined = false;
    public bool mage_restore_shined = false;

    //mage hire objects
    public Text mageHireTxt;
    public Text mageDisabledHireTxt;
    public GameObject disabledMageHireButton;
    public GameObject enabledMageHireButton;
    //mage lvl up cost objects
    public Text mageLvlUpTxt;
    public Text mageDisabledLvlUpTxt;
    public GameObject disabledMageUpButton;
    public GameObject enabledMageUpButton;
    //staff lvl up cost objects
    public Text staffLvlUpTxt;
    public Text staffDisabledLvlUpTxt;
    public GameObject disabledStaffUpButton;
    public GameObject enabledStaffUpButton;
    //mage skill button
    public GameObject disabledHealButton;
    public GameObject enabledHealButton;

    //lvl up costs
    private int mage_hire_cost;
    private int mage_cost;
    private int staff_cost;

    // Start is called before the first frame update
    void Start()
    {
        // The reference may be set in the inspector. The scene is searched for an object named
        // HeroVariables only when it is empty.
        if (!variables)
        {
            variables = GameObject.Find("HeroVariables");
        }
        // Starts the knight's level-up, sword and bash buttons enabled. The first Update
        // overwrites all three pairs from the real coin and status values.
        disabledKnightUpButton.SetActive(false);
        enabledKnightUpButton.SetActive(true);

        disabledswordUpButton.SetActive(false);
        enabledswordUpButton.SetActive(true);

        disabledBashButton.SetActive(false);
        enabledBashButton.SetActive(true);        
    }

    /// <summary>
    /// Sends the knight_cost computed by the most recent Update, which is the same value written
    /// into the level-up labels that frame. If this runs before any Update, it sends 0.
    /// </summary>
    public void knightLvlUp()
    {
        variables.GetComponent<HeroVariables>().knightLvlUp(knight_cost);
    }

    /// <summary>
    /// Sends sword_cost as it stands. It persists between frames and is not recomputed while
    /// swordLvl is 0.
    /// </summary>
    public void swordLvlUp()
    {
        variables.GetComponent<HeroVariables>().swordLvlUp(sword_cost);
    }

    /// <summary>
    /// Finds the knight by the name HeroKnight on every call instead of using the knight field.
    /// This requires an active object of that name carrying a HeroKnightBehavior.
    /// </summary>
    public void bashSkill()
    {
        GameObject.Find("HeroKnight").GetComponent<HeroKnightBehavior>().specialSkillAbility();
    }

    /// <summary>
    /// Uses the same name lookup as bashSkill. Unlike the purchase handlers, it passes no cost, so
    /// the restore cost that Update displays is not sent from here.
    /// </summary>
    public void restoreKnight()
    {
        GameObject.Find("HeroKnight").GetComponent<HeroKnightBehavior>().restoreHero();
    }

    /// <summary>
    /// Sends archer_hire_cost, which Update sets to 3250 only in frames where the archer is
    /// inactive. If that branch has never run, 0 is sent.
    /// </summary>
    public void hireArcher()
    {
        variables.GetComponent<HeroVariables>().hireArcher(archer_hire_cost);
    }

    public void archerLvlUp()
    {
        // Sends archer_cost, which is recomputed only while the archer is active.
        variables.GetComponent<HeroVariables>().archerLvlUp(archer_cost);
    }

    public void bowLvlUp()
    {
        // Sends bow_cost, which, like sword_cost, keeps its previous value while bowLvl is 0.
        variables.GetComponent<HeroVariables>().bowLvlUp(bow_cost);
    }

    public void sharpShotSkill()
    {
        // Requires an active object named HeroArcher with a HeroArcherBehavior; it is looked up
        // afresh on each call.
        GameObject.Find("HeroArcher").GetComponent<HeroArcherBehavior>().specialSkillAbility();
    }

    public void restoreArcher()
    {
        // Restores by the same name lookup, with no cost passed.
        GameObject.Find("HeroArcher").GetComponent<HeroArcherBehavior>().restoreHero();
    }

    //mage....
    public void hireMage()
    {
        // Sends mage_hire_cost, which is 3250 once Update has run with the mage inactive, and 0
        // before that.
        variables.GetComponent<HeroVariables>().hireMage(mage_hire_cost);
    }

    public void mageLvlUp()
    {
        // Sends mage_cost, recomputed only while the mage is active.
        variables.GetComponent<HeroVariables>().mageLvlUp(mage_cost);
    }

    public void staffLvlUp()
    {
        // Sends staff_cost, left unchanged by Update while staffLvl is 0.
        variables.GetComponent<HeroVariables>().staffLvlUp(staff_cost);
    }

    public void healSkill()
    {
        // Requires an active object named HeroMage carrying a HeroMageBehavior.
        GameObject.Find("HeroMage").GetComponent<HeroMageBehavior>().specialSkillAbility();
    }

    public void restoreMage()
    {
        // Same HeroMage lookup as healSkill, with no cost passed.
        GameObject.Find("HeroMage").GetComponent<HeroMageBehavior>().restoreHero();
    }

    public void backToMain()
    {
        // Requires an object named LevelDetails. The stage number is saved before the fade check,
        // so it is stored even when no FadeCanvas exists and no scene change starts.
        int currentLevelNum = GameObject.Find("LevelDetails").GetComponent<LevelDetails>().currentLevelNum;
        PlayerPrefs.SetInt("stageNum", currentLevelNum);

        GameObject fadeCanvas = GameObject.Find("FadeCanvas");
        if (fadeCanvas)
        {
            // nextLevelName is assigned before FadeIn is called, so the destination is already set
            // when the fade begins.
            fadeCanvas.GetComponent<Fading>().nextLevelName = "scene_enter_double";
            fadeCanvas.GetComponent<Fading>().FadeIn();
        }
    }

    //hire costs: archer = 3250, mage = 3250
    // Update is called once per frame
    void Update()
    {
        // coins is read once per frame, and every affordability test below compares against this
        // one snapshot. For ordinary values, coins - cost >= 0 amounts to coins >= cost. Update
        // relies on variables being set; see Start.
        int coins = variables.GetComponent<HeroVariables>().coins;

        //Knight panels
        int knightLvl = variables.GetComponent<HeroVariables>().knightLvl;
        bool knightStatus = variables.GetComponent<HeroVariables>().knightActive;
        // Death comes from the knight field's behaviour, not from HeroVariables. It decides below
        // whether the primary or the restore panel shows.
        bool knightDeath = knight.GetComponent<HeroKnightBehavior>().death;

        //Knight upgrades hire cost & up buttons & shine and effect
        knight_cost = 0;
        // Each pass overwrites knight_cost, so only the last pass, i = knightLvl - 1, matters,
        // giving (2 * knightLvl - 3) * 8. Example: knightLvl 3 ends at i = 2, so (1 + 2) * 8 = 24.
        // At knightLvl 0 the loop is skipped and the cost stays 0.
        for (int i = 0; i < knightLvl; i++)
        {
            int pre = i - 1;
            int nxt = i;
            knight_cost = (pre + nxt) * 8;
            // The cap is checked inside the loop, before the tier multiplier that follows, so it
            // bounds only the base value.
            if (knight_cost > 99999999)
            {
                knight_cost = 99999999;
            }
        }
        // Tier multiplier by level band. Example: lvl 12 gives (10+11)*8*3 = 504. Levels below 5
        // fall through every branch and keep a multiplier of 1.
        if (knightLvl >= 5 && knightLvl < 10)
        {
            knight_cost = knight_cost * 2;
        } else if (knightLvl >= 10 && knightLvl < 20)
        {
            knight_cost = knight_cost * 3;
        }
        else if (knightLvl >= 20 && knightLvl < 30)
        {
            knight_cost = knight_cost * 4;
        }
        else if (knightLvl >= 30 && knightLvl < 50)
        {
            // This band covers levels 30 to 49, twice the width of its neighbours, so both 30 and
            // 49 use a multiplier of 5.
            knight_cost = knight_cost * 5;
        }
        else if (knightLvl >= 50 && knightLvl < 60)
        {
            knight_cost = knight_cost * 6;
        }
        else if (knightLvl >= 60 && knightLvl < 70)
        {
            knight_cost = knight_cost * 7;
        }
        else if (knightLvl >= 70 && knightLvl < 80)
        {
            knight_cost = knight_cost * 8;
        }
        else if (knightLvl >= 80 && knightLvl < 90)
        {
            knight_cost = knight_cost * 9;
        }
        else if (knightLvl >= 90 && knightLvl < 100)
        {
            knight_cost = knight_cost * 10;
        }
        else if (knightLvl >= 100 && knightLvl < 200)
        {
            knight_cost = knight_cost * 20;
        }
        else if (knightLvl >= 200 && knightLvl < 300)
        {
            knight_cost = knight_cost * 30;
        }
        else if (knightLvl >= 300 && knightLvl < 400)
        {
            knight_cost = knight_cost * 40;
        }
        else if (knightLvl >= 400 && knightLvl < 500)
        {
            knight_cost = knight_cost * 50;
        }
        else if (knightLvl >= 500 && knightLvl < 600)
        {
            knight_cost = knight_cost * 60;
        }
        else if (knightLvl >= 600 && knightLvl < 700)
        {
            knight_cost = knight_cost * 70;
        }
        else if (knightLvl >= 700 && knightLvl < 800)
        {
            knight_cost = knight_cost * 80;
        }
        else if (knightLvl >= 800 && knightLvl < 900)
        {
            knight_cost = knight_cost * 90;
        } else if (knightLvl >= 900)
        {
            knight_cost = knight_cost * 99;
        }
        // The enabled and disabled copies each carry their own label. Writing the cost to both
        // keeps whichever copy is visible up to date.
        knightLvlUpTxt.text = "" + knight_cost;
        knightDisabledLvlUpTxt.text = "" + knight_cost;
        // There are three outcomes. If the cost is affordable and the knight is active, the
        // enabled button shows and the shine fires once. If it is affordable but the knight is
        // inactive, the disabled button shows and the flag is left as it is. If it is
        // unaffordable, the disabled button shows and the flag is cleared.
        if (coins - knight_cost >= 0)
        {
            if (!knightStatus)
            {
                disabledKnightUpButton.SetActive(true);
                enabledKnightUpButton.SetActive(false);
            } else
            {
                disabledKnightUpButton.SetActive(false);
                enabledKnightUpButton.SetActive(true);
                if (!knight_lvlup_shined)
                {
                    knight_lvlup_shined = true;
                    knightLvlUpShine.SetActive(true);
                }
            }
        } else
        {
            disabledKnightUpButton.SetActive(true);
            enabledKnightUpButton.SetActive(false);
            knight_lvlup_shined = false;
        }

        //Knight sword upgrades cost & sword up buttons & track to shine
        int swordLvl = variables.GetComponent<HeroVariables>().swordLvl;
        int swordMax = variables.GetComponent<HeroVariables>().swordMaxLvl;
        // Only the last pass counts, i = swordLvl, giving (2 * swordLvl - 1) * 8. For example,
        // swordLvl 3 gives (2 + 3) * 8 = 40. This loop runs one pass more than the knight loop,
        // and it has no cap or tier multiplier.
        if (swordLvl != 0)
        {
            for (int i = 0; i < swordLvl + 1; i++)
            {
                int pre = i - 1;
                int nxt = i;
                sword_cost = (pre + nxt) * 8;
            }
        }
         
        swordLvlUpTxt.text = "" + sword_cost;
        swordDisabledLvlUpTxt.text = "" + sword_cost;
        if (coins - sword_cost >= 0)
        {
            if (!knightStatus)
            {
                disabledswordUpButton.SetActive(true);
                enabledswordUpButton.SetActive(false);
            } else if (swordLvl <= swordMax)
            {
                // Reached only when the cost is affordable, the knight is active and swordLvl <=
                // swordMax, so a level equal to swordMax still shows as upgradable. Above the max,
                // the button shows disabled even with enough coins.
                disabledswordUpButton.SetActive(false);
                enabledswordUpButton.SetActive(true);
                if (!knight_swordup_shined)
                {
                    knight_swordup_shined = true;
                    knightSwordUpShine.SetActive(true);
                }
            } else
            {
                disabledswordUpButton.SetActive(true);
                enabledswordUpButton.SetActive(false);
                knight_swordup_shined = false;
            }
        } else
        {
            disabledswordUpButton.SetActive(true);
            enabledswordUpButton.SetActive(false);
            knight_swordup_shined = false;
        }

        //available knight skills & button & track to shine
        bool bashAbility = variables.GetComponent<HeroVariables>().knightAbility;
        // The bash button needs both an active knight and the knightAbility flag from
        // HeroVariables. If either is false, the button shows disabled and its shine flag is
        // cleared.
        if (knightStatus)
        {
            if (bashAbility)
            {
                disabledBashButton.SetActive(false);
                enabledBashButton.SetActive(true);
                if (!knight_ability_shined)
                {
                    knight_ability_shined = true;
                    knightAbilityShine.SetActive(true);
                }
            } else
            {
                disabledBashButton.SetActive(true);
                enabledBashButton.SetActive(false);
                knight_ability_shined = false;
            }
        } else
        {
            disabledBashButton.SetActive(true);
            enabledBashButton.SetActive(false);
            knight_ability_shined = false;
        }

        //Knight restore injury/primary
        if (knightStatus)
        {
            // A dead knight swaps the primary panel for the restore panel. When the knight is
            // inactive this block is skipped, and both panels keep their previous state.
            if (!knightDeath)
            {
                knightPrimaryButtons.SetActive(true);
                knightRestoreButtons.SetActive(false);
            }
            else
            {
                knightPrimaryButtons.SetActive(false);
                knightRestoreButtons.SetActive(true);                
            }
        }

        //knight restore hero panel
        int heroRestoreCost = 0;
        // Uses the same last-pass pattern with a factor of 10: (2 * knightLvl - 3) * 10, so
        // knightLvl 3 gives 30. There is no cap or tier multiplier, and the cost is computed
        // whether or not the knight is active or dead.
        for (int i = 0; i < knightLvl; i++)
        {
            int pre = i - 1;
            int nxt = i;
            heroRestoreCost = (pre + nxt) * 10;
        }
        restoreCostTxt.text = "" + heroRestoreCost;
        restoreAlterCostTxt.text = "" + heroRestoreCost;
        restoreCostDisabledTxt.text = "" + heroRestoreCost;
        restoreAlterCostDisabledTxt.text = "" + heroRestoreCost;
        // The restore buttons and their alternate copies switch together. Unlike the other tests,
        // this one ignores knightStatus and depends only on coins.
        if (coins - heroRestoreCost >= 0)
        {
            restoreButton.SetActive(true);
            restoreAlterButton.SetActive(true);
            restoreButtonDisable.SetActive(false);
            restoreAlterButtonDisable.SetActive(false);
            if (!knight_restore_shined)
            {
                knight_restore_shined = true;
                knightRestoreShine.SetActive(true);
            }
        }
        else
        {
            restoreButton.SetActive(false);
            restoreAlterButton.SetActive(false);
            restoreButtonDisable.SetActive(true);
            restoreAlterButtonDisable.SetActive(true);
            knight_restore_shined = false;
        }

        //Archer panels
        int archerLvl = variables.GetComponent<HeroVariables>().archerLvl;
        bool archerStatus = variables.GetComponent<HeroVariables>().archerActive;
        // Read from the archer field, as the knight's death flag is, and used only for the
        // primary/restore panel swap.
        bool archerDeath = archer.GetComponent<HeroArcherBehavior>().death;
        // An active archer shows the active panel with level-up pricing, and an inactive one shows
        // the hire panel.
        if (archerStatus)
        {
            archerHirePanel.SetActive(false);
            archerActivePanel.SetActive(true);

            //Archer upgrades hire cost & up buttons & track to shine
            archer_cost = 0;
            // Same formula as the knight: (2 * archerLvl - 3) * 8 before the tier step. For
            // example, archerLvl 12 gives (10 + 11) * 8 = 168, then 168 * 3 = 504.
            for (int i = 0; i < archerLvl; i++)
            {
                int pre = i - 1;
                int nxt = i;
                archer_cost = (pre + nxt) * 8;
                if (archer_cost > 99999999)
                {
                    archer_cost = 99999999;
                }
            }

            if (archerLvl >= 5 && archerLvl < 10)
            {
                archer_cost = archer_cost * 2;
            }
            else if (archerLvl >= 10 && archerLvl < 20)
            {
                archer_cost = archer_cost * 3;
            }
            else if (archerLvl >= 20 && archerLvl < 30)
            {
                archer_cost = archer_cost * 4;
            }
            else if (archerLvl >= 30 && archerLvl < 50)
            {
                archer_cost = archer_cost * 5;
            }
            else if (archerLvl >= 50 && archerLvl < 60)
            {
                archer_cost = archer_cost * 6;
            }
            else if (archerLvl >= 60 && archerLvl < 70)
            {
                archer_cost = archer_cost * 7;
            }
            else if (archerLvl >= 70 && archerLvl < 80)
            {
                archer_cost = archer_cost * 8;
            }
            else if (archerLvl >= 80 && archerLvl < 90)
            {
                archer_cost = archer_cost * 9;
            }
            else if (archerLvl >= 90 && archerLvl < 100)
            {
                archer_cost = archer_cost * 10;
            }
            else if (archerLvl >= 100 && archerLvl < 200)
            {
                archer_cost = archer_cost * 20;
            }
            else if (archerLvl >= 200 && archerLvl < 300)
            {
                archer_cost = archer_cost * 30;
            }
            else if (archerLvl >= 300 && archerLvl < 400)
            {
                archer_cost = archer_cost * 40;
            }
            else if (archerLvl >= 400 && archerLvl < 500)
            {
                archer_cost = archer_cost * 50;
            }
            else if (archerLvl >= 500 && archerLvl < 600)
            {
                archer_cost = archer_cost * 60;
            }
            else if (archerLvl >= 600 && archerLvl < 700)
            {
                archer_cost = archer_cost * 70;
            }
            else if (archerLvl >= 700 && archerLvl < 800)
            {
                archer_cost = archer_cost * 80;
            }
            else if (archerLvl >= 800 && archerLvl < 900)
            {
                archer_cost = archer_cost * 90;
            }
            else if (archerLvl >= 900)
            {
                archer_cost = archer_cost * 99;
            }
            // Written only while the archer is active. While the hire panel shows, these labels
            // keep their last text.
            archerLvlUpTxt.text = "" + archer_cost;
            archerDisabledLvlUpTxt.text = "" + archer_cost;
            if (coins - archer_cost >= 0)
            {
                if (!archerStatus)
                {
                    disabledArcherUpButton.SetActive(true);
                    enabledArcherUpButton.SetActive(false);
                }
                else
                {
                    disabledArcherUpButton.SetActive(false);
                    enabledArcherUpButton.SetActive(true);
                    if (!archer_lvlup_shined)
                    {
                        archer_lvlup_shined = true;
                        archerLvlUpShine.SetActive(true);
                    }
                }
            }
            else
            {
                disabledArcherUpButton.SetActive(true);
                enabledArcherUpButton.SetActive(false);
                archer_lvlup_shined = false;
            }
          
        } else
        {
            archerHirePanel.SetActive(true);
            archerActivePanel.SetActive(false);

            // The hire price is a fixed 3250 regardless of any level.
            archer_hire_cost = 3250;
            if (archer_hire_cost > 99999999)
            {
                archer_hire_cost = 99999999;
            }
            archerHireTxt.text = "" + archer_hire_cost;
            archerDisabledHireTxt.text = "" + archer_hire_cost;
            // The hire button shows enabled, with a one-time shine, once coins reach 3250. Below
            // that it shows disabled and the flag is cleared.
            if (coins - archer_hire_cost >= 0)
            {
                disabledArcherHireButton.SetActive(false);
                enabledArcherHireButton.SetActive(true);
                if (!archer_hire_shined)
                {
                    archer_hire_shined = true;
                    archerHireShine.SetActive(true);
                }
            }
            else
            {
                disabledArcherHireButton.SetActive(true);
                enabledArcherHireButton.SetActive(false);
                archer_hire_shined = false;
            }           
        }

        //Archer bow upgrades cost & up buttons & track to shine
        int bowLvl = variables.GetComponent<HeroVariables>().bowLvl;
        int bowMax = variables.GetComponent<HeroVariables>().bowMaxLvl;
        // Same as the sword cost: the last pass gives (2 * bowLvl - 1) * 8, so bowLvl 2 gives 24.
        // At bowLvl 0 the block is skipped and the field keeps its previous value.
        if (bowLvl != 0)
        {
            for (int i = 0; i < bowLvl + 1; i++)
            {
                int pre = i - 1;
                int nxt = i;
                bow_cost = (pre + nxt) * 8;
            }
        }
        
        bowLvlUpTxt.text = "" + bow_cost;
        bowDisabledLvlUpTxt.text = "" + bow_cost;
        if (coins - bow_cost >= 0)
        {
            // Uses the archerStatus read above, so the bow button shows disabled while the archer
            // is not hired, even when the cost is affordable.
            if (!archerStatus)
            {
                disabledBowUpButton.SetActive(true);
                enabledBowUpButton.SetActive(false);
            } else if (bowLvl <= bowMax)
            {
                disabledBowUpButton.SetActive(false);
                enabledBowUpButton.SetActive(true);
                if (!archer_bowup_shined)
                {
                    archer_bowup_shined = true;
                    archerBowUpShine.SetActive(true);
                }
            }
            else
            {
                disabledBowUpButton.SetActive(true);
                enabledBowUpButton.SetActive(false);
            }
        } else
        {
            disabledBowUpButton.SetActive(true);
            enabledBowUpButton.SetActive(false);
            archer_bowup_shined = false;
        }

        //available archer skills & button & track to shine
        bool archerAbility = variables.GetComponent<HeroVariables>().archerAbility;
        // Sharp shot needs both an active archer and the archerAbility flag. Otherwise it shows
        // disabled and its shine flag is cleared.
        if (archerStatus)
        {
            if (archerAbility)
            {
                disabledSharpButton.SetActive(false);
                enabledSharpButton.SetActive(true);
                if (!archer_ability_shined)
                {
                    archer_ability_shined = true;
                    archerAbilityShine.SetActive(true);
                }
            }
            else
            {
                disabledSharpButton.SetActive(true);
                enabledSharpButton.SetActive(false);
                archer_ability_shined = false;
            }
        }
        else
        {
            disabledSharpButton.SetActive(true);
            enabledSharpButton.SetActive(false);
            archer_ability_shined = false;
        }

        //Archer restore injury/primary
        if (archerStatus)
        {
            // The swap happens only while the archer is active. When the archer is not hired, both
            // panels keep their previous state.
            if (!archerDeath)
            {
                archerPrimaryButtons.SetActive(true);
                archerRestoreButtons.SetActive(false);
            }
            else
            {
                archerPrimaryButtons.SetActive(false);
                archerRestoreButtons.SetActive(true);
            }
        }

        //archer restore hero panel
        int archerRestoreCost = 0;
        // (2 * archerLvl - 3) * 10, so archerLvl 4 gives (2 + 3) * 10 = 50. It is computed and
        // shown even while the archer is not hired.
        for (int i = 0; i < archerLvl; i++)
        {
            int pre = i - 1;
            int nxt = i;
            archerRestoreCost = (pre + nxt) * 10;
        }
        archerRestoreCostTxt.text = "" + archerRestoreCost;
        archerRestoreAlterCostTxt.text = "" + archerRestoreCost;
        archerRestoreCostDisabledTxt.text = "" + archerRestoreCost;
        archerRestoreAlterCostDisabledTxt.text = "" + archerRestoreCost;
        // All four restore objects switch together on coins alone, with no check on whether the
        // archer is active.
        if (coins - archerRestoreCost >= 0)
        {
            archerRestoreButton.SetActive(true);
            archerRestoreAlterButton.SetActive(true);
            archerRestoreButtonDisable.SetActive(false);
            archerRestoreAlterButtonDisable.SetActive(false);
            if (!archer_restore_shined)
            {
                archer_restore_shined = true;
                archerRestoreShine.SetActive(true);
            }
        }
        else
        {
            archerRestoreButton.SetActive(false);
            archerRestoreAlterButton.SetActive(false);
            archerRestoreButtonDisable.SetActive(true);
            archerRestoreAlterButtonDisable.SetActive(true);
            archer_restore_shined = false;
        }

        //Mage panels
        int mageLvl = variables.GetComponent<HeroVariables>().mageLvl;
        bool mageStatus = variables.GetComponent<HeroVariables>().mageActive;
        // Read from the mage field and used only to choose between the primary and restore panels.
        bool mageDeath = mage.GetComponent<HeroMageBehavior>().death;
        // The active mage gets level-up pricing, and the inactive one gets the hire panel. Each
        // branch writes a different cost field.
        if (mageStatus)
        {
            mageHirePanel.SetActive(false);
            mageActivePanel.SetActive(true);

            //Mage upgrades hire cost & up buttons & track to shine
            mage_cost = 0;
            // (2 * mageLvl - 3) * 8 from the last pass, before the tier multiplier. For example,
            // mageLvl 5 gives (3 + 4) * 8 = 56, doubled to 112.
            for (int i = 0; i < mageLvl; i++)
            {
                int pre = i - 1;
                int nxt = i;
                mage_cost = (pre + nxt) * 8;
                if (mage_cost > 99999999)
                {
                    mage_cost = 99999999;
                }
            }

            if (mageLvl >= 5 && mageLvl < 10)
            {
                mage_cost = mage_cost * 2;
            }
            else if (mageLvl >= 10 && mageLvl < 20)
            {
                mage_cost = mage_cost * 3;
            }
            else if (mageLvl >= 20 && mageLvl < 30)
            {
                mage_cost = mage_cost * 4;
            }
            else if (mageLvl >= 30 && mageLvl < 50)
            {
                mage_cost = mage_cost * 5;
            }
            else if (mageLvl >= 50 && mageLvl < 60)
            {
                mage_cost = mage_cost * 6;
            }
            else if (mageLvl >= 60 && mageLvl < 70)
            {
                mage_cost = mage_cost * 7;
            }
            else if (mageLvl >= 70 && mageLvl < 80)
            {
                mage_cost = mage_cost * 8;
            }
            else if (mageLvl >= 80 && mageLvl < 90)
            {
                mage_cost = mage_cost * 9;
            }
            else if (mageLvl >= 90 && mageLvl < 100)
            {
                mage_cost = mage_cost * 10;
            }
            else if (mageLvl >= 100 && mageLvl < 200)
            {
                mage_cost = mage_cost * 20;
            }
            else if (mageLvl >= 200 && mageLvl < 300)
            {
                mage_cost = mage_cost * 30;
            }
            else if (mageLvl >= 300 && mageLvl < 400)
            {
                mage_cost = mage_cost * 40;
            }
            else if (mageLvl >= 400 && mageLvl < 500)
            {
                mage_cost = mage_cost * 50;
            }
            else if (mageLvl >= 500 && mageLvl < 600)
            {
                mage_cost = mage_cost * 60;
            }
            else if (mageLvl >= 600 && mageLvl < 700)
            {
                mage_cost = mage_cost * 70;
            }
            else if (mageLvl >= 700 && mageLvl < 800)
            {
                mage_cost = mage_cost * 80;
            }
            else if (mageLvl >= 800 && mageLvl < 900)
            {
                mage_cost = mage_cost * 90;
            }
            else if (mageLvl >= 900)
            {
                mage_cost = mage_cost * 99;
            }
            mageLvlUpTxt.text = "" + mage_cost;
            mageDisabledLvlUpTxt.text = "" + mage_cost;
            if (coins - mage_cost >= 0)
            {
                if (!mageStatus)
                {
                    disabledMageUpButton.SetActive(true);
                    enabledMageUpButton.SetActive(false);
                }
                else
                {
                    disabledMageUpButton.SetActive(false);
                    enabledMageUpButton.SetActive(true);
                    if (!mage_lvlup_shined)
                    {
                        mage_lvlup_shined = true;
                        mageLvlUpShine.SetActive(true);
                    }
                }
            }
            else
            {
                disabledMageUpButton.SetActive(true);
                enabledMageUpButton.SetActive(false);
                mage_lvlup_shined = false;
            }
            
        } else
        {
            mageHirePanel.SetActive(true);
            mageActivePanel.SetActive(false);

            // Same fixed hire price as the archer.
            mage_hire_cost = 3250;
            if (mage_hire_cost > 99999999)
            {
                mage_hire_cost = 99999999;
            }
            mageHireTxt.text = "" + mage_hire_cost;
            mageDisabledHireTxt.text = "" + mage_hire_cost;
            // Enabled with a one-time shine when affordable. Otherwise disabled, with the flag
            // cleared.
            if (coins - mage_hire_cost >= 0)
            {
                disabledMageHireButton.SetActive(false);
                enabledMageHireButton.SetActive(true);
                if (!mage_hire_shined)
                {
                    mage_hire_shined = true;
                    mageHireShine.SetActive(true);
                }
            }
            else
            {
                disabledMageHireButton.SetActive(true);
                enabledMageHireButton.SetActive(false);
                mage_hire_shined = false;
            }
        }

        //Mage staff upgrades cost & up buttons & track to shine
        int staffLvl = variables.GetComponent<HeroVariables>().staffLvl;
        int staffMax = variables.GetComponent<HeroVariables>().staffMaxLvl;
        // (2 * staffLvl - 1) * 8 from the last pass. At staffLvl 0 the block is skipped and
        // staff_cost is left unchanged.
        if (staffLvl != 0)
        {
            for (int i = 0; i < staffLvl + 1; i++)
            {
                int pre = i - 1;
                int nxt = i;
                staff_cost = (pre + nxt) * 8;
            }
        }
        
        staffLvlUpTxt.text = "" + staff_cost;
        staffDisabledLvlUpTxt.text = "" + staff_cost;
        if (coins - staff_cost >= 0)
        {
            if (!mageStatus)
            {
                disabledStaffUpButton.SetActive(true);
                enabledStaffUpButton.SetActive(false);
            } else if (staffLvl <= staffMax)
            {
                disabledStaffUpButton.SetActive(false);
                enabledStaffUpButton.SetActive(true);
                if (!mage_staffup_shined)
                {
                    mage_staffup_shined = true;
                    mageStaffUpShine.SetActive(true);
                }
            }
            else
            {
                disabledStaffUpButton.SetActive(true);
                enabledStaffUpButton.SetActive(false);
            }
        } else
        {
            disabledStaffUpButton.SetActive(true);
            enabledStaffUpButton.SetActive(false);
            mage_staffup_shined = false;
        }

        //available mage skills & button & track to shine
        bool healAbility = variables.GetComponent<HeroVariables>().mageAbility;
        // The heal button needs both an active mage and the mageAbility flag. Otherwise it shows
        // disabled and its shine flag is cleared.
        if (mageStatus)
        {
            if (healAbility)
            {
                disabledHealButton.SetActive(false);
                enabledHealButton.SetActive(true);
                if (!mage_ability_shined)
                {
                    mage_ability_shined = true;
                    mageAbilityShine.SetActive(true);
                }
            }
            else
            {
                disabledHealButton.SetActive(true);
                enabledHealButton.SetActive(false);
                mage_ability_shined = false;
            }
        }
        else
        {
            disabledHealButton.SetActive(true);
            enabledHealButton.SetActive(false);
            mage_ability_shined = false;
        }

        //Mage restore injury/primary
        if (mageStatus)
        {
            // The restore panel replaces the primary panel only for an active, dead mage. When the
            // mage is inactive, both panels keep their previous state.
            if (!mageDeath)
            {
                magePrimaryButtons.SetActive(true);
                mageRestoreButtons.SetActive(false);
            }
            else
            {
                magePrimaryButtons.SetActive(false);
                mageRestoreButtons.SetActive(true);
            }
        }

        //Mage restore hero panel
        int mageRestoreCost = 0;
        // (2 * mageLvl - 3) * 10, so mageLvl 3 gives 30. It is computed every frame whether or not
        // the mage is hired.
        for (int i = 0; i < mageLvl; i++)
        {
            int pre = i - 1;
            int nxt = i;
            mageRestoreCost = (pre + nxt) * 10;
        }
        mageRestoreCostTxt.text = "" + mageRestoreCost;
        mageRestoreAlterCostTxt.text = "" + mageRestoreCost;
        mageRestoreCostDisabledTxt.text = "" + mageRestoreCost;
        mageRestoreAlterCostDisabledTxt.text = "" + mageRestoreCost;
        // All four mage restore objects follow coins alone, and the shine fires once per
        // affordable stretch.
        if (coins - mageRestoreCost >= 0)
        {
            mageRestoreButton.SetActive(true);
            mageRestoreAlterButton.SetActive(true);
            mageRestoreButtonDisable.SetActive(false);
            mageRestoreAlterButtonDisable.SetActive(false);
            if (!mage_restore_shined)
            {
                mage_restore_shined = true;
                mageRestoreShine.SetActive(true);
            }
        }
        else
        {
            mageRestoreButton.SetActive(false);
            mageRestoreAlterButton.SetActive(false);
            mageRestoreButtonDisable.SetActive(true);
            mageRestoreAlterButtonDisable.SetActive(true);
            mage_restore_shined = false;
        }
    }
}
