/*
 * When ColObject enters, plays the sand particles and their audio at once. After Delay seconds it
 * sends the sand worm's Animator into "JumpOutSeq".
 */
using UnityEngine;
using System.Collections;

public class TriggerForSandWorm : MonoBehaviour {
	
	public GameObject SandParticle;
	public GameObject SandWorm;
	private Animator anim;
	public float Delay = 3.0f;
	public string ColObject= "Rima";
	// Use this for initialization
	void Start () {
	 anim = SandWorm.GetComponent<Animator>();
	}
	
	void OnTriggerEnter2D (Collider2D col) {
		
		if (col.gameObject.name == ColObject)
		{
			SandParticle.GetComponent<ParticleSystem>().Play ();
			
			// The AudioSource is found on the particle object or a parent. It restarts only if it
			// is not already playing.
			if (SandParticle.GetComponentInParent<AudioSource>() != null)
			if(!SandParticle.GetComponentInParent<AudioSource>().isPlaying)
			SandParticle.GetComponentInParent<AudioSource>().Play ();
			StartCoroutine (Wait ());
		}
		
		
	}
	
	IEnumerator Wait()
	{
		yield return new WaitForSeconds (Delay);
		// Layer 0 is checked so that a worm already in "JumpOutSeq" is not restarted from the
		// beginning.
		if(!(anim.GetCurrentAnimatorStateInfo(0).IsName("JumpOutSeq")))
		anim.Play ("JumpOutSeq");
	}
}
