/*
 * Two seconds after starting, loads the scene named in LevelName through LevelManager's
 * Loading-scene path.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

 

public class LevelManagerTest : MonoBehaviour

{

    public string LevelName = string.Empty;

    // Use this for initialization

    void Start ()

{

                Invoke("TestLoad", 2);

    }

   

    void TestLoad() {

                LevelManager.Load(LevelName);

    }

}
