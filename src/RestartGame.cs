/*
 * Shows the restart and quit buttons while hiding MobileGUI, and loads fixed scenes to restart or
 * return to the main menu. While the buttons are showing, pressing R also restarts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class RestartGame : MonoBehaviour
{
    public GameObject buttons;

    public void showButtons(){
        buttons.SetActive(true);
        GameObject.Find("MobileGUI").active = false;
    }

    public void restartGame() {
        Application.LoadLevel("Scene_enter_restart");
    }

    public void quitToMain() {
        Application.LoadLevel("Scene_enter_double");
    }

    void Update() {
        if(buttons.active){
                if(Input.GetKeyDown("r")) {
                Application.LoadLevel("Scene_enter_restart");
            }
        }
        
    }
}
