using UnityEngine;
using UnityEngine.SceneManagement;

public class DungeonBehavior : MonoBehaviour
{
    int startingMobLvl = 0;
    int defaultLvl = 4;
    
    // Start is called before the first frame update
    void Start()
    {
        string sceneName = SceneManager.GetActiveScene().name;
        // Saved so Continue reopens this scene.
        PlayerPrefs.SetString("currentStage", sceneName);
        // The starting mob level is 4 per stage, e.g. stageNum 2 gives 8; both the pref and
        // HeroVariables get it.
        startingMobLvl = PlayerPrefs.GetInt("stageNum") * defaultLvl;
        PlayerPrefs.SetInt("mobLvl", startingMobLvl);
        GameObject.Find("HeroVariables").GetComponent<HeroVariables>().mobLvl = startingMobLvl;
    }

    // Update is called once per frame
    void Update()
    {
    }
}
