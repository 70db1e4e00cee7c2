/*
 * Once the object named "Rima" reaches zero or less health, this switches the object to its idle
 * animation, stops its own audio and plays IdleAudio.
 */
using System.Xml.Serialization;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class TrexIdlePlayer : MonoBehaviour {
private RimaHealth rimaHealth;
public string idleAnim = string.Empty;
public GameObject IdleAudio;
void Start () {
rimaHealth = GameObject.Find("Rima").GetComponent<RimaHealth>();
}
void Update () {
        // Because this checks IdleAudio, it starts again each time that clip ends.
        if(rimaHealth != null && rimaHealth.currentHealth <= 0 && !IdleAudio.GetComponent<AudioSource>().isPlaying){
            gameObject.GetComponent<Animation>().Play(idleAnim);
            gameObject.GetComponent<AudioSource>().Stop();
             IdleAudio.GetComponent<AudioSource>().Play();
        }
}
}
