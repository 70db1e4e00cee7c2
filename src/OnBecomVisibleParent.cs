/*
 * Pauses Parent's animation and hides the PS object while this renderer is off screen, and resumes
 * both when it becomes visible again. A null Parent or PS is skipped.
 */
using UnityEngine;

public class OnBecomVisibleParent : MonoBehaviour {
    public GameObject Parent;
    public GameObject PS;
    /// <summary>
    /// Chooses which component of Parent is used: true means its Animator, false its legacy
    /// Animation. It is read in Start to fetch one of them and again at each visibility change to
    /// choose which to toggle.
    /// </summary>
    public bool AnimatorCom;
    Animation anim;
    Animator animator;
    void Start()
    {
        if (Parent != null)
        { 
            if (!AnimatorCom)
        {
                   anim= Parent.GetComponent<Animation>();
        }
            if (AnimatorCom)
            {
                animator = Parent.GetComponent<Animator>();
            }

        }
    }
    void OnBecameVisible()
    {
        if (Parent != null)
        {
            if (!AnimatorCom)
            {
                anim.enabled = true;
            }
            if (AnimatorCom)
            {
               animator.enabled = true;
            }
        }
        if (PS!=null)
        {
            PS.SetActive(true);
        }
    }
    void OnBecameInvisible()
    {
        if (Parent != null)
        {
            if (!AnimatorCom)
            {
                anim.enabled = false;
            }
            if (AnimatorCom)
            {
                animator.enabled = false;
            }
        }
        if (PS != null)
        {
            PS.SetActive(false);
        }
    }
}
