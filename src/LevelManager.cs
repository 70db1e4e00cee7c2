/*
 * Creates a temporary object that survives scene changes, shows the Loading scene, then loads the
 * requested scene and destroys itself.
 */
using System.Collections;

using UnityEngine;

using UnityEngine.SceneManagement;

 

public class LevelManager : MonoBehaviour

{

    public static void Load(string name)

    {

        GameObject obj = new GameObject("LevelManager");

        LevelManager lm = obj.AddComponent<LevelManager>();

        lm.StartCoroutine(lm.InnerLoad(name));

    }

 

    IEnumerator InnerLoad(string name)

    {

        DontDestroyOnLoad(this.gameObject);

        SceneManager.LoadScene("Loading");

        // Yielding one frame lets the Loading scene take effect before the target scene is
        // requested.
        yield return null;

        SceneManager.LoadScene(name);

        Destroy(this.gameObject);

    }

}
