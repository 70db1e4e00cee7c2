/*
 * When GameObjectTarget enters this 3D trigger, it arms NextToBeActivated's BoxCollider2D, plays
 * its own sound and ThisAnim, and disables its own collider. After Delay seconds the coroutine
 * reverses both colliders, so the next trigger stays live only for that window.
 */
using System.Xml.Serialization;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class TriggerActiveTimer : MonoBehaviour {
    public GameObject NextToBeActivated;
    public string GameObjectTarget = string.Empty;
    public string ThisAnim = string.Empty;
    /// <summary>
    /// Seconds, 20 by default, before this trigger re-arms and the next one is disarmed.
    /// </summary>
    public float Delay = 20;
    void OnTriggerEnter(Collider col){
		if(col.gameObject.name == GameObjectTarget){
            if(NextToBeActivated != null){
            NextToBeActivated.GetComponent<BoxCollider2D>().enabled = true;
            }
            StartCoroutine(Wait());
            if(this.gameObject.GetComponent<AudioSource>() != null){
            this.GetComponent<AudioSource>().Play();
            }
            if(this.gameObject.GetComponent<Animation>() != null){
            this.gameObject.GetComponent<Animation>().Play(ThisAnim);
            }
           // Stops repeat contacts from starting extra timers until Wait turns the collider back
           // on.
           this.gameObject.GetComponent<BoxCollider>().enabled = false;
        }
    }
    IEnumerator Wait(){
yield return new WaitForSeconds(Delay);
this.gameObject.GetComponent<BoxCollider>().enabled = true;
        if(NextToBeActivated != null){
            NextToBeActivated.GetComponent<BoxCollider2D>().enabled = false;
         }
    }
}
