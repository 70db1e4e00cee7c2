/*
 * Repeatedly fires one reused bullet object while on screen. Becoming visible plays the animation
 * and starts ShootWait1, which shoots after 1.75 s. Each Shoot starts ShootWait2, which restarts
 * ShootWait1 and the animation after 0.5 s, so shots repeat about every 2.25 s. Becoming invisible
 * stops both coroutines and the animation.
 */
using UnityEngine;
using System.Collections;

public class VergaGroundShooter : MonoBehaviour {
	public Transform ShootTrans;
	public float ShootForce;
	public GameObject BulletPrefab;
	public static GameObject Instantiated;

	Vector2 Direction;
	public float ShootAngle;
	public GameObject VergaParent;
	Animation anim;
	public bool ShootLeft = true;
	public ParticleSystem ShootPS;
	PauseMenu pauseMenu;
	CircleCollider2D CirSB;//bulletun ceemberi
	Rigidbody2D BulletBody;
	SpiderBullet spiderBullet;
	AudioSource BulletAudio;

	void Awake(){
		BulletAudio = BulletPrefab.GetComponent<AudioSource> ();
		BulletBody = BulletPrefab.GetComponent<Rigidbody2D>();//bulletun rigid body si
		CirSB = BulletPrefab.GetComponent<CircleCollider2D>();//bullet un ceemberi
		spiderBullet = BulletPrefab.GetComponent<SpiderBullet>();
		pauseMenu = GameObject.Find ("PuaseCanvas").GetComponent<PauseMenu> ();
		anim = VergaParent.GetComponent<Animation> ();
	}

	void Shoot(){

		if (ShootLeft) {
			Direction = Quaternion.AngleAxis (ShootAngle, Vector3.forward) * Vector3.left;
		
		}
		if (!ShootLeft) {
			Direction = Quaternion.AngleAxis (-ShootAngle, Vector3.forward) * Vector3.right;
		}




		ShootPS.Play ();
		// The bullet object is reused rather than instantiated. Its physics and collider are
		// re-enabled, and it is moved to ShootTrans with zero velocity, so earlier motion does not
		// add to the new force.
		BulletBody.isKinematic = false;
		BulletBody.simulated = true;
		BulletPrefab.transform.position = ShootTrans.position;
		BulletBody.velocity = Vector2.zero;
		spiderBullet.BulletSmoke.Play ();
		CirSB.enabled = true;
		BulletAudio.Play ();
		BulletBody.AddForce (-Direction * ShootForce);
		StartCoroutine ("ShootWait2");

	}

	void OnBecameVisible(){
		ShootPS.gameObject.SetActive (true);
		StartCoroutine ("ShootWait1");
		anim.enabled = true;
		anim.Play ("VergaGroundShooter");
	}
	IEnumerator ShootWait1(){
		while (pauseMenu.IsPuased) {
			yield return null;
		}
		yield return new WaitForSeconds (1.75f);
		Shoot ();
	}

	void OnBecameInvisible(){
		ShootPS.gameObject.SetActive (false);
		// Both coroutines were started by name, which lets StopCoroutine with a string stop them
		// here.
		StopCoroutine ("ShootWait2");
		StopCoroutine ("ShootWait1");
		anim.enabled = false;
		anim.Stop ("VergaGroundShooter");
	}

	IEnumerator ShootWait2(){
		while (pauseMenu.IsPuased) {
			yield return null;
		}
		yield return new WaitForSeconds (0.5f);
		StartCoroutine ("ShootWait1");
		anim.Play ("VergaGroundShooter");
	}
	
		
	}
