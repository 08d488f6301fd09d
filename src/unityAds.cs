/*
 * Shows a rewarded video ad and wraps it with game state kept on the HeroVariables object. Before
 * the ad is shown, the game is frozen with Time.timeScale 0, music stops and the ads flag is set.
 * The callback restores the time scale and music on every result but grants the reward only when
 * the ad finished. Update keeps the reward button visible only while an ad is ready.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;


public class unityAds : MonoBehaviour
{

    public GameObject variables;
    public GameObject button;
    

    public void ShowRewardedAd()
    {
        // Nothing happens when no ad is ready; Update hides the button in that case anyway.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            variables.GetComponent<HeroVariables>().ads = true;
            

            variables.GetComponent<HeroVariables>().stopMusic();
            

            Time.timeScale = 0;

            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);

            
        }
    }

    private void HandleShowResult(ShowResult result)
    {

        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");

                

                

                Time.timeScale = 1;

                variables.GetComponent<HeroVariables>().playMusic();

                

                // The reward target is found by object name here rather than through the variables
                // field.
                GameObject.Find("HeroVariables").GetComponent<HeroVariables>().addReward();

                

                break;

            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");

                

                

                Time.timeScale = 1;

                variables.GetComponent<HeroVariables>().playMusic();

                break;

            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");

                
                

                Time.timeScale = 1;

                variables.GetComponent<HeroVariables>().playMusic();

                break;
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (!variables)
        {
            variables = GameObject.Find("HeroVariables");
        }

        if (Advertisement.IsReady("rewardedVideo"))
        {
            button.SetActive(true);
        }
        else
        {
            button.SetActive(false);
        }
    }
}
