/*
 * When the object named ColObject enters or leaves this 2D trigger, it queues a camera animation,
 * plays this object's sound and animation, enables up to two follow-up objects with optional
 * sounds, and hides GoDeactive. Enter and exit run almost the same steps, each gated by its own
 * flag, and either can disable the collider and destroy the object after 20 seconds so it fires
 * once. Start must run first, because both handlers use the components it caches.
 */
using System.Xml.Serialization;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class TriggerAfterUnderCave : MonoBehaviour {
public string CamAnim = string.Empty;
public string CamAnimExit = string.Empty;
public string ThisAnim = string.Empty;
/// <summary>
/// When true, TCam must be assigned, since Start reads its Animation and both handlers queue clips
/// on it.
/// </summary>
public bool TCamActive = true;
public GameObject TriggerForActivating;
private AudioSource TriggerForActivatingAudio;
public bool ActiveSound = false;
public GameObject TriggerForActivating1;
private AudioSource TriggerForActivatingAudio1;
public bool ActiveSound1 = false;
public GameObject GoDeactive;
public Camera TCam;
private Animation TCamAnim;
public bool OnEnterBool = true;
public bool EarthQuakes = false;
/// <summary>
/// True stops ThisAnim from playing on both enter and exit.
/// </summary>
public bool WithAnim = false;
public bool ColliderOnEnter = true;
private BoxCollider2D BoxCol;
public string ColObject = "Rima";
private AudioSource ThisAudio;
private Animation ThisAnimation;
public bool OnExitBool = false;
public bool ColliderOnExit = false;
 /// <summary>
 /// When true, the collider and object are kept. It also blocks enabling TriggerForActivating on
 /// enter and hiding GoDeactive on exit.
 /// </summary>
 public bool DontLoseBC;
     void Start()
    {
        if (TCamActive)
        {
            TCamAnim = TCam.GetComponent<Animation>();
        }
        BoxCol = GetComponent<BoxCollider2D>();
        ThisAudio = GetComponent<AudioSource>();
        ThisAnimation = GetComponent<Animation>();

        if (TriggerForActivating1 != null)
        {
            TriggerForActivatingAudio1 = TriggerForActivating1.GetComponent<AudioSource>();
        }
        if (TriggerForActivating != null)
        {
            TriggerForActivatingAudio = TriggerForActivating.GetComponent<AudioSource>();
        }     
    } 

	void OnTriggerEnter2D (Collider2D	col) {
     if (col.gameObject.name == ColObject && OnEnterBool)
        {
            if (ColliderOnEnter && !DontLoseBC)
            {
                BoxCol.enabled = false;
                // The collider goes off now so the trigger cannot fire again during the 20 seconds
                // before removal.
                Destroy(this.gameObject, 20);
            }
            if (TCamActive)
            {
                // The clip is queued, so it starts after the camera's current animations finish
                // and fades in over 0.3 seconds.
                TCamAnim.CrossFadeQueued(CamAnim, 0.3f);
            }
            if (ThisAudio != null)
            {
                ThisAudio.Play();
            }
             if (TriggerForActivating != null && !DontLoseBC)
            {
                TriggerForActivating.SetActive(true);
                if (ActiveSound && TriggerForActivatingAudio != null)
                {
                    TriggerForActivatingAudio.Play();
                }
            }
             if (ThisAnimation != null & !WithAnim)
            {
                ThisAnimation.Play(ThisAnim);
            }
            if (TriggerForActivating1 != null)
            {
                // This is not gated by DontLoseBC, so the second object is enabled on every
                // matching entry.
                TriggerForActivating1.SetActive(true);
                if (ActiveSound1 && TriggerForActivatingAudio1 != null)
                {
                    TriggerForActivatingAudio1.Play();
                }
            }
            if (GoDeactive != null)
            {
                GoDeactive.SetActive(false);
            }
        }
    }
 void OnTriggerExit2D (Collider2D	col) {
     if (col.gameObject.name == ColObject && OnExitBool)
        {
            if (ColliderOnExit && !DontLoseBC)
            {
                BoxCol.enabled = false;
                Destroy(this.gameObject, 20);
            }
            if (TCamActive)
            {
                TCamAnim.CrossFadeQueued(CamAnimExit, 0.3f);
            }
            if (ThisAudio != null)
            {
                ThisAudio.Play();
            }
             // Unlike on enter, this runs even when DontLoseBC is set.
             if (TriggerForActivating != null)
            {
                TriggerForActivating.SetActive(true);
                if (ActiveSound && TriggerForActivatingAudio != null)
                {
                    TriggerForActivatingAudio.Play();
                }
            }
             if (ThisAnimation != null & !WithAnim)
            {
                ThisAnimation.Play(ThisAnim);
            }
            if (TriggerForActivating1 != null)
            {
                TriggerForActivating1.SetActive(true);
                if (ActiveSound1 && TriggerForActivatingAudio1 != null)
                {
                    TriggerForActivatingAudio1.Play();
                }
            }
            // Here DontLoseBC keeps GoDeactive visible, while on enter it is hidden regardless.
            if (GoDeactive != null && !DontLoseBC)
            {
                GoDeactive.SetActive(false);
            }
        }
    }
}
