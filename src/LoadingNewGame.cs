/*
 * Waits seven seconds on a loading screen, then loads IntroScene asynchronously and records its
 * progress as a whole percentage each frame. Update starts the wait once, and plays the camera's
 * fade animation once when progress passes 80.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

public class LoadingNewGame : MonoBehaviour
{
    enum Fade { In, Out };
    int LoadProgress;
    private Animation MCam;
    private bool CamFadeBlackFadeIn = true;
    private bool StartCo = true;

    // Start is called before the first frame update
    void Start()
    {
        AudioListener.volume = 1;
        MCam = Camera.main.GetComponent<Animation>();
    }

    // Update is called once per frame
    void Update()
    {
        if (StartCo == true)
        {
            StartCoroutine(WaitLoading());
            StartCo = false;
        } 

        if(LoadProgress > 80 && CamFadeBlackFadeIn == true)
        {
            MCam.Play("CamFadeInLoadingScreen");
            CamFadeBlackFadeIn = false;
        }
    }

    IEnumerator LoadNewGame()
    {
        AsyncOperation async = SceneManager.LoadSceneAsync("IntroScene");

        while (!async.isDone)
        {
            // progress runs from 0 to 1, so 0.85 becomes 85, which crosses the 80 threshold
            // checked in Update.
            LoadProgress = (int)(async.progress * 100);
            yield return null;
        }
    }

    IEnumerator WaitLoading()
    {
        yield return new WaitForSeconds(7);
        StartCoroutine(LoadNewGame());
    }
}
