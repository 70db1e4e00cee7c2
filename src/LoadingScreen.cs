/*
 * Starts an asynchronous load of levelToLoad on the first Update and records its progress as a
 * 0–100 integer. It plays the camera's fade animation once that progress passes 80.
 */
using UnityEngine;

using System.Collections;

using UnityEngine.SceneManagement;



public class LoadingScreen : MonoBehaviour {



    public string levelToLoad;

    bool CamFadeBlackFadeIn = true;



    int LoadProgress;



    Animation MCam;



    bool StartCo = true;



    void Start()

    {

        MCam = Camera.main.GetComponent<Animation>();

    }



    void Update()

    {



        if (StartCo)

        {

            StartCoroutine(Loading(levelToLoad));

            StartCo = false;

        }



        // The flag keeps the fade to one play.
        if (LoadProgress > 80 && CamFadeBlackFadeIn)

        {

            MCam.Play("CamFadeInLoadingScreen");

            CamFadeBlackFadeIn = false;

        }



    }



    IEnumerator Loading(string Level)

    {

        AsyncOperation async = SceneManager.LoadSceneAsync(Level);



        while (!async.isDone)

        {

            // A progress of 0.85 becomes 85, which triggers the fade.
            LoadProgress = (int)(async.progress * 100);



            yield return null;

        }

    }



}
