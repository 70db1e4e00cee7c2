/*
 * Shows a rewarded video through Unity Ads and, when the viewer finishes it, adds health to the
 * hero based on the difficulty setting. ShowRewardedAd either starts the ad or shows a failure
 * message. The ad service later calls HandleShowResult, which shows a success, skipped or failure
 * message. WaitDeactive hides all three messages after four real seconds.
 */
using System.Collections.Generic;
using UnityEngine.Advertisements;
using System.Collections;
using UnityEngine;

public class RewardedAds : MonoBehaviour
{
    public GameObject SuccesMessege;
    public GameObject FailedMessege;
    public GameObject FullMessege;
    public bool isConnected;
    public bool AdDone;

    public void ShowRewardedAd()
    {
        // AdDone marks whether Show was called this time, so an ad that is not ready, with nothing
        // showing, falls through to the failure message.
        AdDone = false;
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
            AdDone = true;
        } 

        if(Advertisement.isShowing == false && AdDone == false)
        {
            FailedMessege.SetActive(true);
            StartCoroutine("WaitDeactive");
        }
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                if (GameObject.Find("Rima") != null && GameObject.Find("Rima").GetComponent<RimaHealth>() != null)
                {
                    // Finished adds 20, 15 or 10 health for Easy, Normal or Hard. Any other
                    // Difficulty string adds nothing but still shows the success message. All of
                    // this is skipped if no Rima object with a RimaHealth exists.
                    if (GameControl.control.Difficulty == "Easy")
                    {
                        GameObject.Find("Rima").GetComponent<RimaHealth>().currentHealth = GameObject.Find("Rima").
                            GetComponent<RimaHealth>().currentHealth + 20;
                    }
                    if (GameControl.control.Difficulty == "Normal")
                    {
                        GameObject.Find("Rima").GetComponent<RimaHealth>().currentHealth = GameObject.Find("Rima").
                            GetComponent<RimaHealth>().currentHealth + 15;
                    }
                    if (GameControl.control.Difficulty == "Hard")
                    {
                        GameObject.Find("Rima").GetComponent<RimaHealth>().currentHealth = GameObject.Find("Rima").
                            GetComponent<RimaHealth>().currentHealth + 10;
                    }
                    // Turning the message off then on restarts it even if it is already showing;
                    // restarting the name-started WaitDeactive gives the message a fresh four
                    // seconds.
                    SuccesMessege.SetActive(false);
                    SuccesMessege.SetActive(true);
                    StopCoroutine("WaitDeactive");
                    StartCoroutine("WaitDeactive");
                }
                break;
            case ShowResult.Skipped:
                FullMessege.SetActive(false);
                FullMessege.SetActive(true);
                StopCoroutine("WaitDeactive");
                StartCoroutine("WaitDeactive");
                break;
            case ShowResult.Failed:
                FailedMessege.SetActive(false);
                FailedMessege.SetActive(true);
                StopCoroutine("WaitDeactive");
                StartCoroutine("WaitDeactive");
                break;
        }
    }

    IEnumerator WaitDeactive()
    {
        // Real time keeps this timer running while the game is paused with Time.timeScale at 0.
        yield return new WaitForSecondsRealtime(4f);
        SuccesMessege.SetActive(false);
        FailedMessege.SetActive(false);
        FullMessege.SetActive(false);
    }
}
