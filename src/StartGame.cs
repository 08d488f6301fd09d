/*
 * Menu actions for starting or resuming play. New and continued games let HeroVariables prepare
 * its state, then fade through FadeCanvas's Fading into the stage saved under currentStage. It
 * also fills the options panel's ON and OFF labels from HeroVariables, opens external pages, and
 * replays from one stage back after a death.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StartGame : MonoBehaviour
{
    public GameObject variables;
    public GameObject optionsPannel;
    public GameObject soundBtnText;
    public GameObject fxBtnText;


    void Awake(){
        variables = GameObject.Find("HeroVariables");
    }
    
    public void MoreGames() {
          Application.OpenURL("http://more-games.example/MoreGames");
    }

    public void LikeUs(){
         Application.OpenURL("http://www.facebook.com/ExampleGamesPage");
    }

    public void StartNewGame() {
        variables.GetComponent<HeroVariables>().StartNewGame();
        manageScenes();
    }

    public void ShowOptions(){
        optionsPannel.active = true;
         // playButtonSfx is called once for each setting that is on.
         if(variables.GetComponent<HeroVariables>().soundActive){
            variables.GetComponent<HeroVariables>().playButtonSfx();
           soundBtnText.GetComponent<Text>().text = "ON";
        }else{
           soundBtnText.GetComponent<Text>().text = "OFF";
        }
        if(variables.GetComponent<HeroVariables>().fxActive){
            variables.GetComponent<HeroVariables>().playButtonSfx();
            fxBtnText.GetComponent<Text>().text = "ON";
        }else{
            fxBtnText.GetComponent<Text>().text = "OFF";
        }
    }

     public void proceedToLVLOne(){
            GameObject fader = GameObject.Find("FadeCanvas");
            if(fader){
                fader.GetComponent<Fading>().nextLevelName = "scene_1";
                fader.GetComponent<Fading>().FadeIn();
            }
    }

    /// Go to Main Page if pressed at endless gameOver 
    public void proceedToMain() {
         Application.LoadLevel("scene_enter_double");
    }

    public void ContinueGame() {
        variables.GetComponent<HeroVariables>().ContinueGame();
        manageScenes();
    }
    /// <summary>
    /// Does nothing when no stage has been saved. Otherwise it sets nextLevelName before FadeIn,
    /// because the fade loads that name when it completes. If the panel is missing, there is no
    /// fade and no load.
    /// </summary>
    private void manageScenes(){
        string currentStage = PlayerPrefs.GetString("currentStage");
        if(currentStage != ""){
            GameObject.Find("FadeCanvas").GetComponent<Fading>().nextLevelName = currentStage;
            GameObject panel = GameObject.Find("FadeCanvas").GetComponent<Fading>().panel;
            if(panel){
              panel.active = true;
              GameObject.Find("FadeCanvas").GetComponent<Fading>().FadeIn();
            }
        }
    }
    /// <summary>
    /// Clears the three hero sp values and reloads the saved state. Past stage 1, it steps back one
    /// stage and three dungeon levels; for example, stageNum 4 and dungeonLvl 12 become 3 and 9,
    /// and scene_3 loads. At stage 1 nothing is reduced and scene_1 loads.
    /// </summary>
    public void ContinueAfterDeath(){
        PlayerPrefs.SetInt("knightSp", 0);
        PlayerPrefs.SetInt("archerSp", 0);
        PlayerPrefs.SetInt("mageSp", 0);
        variables.GetComponent<HeroVariables>().ContinueGame();
        int replayStage = PlayerPrefs.GetInt("stageNum");
        if(replayStage > 1){
            replayStage--;
            int current = PlayerPrefs.GetInt("stageNum");
            PlayerPrefs.SetInt("stageNum", (current-1));
            int currentDungeon = PlayerPrefs.GetInt("dungeonLvl");
            PlayerPrefs.SetInt("dungeonLvl", (currentDungeon-3));
        }
        GameObject.Find("FadeCanvas").GetComponent<Fading>().nextLevelName = "scene_"+replayStage;
        GameObject panel = GameObject.Find("FadeCanvas").GetComponent<Fading>().panel;
        if(panel){
          panel.active = true;
          GameObject.Find("FadeCanvas").GetComponent<Fading>().FadeIn();
        }
    }

}
