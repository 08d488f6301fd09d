using UnityEngine;
using UnityEngine.UI;

public class CutsceneManager : MonoBehaviour {

    public GameObject cutscene;
    public GameObject dialogGUI;
    public GameObject level;
    public bool showCutscene;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public void hideCutscene() {
        cutscene.SetActive(false);
        dialogGUI.SetActive(false);
        level.SetActive(true);
        showCutscene = false;
    }
}
