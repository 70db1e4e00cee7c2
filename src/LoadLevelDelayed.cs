/*
 * Waits Delay seconds after starting, then loads Level. Load creates a fresh unnamed carrier
 * object, and its field writes land before Start runs.
 */
using System.Collections;

using UnityEngine;

using UnityEngine.SceneManagement;

 

public class LoadLevelDelayed : MonoBehaviour

{

    public float Delay = 2f;

    public string Level = string.Empty;

 

    IEnumerator Start()

    {

        yield return new WaitForSeconds(Delay);

        SceneManager.LoadScene(Level);

    }

 

    public static void Load(string aLevel, float aDelay)

    {

        LoadLevelDelayed obj = new GameObject().AddComponent<LoadLevelDelayed>();

        obj.Level = aLevel;

        obj.Delay = aDelay;

    }

}
