/*
 * Shows a rewarded video ad with the game frozen by Time.timeScale 0, and restores the time scale
 * to 1 on every result, whether finished, skipped or failed, with no reward or music handling.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class unityStandaloneAds : MonoBehaviour {

    public void ShowRewardedAd()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            // Time is frozen only once an ad is ready, so a failed readiness check leaves the game
            // running.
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
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                
                Time.timeScale = 1;
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                
                Time.timeScale = 1;
                break;
        }
    }


    void Awake()
    {

    }
}
