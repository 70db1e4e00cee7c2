/*
 * When "Rima" enters this 2D trigger, it removes the trigger, plays the main camera's "EarthQueck"
 * animation, enables StoneInstantiator and plays its sound and WoodBodyAudio's sound.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class TrigerEarthQueck: MonoBehaviour{
public GameObject StoneInstantiator;
public GameObject WoodBodyAudio;
void OnTriggerEnter2D(Collider2D col){
        if(col.gameObject.name == "Rima"){
          Destroy(gameObject);
          Camera.main.GetComponent<Animation>().Play("EarthQueck");
          this.StoneInstantiator.SetActive(true);
          this.StoneInstantiator.GetComponent<AudioSource>().Play();
         WoodBodyAudio.GetComponent<AudioSource>().Play();
        }
}
}
