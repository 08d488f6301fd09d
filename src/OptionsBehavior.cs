/*
 * Drives the options panel. It flips the sound and effects flags on HeroVariables and writes ON or
 * OFF onto the matching button labels. It can also hide the panel or start a new game through
 * HeroVariables. playButtonSfx is called only when a flag goes from on to off, and before that
 * flag is cleared.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class OptionsBehavior : MonoBehaviour
{
  public GameObject variables;
  public GameObject optionsPannel;
  public GameObject soundBtnText;
  public GameObject fxBtnText;


  /// <summary>
  /// Awake replaces any variables reference set in the Inspector with the object named
  /// HeroVariables.
  /// </summary>
  void Awake(){
    variables = GameObject.Find("HeroVariables");
  }



  public void ToggleSound(){
    bool sound = variables.GetComponent<HeroVariables>().soundActive;

    if(sound){
      variables.GetComponent<HeroVariables>().playButtonSfx();
        variables.GetComponent<HeroVariables>().soundActive = false;
        soundBtnText.GetComponent<Text>().text = "OFF";
    }else if(!sound){
      variables.GetComponent<HeroVariables>().soundActive = true;
        soundBtnText.GetComponent<Text>().text = "ON";
    }
  }

  public void ToggleFx(){
    bool fx = variables.GetComponent<HeroVariables>().fxActive;

    if(fx){
      variables.GetComponent<HeroVariables>().playButtonSfx();
        variables.GetComponent<HeroVariables>().fxActive = false;
        fxBtnText.GetComponent<Text>().text = "OFF";
    }else{
      variables.GetComponent<HeroVariables>().fxActive = true;
        fxBtnText.GetComponent<Text>().text = "ON";
    }
  }

  public void HideOptions(){
    variables.GetComponent<HeroVariables>().playButtonSfx();
    optionsPannel.active = false;
  }

  public void StartNewGame() {
        variables.GetComponent<HeroVariables>().StartNewGame();
        optionsPannel.active = false;
    }
}  ////// END CLASS
