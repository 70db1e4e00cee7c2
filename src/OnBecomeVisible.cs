/*
 * Enables this object's Animator, its legacy Animation, or both, only while its renderer is
 * visible. AnimatorBool and AnimationBool decide in Start which components are fetched, and later
 * which are toggled.
 */
using UnityEngine;

public class OnBecomeVisible : MonoBehaviour {
    Animator anim;
    Animation anime;
    public bool AnimationBool;
    public bool AnimatorBool=true;
    void Start()
    {
     if (AnimatorBool)
        {
            anim = gameObject.GetComponent<Animator>();
        }
     if (AnimationBool)
        {
            anime = gameObject.GetComponent<Animation>();
        }
    }
    void OnBecameVisible()
    {
        if (AnimatorBool)
        {
            anim.enabled = true;
        }
        if (AnimationBool)
        {
            anime.enabled = true;
        }
    }
    void OnBecameInvisible()
        {
        if (AnimatorBool)
        {
            anim.enabled = false;
        }
        if (AnimationBool)
        {
            anime.enabled = false;
        }
    }
}
