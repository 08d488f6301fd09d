/*
 * Walks a first-time player through a chain of tutorial tabs, one at a time. Each step hides every
 * tab, sets its own flag so it shows only once, and shows its tab, sometimes after a delay.
 * Outside calls drive the steps, with a dummy mob and a dummy chest standing in while the spawner
 * is off. notFirstTime ends the tutorial, and proceedToNextLvl saves the next stage and fades to
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialBehavior : MonoBehaviour
{
    public GameObject variables;
    public GameObject spawner;
    public GameObject hover;
    public GameObject dummyDrops;
    public GameObject dummyChest;
    public GameObject tabGreetings;
    public GameObject tabAboutHero;
    public GameObject tabAboutParty;
    public GameObject tabAboutGold;
    public GameObject tabAboutMobs;
    public GameObject tabAboutChests;
    public GameObject tabGainMoreGold;
    public GameObject tabAboutSword;
    public GameObject tabAboutButtons;
    public GameObject tabAboutLvlButton;
    public GameObject tabAboutLvlSystem;
    public GameObject tabLastWords;
    public GameObject tabAboutCost;
    public GameObject tabAboutSlots;
    public GameObject pointer;

    /// <summary>
    /// One flag per tab; each is set when its tab first shows, so the matching method does nothing
    /// afterwards.
    /// </summary>
    public bool tab_greetings;
    public bool tab_abouthero; 
    public bool tab_aboutparty; 
    public bool tab_aboutgold; 
    public bool tab_aboutmobs; 
    public bool tab_aboutchests; 
    public bool tab_gainmoregold; 
    public bool tab_aboutbuttons; 
    public bool tab_aboutsword; 
    public bool tab_aboutlvlbutton; 
    public bool tab_aboutlvlsystem; 
    public bool tab_aboutcost; 
    public bool tab_aboutslots;

    public bool first_mob_spawned;
    public bool first_chest_spawned;

    public bool swordUp;
    /// <summary>
    /// Counts dummy kills, so the first kill leads to the chest tab and later ones to the sword
    /// tab.
    /// </summary>
    int dummyMobCounter;
    public bool tab_lastwords;

    void Start()
    {
        if(!variables){
            variables = GameObject.Find("HeroVariables");
        }
        hideAllTabs();
        // A stored 0, which is also the PlayerPrefs default for a missing key, turns the spawner
        // on at once. Update switches it off again if HeroVariables reports a first run.
        if(PlayerPrefs.GetInt("firstTime") == 0){
            spawner.SetActive(true);
        }
    }

    /// <summary>
    /// Hides all fourteen tabs; pointer and hover keep their current state.
    /// </summary>
    void hideAllTabs(){
        tabGreetings.SetActive(false);
        tabAboutHero.SetActive(false);
        tabAboutParty.SetActive(false);
        tabLastWords.SetActive(false);
        tabAboutGold.SetActive(false);
        tabAboutMobs.SetActive(false);
        tabAboutChests.SetActive(false);
        tabGainMoreGold.SetActive(false);
        tabAboutButtons.SetActive(false);
        tabAboutSword.SetActive(false);
        tabAboutLvlButton.SetActive(false);
        tabAboutLvlSystem.SetActive(false);
        tabAboutCost.SetActive(false);
        tabAboutSlots.SetActive(false);
    }

    IEnumerator greetings(){
        yield return new WaitForSeconds(2f);
        tabGreetings.SetActive(true);
        hover.SetActive(true);
    }

    /// <summary>
    /// Same pattern as the other tell methods: once the flag is set, later calls do nothing, so a
    /// tab already seen never reappears.
    /// </summary>
    public void tellAboutHero(){
        if(!tab_abouthero){
            hideAllTabs();
            tab_abouthero = true;
            tabAboutHero.SetActive(true);
        }
    }

    public void tellAboutParty(){
         if(!tab_aboutparty){
            hideAllTabs();
            tab_aboutparty = true;
            tabAboutParty.SetActive(true);
        }
    }

    public void tellAboutGold(){
         if(!tab_aboutgold){
            hideAllTabs();
            tab_aboutgold = true;
            tabAboutGold.SetActive(true);
        }
    }

    public void tellAboutMobs(){
         if(!tab_aboutmobs){
            hideAllTabs();
            tab_aboutmobs = true;
            tabAboutMobs.SetActive(true);
        }
    }

    /// <summary>
    /// Has no guard: each call shows the dummy mob again at a fixed position after
    /// restoreDamageTextbar, so it can be fought again.
    /// </summary>
    public void spawnFirstMob(){
         hideAllTabs();
         first_mob_spawned = true;
         dummyDrops.SetActive(true);
         dummyDrops.GetComponent<EnemyBehavior>().restoreDamageTextbar();
         dummyDrops.transform.position = new Vector3(-64f, 120f, 0);
    }

    /// <summary>
    /// hideAllTabs runs at once, and the next tab follows two seconds later.
    /// </summary>
    public void dummyDropsKilled(){
        hideAllTabs();
        if(dummyMobCounter == 0){
            StartCoroutine(tellAboutExtraReward());
            dummyMobCounter++;
        }else{
            StartCoroutine(tellAboutSword());
        }
    }

    /// <summary>
    /// Shows the chest tab without hiding others, relying on the hide done two seconds earlier in
    /// dummyDropsKilled.
    /// </summary>
    IEnumerator tellAboutExtraReward(){
        yield return new WaitForSeconds(2f);
         if(!tab_aboutchests){
            tab_aboutchests = true;
            tabAboutChests.SetActive(true);
        }
    }
     IEnumerator tellAboutSword(){
        yield return new WaitForSeconds(2f);
         if(!tab_aboutsword){
            hideAllTabs();
            tab_aboutsword = true;
            tabAboutSword.SetActive(true);
        }
    }

    public void spawnChest(){
         if(!first_chest_spawned){
            hideAllTabs();
            first_chest_spawned = true;
            dummyChest.SetActive(true);
            hover.SetActive(false);
        }
    }

    /// <summary>
    /// Has no guard, but gainMoreGold checks its flag after the wait, so the tab still appears
    /// once.
    /// </summary>
    public void dummyChestOpened(){
        StartCoroutine(gainMoreGold());
    }

    IEnumerator gainMoreGold(){
        yield return new WaitForSeconds(2f);
         if(!tab_gainmoregold){
            hideAllTabs();
            tab_gainmoregold = true;
            tabGainMoreGold.SetActive(true);
            hover.SetActive(true);
        }
    }

   

    public void tellAboutButtons(){
        if(!tab_aboutbuttons){
            hideAllTabs();
            pointer.SetActive(true);
            tab_aboutbuttons = true;
            tabAboutButtons.SetActive(true);
        }
    }

    public void allowSwordUp(){
        hideAllTabs();
        hover.SetActive(false);
    }

    /// <summary>
    /// The first sword upgrade moves straight to the level-button tab, which also hides the pointer
    /// shown by tellAboutButtons.
    /// </summary>
    public void swordUpforFirstTime(){
        if(!swordUp){
            hideAllTabs();
            hover.SetActive(true);
            swordUp = true;

            tellAboutLvlButton();
        }
    }

     public void tellAboutLvlButton(){
        if(!tab_aboutlvlbutton){
            hideAllTabs();
            pointer.SetActive(false);
            tab_aboutlvlbutton = true;
            tabAboutLvlButton.SetActive(true);
        }
     }

     public void tellAboutLvlSystem(){
        if(!tab_aboutlvlsystem){
            hideAllTabs();
            tab_aboutlvlsystem = true;
            tabAboutLvlSystem.SetActive(true);
        }
     }

     public void letMePlay(){
         if(!tab_lastwords){
            hideAllTabs();
            tab_lastwords = true;
            tabLastWords.SetActive(true);
            hover.SetActive(true);
        }
    }

     /// <summary>
     /// Ends the tutorial. It clears firstTime in HeroVariables and PlayerPrefs, stores marker 1
     /// for the slot machine and re-enables the spawner. It marks every tab except last words, cost
     /// and slots as seen, so those three can still appear.
     /// </summary>
     public void notFirstTime(){
         hideAllTabs();
         variables.GetComponent<HeroVariables>().firstTime = false;
         PlayerPrefs.SetInt("firstTime", 0);
         // for slot machine
         PlayerPrefs.SetInt("marker", 1);
         hover.SetActive(false);
         spawner.SetActive(true);
         tab_greetings = true;
         tab_abouthero = true;
         tab_aboutparty = true;
         tab_aboutgold = true;
         tab_aboutmobs = true;
         tab_aboutchests = true;
         tab_gainmoregold = true;
         tab_aboutbuttons = true;
         tab_aboutsword = true;
         tab_aboutlvlbutton = true;
         tab_aboutlvlsystem = true;
    }
     public void tellAboutCostAndSlots(){
         // The cost tab is skipped while HeroKnight's death flag is set.
         bool death = GameObject.Find("HeroKnight").GetComponent<HeroKnightBehavior>().death;
         if(!tab_aboutcost && !death){
            StartCoroutine(tellAboutCost());
         }
     }
     /// <summary>
     /// Tabs are hidden at once, and the cost tab and its flag follow one second later.
     /// </summary>
     IEnumerator tellAboutCost(){
        hideAllTabs();
        yield return new WaitForSeconds(1f);
        tab_aboutcost = true;
        tabAboutCost.SetActive(true);
        hover.SetActive(true);
     }

     public void tellAboutSlots(){
        if(!tab_aboutslots){
            hideAllTabs();
            tab_aboutslots = true;
            tabAboutSlots.SetActive(true);
        }
     }

     /// <summary>
     /// Sets slot_machine in HeroVariables and PlayerPrefs. If FadeCanvas exists, it saves
     /// LevelDetails' next scene as currentStage and fades to it; an empty name only writes a log
     /// message.
     /// </summary>
     public void proceedToNextLvl(){
        hideAllTabs();
        hover.SetActive(false);
        variables.GetComponent<HeroVariables>().slot_machine = true;
        PlayerPrefs.SetInt("slot_machine", 1);

        GameObject fader = GameObject.Find("FadeCanvas");
        if(fader){
            string nextScene = GameObject.Find("LevelDetails").GetComponent<LevelDetails>().nextSceneName;
            if(nextScene != ""){
                PlayerPrefs.SetString("currentStage", nextScene);
                fader.GetComponent<Fading>().nextLevelName = nextScene;
                fader.GetComponent<Fading>().FadeIn();

            }else{
                 Debug.Log("Please fill nextSceneName value");
            }
        }
     }
    // Update is called once per frame
    void Update()
    {
        /// Find HeroVariables if null
        if(!variables){
            // HeroVariables is looked up each frame until found, and the frame that finds it does
            // nothing else.
            variables = GameObject.Find("HeroVariables");
            return;
        }
        // tab_greetings makes this run once: the spawner is switched off and the greeting is
        // scheduled two seconds out.
        if(variables.GetComponent<HeroVariables>().firstTime && !tab_greetings){
          spawner.SetActive(false);
          tab_greetings = true;
          StartCoroutine(greetings());
        }
    }

}
