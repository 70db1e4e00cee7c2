/*
 * Sets the main camera's background colour, then each GUI pass draws the message in the text
 * colour and restores the previous content colour.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

 

public class LoadUI : MonoBehaviour

{

    public Color backgroundColor = Color.black;

    public Color textColor = Color.blue;

 

    public string message = "Loading...";

 

    void Start()

    {

        Camera.main.backgroundColor = backgroundColor;

    }

 

    void OnGUI()

    {

        Color oldColor = GUI.contentColor;

        GUI.contentColor = textColor;

        int w = 60;

        int h = 20;

        // Integer division; on 1920x1080, x is 900 and y is 520, so the 60x20 label ends at the
        // screen centre.
        float x = Screen.width / 2 - w;

        float y = Screen.height / 2 - h ;

        Rect r = new Rect(x, y, w, h);

        GUI.Label(r, message);

        GUI.contentColor = oldColor;

    }

}
