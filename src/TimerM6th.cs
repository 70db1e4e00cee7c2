/*
 * When an object named ColObject enters this 2D trigger, it toggles two optional objects at once,
 * then after Delay seconds hands this object's Rigidbody2D to physics, plays its sound and shows
 * ParticleS.
 */
using System.Xml.Serialization;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class TimerM6th : MonoBehaviour {
public GameObject ParticleS;
private AudioSource GoAudio;
public float Delay;
public GameObject GoToBeActive;
public GameObject GoToDeActive;
public string ColObject = string.Empty;
private void OnTriggerEnter2D(Collider2D col){
if (col.gameObject.name == ColObject) {
StartCoroutine(Wait());
if (GoToBeActive != null) {
GoToBeActive.SetActive (true);
        }
        if (GoToDeActive != null) {
        GoToDeActive.SetActive (false);
        }
    }
}
IEnumerator Wait(){
yield return new WaitForSeconds(Delay);
        gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
        // The 5 seconds count from the end of the wait, so with Delay 2 the object is gone about 7
        // seconds after contact.
        Destroy(gameObject, 5);
        if(gameObject.GetComponent<AudioSource>() != null && !gameObject.GetComponent<AudioSource>().isPlaying){
            gameObject.GetComponent<AudioSource>().Play();
        }
        if(ParticleS != null){
       ParticleS.SetActive (true);
       }
}
}
