/*
 * Runs an enemy that burrows toward Rima's x position, surfaces, fires one reused bullet object
 * and can be hurt for a short window, then repeats until its health reaches zero. Update handles
 * the per-frame work: toggling the health component, the one-time death sequence, firing when
 * Shooting is set, and sliding underground while Attack is set. The timing comes from chained
 * coroutines: WaitAttack starts Shoot, WaitHurtalbe and WaitCam1, and WaitCam1 leads through
 * WaitCam2 to WaitAttackTrue, which sets Attack and Enter again. OnEnterGuggyDetection sets
 * Detected, Attack and Enter from outside, and every coroutine first waits while the game is
 * paused.
 */
using UnityEngine;
using System.Collections;

public class CreatureUnderGround : MonoBehaviour {
	public GameObject EnemyModel;
	Animator EnemyModelAnim;
	public Transform Rima;
	public bool Detected;
	public bool Attack;
	public GameObject CreatureBullet;
	public Transform BulletPos;
	public static GameObject Instantiated;
	public float ShootForce = 500f;
	RimaMovement rimaMovement;
	public float DelayAttack = 2f;
	public bool Enter;
	public GameObject BreakPoint;
	AbstacleHealth Health;
	Animation Cam;
	public bool Death;
	bool Shooting;
	public GameObject GuggyGParticle;
	ParticleSystem GP;
	public Transform StartingPoint;
	public GameObject GuggyUnder;
	public GameObject GuggyComesUp;
	public GameObject GuggyDeath;
	public bool Hurtable;
	public GameObject HuvaEnergy;
	SpiderBullet spiderBullet;
	CircleCollider2D CirSB;
	PauseMenu pauseMenu;
	Rigidbody2D BulletBody;
	HuvaEnergy huvaEnergy;
	CircleCollider2D HECir;
	Rigidbody2D HEBody;




void Awake () {
		HEBody = HuvaEnergy.GetComponent<Rigidbody2D> ();
		HECir = HuvaEnergy.GetComponent<CircleCollider2D> ();
		huvaEnergy = HuvaEnergy.GetComponent<HuvaEnergy> ();
		BulletBody = CreatureBullet.GetComponent<Rigidbody2D>();//bulletun rigid body si
		CirSB = CreatureBullet.GetComponent<CircleCollider2D>();
		spiderBullet = CreatureBullet.GetComponent<SpiderBullet>();
		pauseMenu = GameObject.Find ("PuaseCanvas").GetComponent<PauseMenu> ();

		EnemyModelAnim = EnemyModel.GetComponent<Animator>();

		GP = GuggyGParticle.GetComponent<ParticleSystem>();

		rimaMovement = Rima.GetComponent<RimaMovement>();


		// Rima's box collider passes through this creature's box collider instead of blocking it.
		Physics2D.IgnoreCollision (Rima.GetComponent<BoxCollider2D>(), GetComponent<BoxCollider2D>());
		Cam = Camera.main.GetComponent<Animation> ();

		// Stores the spawn position in StartingPoint, which OnEnterGuggyDetection uses to move the
		// holder back when it goes off screen.
		StartingPoint.position = gameObject.transform.position;

		Health = BreakPoint.GetComponent<AbstacleHealth> ();

	}
	

void Update () {
		// The health component runs while Hurtable is set; after death it stays enabled, because
		// the disabling branch also requires !Death.
		if (Hurtable) {
			Health.enabled = true;
		}
		if (!Hurtable && !Death) {
			Health.enabled = false;
		}


		// Setting Death inside this branch makes it run once. It stops the attack cycle, swaps in
		// the death visuals and drops the HuvaEnergy object at the muzzle as a dynamic body.
		// Shootable is cleared unless RimaMovement has another enemy flagged.
		if (Health.currentHealth <= 0 && !Death) {
			rimaMovement.SearchForEnemy = true;
			if (!rimaMovement.AnotherEnemy) {
				rimaMovement.Shootable = false;
			}
			GuggyDeath.SetActive (true);
			GuggyUnder.SetActive (false);
			GuggyComesUp.SetActive (false);
			StopCoroutine ("WaitAttack");
			Death = true;
			EnemyModelAnim.CrossFade("CreatureDeath", 0.07f);
			StartCoroutine(WaitCamShake());
			HuvaEnergy.SetActive (true);
			HEBody.isKinematic = false;
			HuvaEnergy.transform.position = BulletPos.position;
			huvaEnergy.StartCoroutine ("Wait");
			HECir.enabled = true;
		}


		// Direction points from Rima to the muzzle, so the force along -Direction sends the bullet
		// toward Rima at 1.5 times ShootForce.
		Vector3 Direction = (BulletPos.transform.position - Rima.position).normalized;
			// Shooting is a one-shot flag set by Shoot(), and clearing it at once gives one bullet
			// per surfacing. Zeroing the velocity before AddForce keeps earlier motion from adding
			// to the new shot.
			if (Shooting && !Death && rimaMovement.Playable && Detected) {
				Shooting = false;
				BulletBody.isKinematic = false;
				BulletBody.simulated = true;
				CreatureBullet.transform.position = BulletPos.position;
				BulletBody.velocity = Vector2.zero;
				spiderBullet.BulletSmoke.Play ();
				CirSB.enabled = true;
			BulletBody.AddForce (-Direction * ShootForce * 1.5f);

			}


		// The target keeps this object's own y and z and takes only Rima's x, so the creature
		// slides sideways under the ground. At 60 fps each frame covers about 2.3/60, or 3.8%, of
		// the remaining gap.
		Vector3 RimaPos = new Vector3 (Rima.position.x, gameObject.transform.position.y, gameObject.transform.position.z);

			if (!Death && Attack && rimaMovement.Playable && Detected) {
				GP.Play ();
				EnemyModel.SetActive (false);
				gameObject.transform.position = Vector3.Lerp (gameObject.transform.position, RimaPos, Time.deltaTime * 2.3f);
				GuggyUnder.SetActive (true);
				GuggyComesUp.SetActive (false);

				// Enter makes the slide restart WaitAttack once per attack phase instead of every
				// frame.
				if (Enter) {
				StopCoroutine ("WaitAttack");
					StartCoroutine ("WaitAttack");
					Enter = false;
				}
			}

	}
	/// <summary>
	/// After DelayAttack seconds, if still alive and detected, the creature surfaces. Clearing
	/// Attack stops the slide in Update.
	/// </summary>
	IEnumerator WaitAttack(){
		while (pauseMenu.IsPuased) {
			yield return null;
		}
		yield return new WaitForSeconds (DelayAttack);

	if (!Death && Detected) {
		EnemyModel.SetActive (true);
		GuggyUnder.SetActive (false);
		GuggyComesUp.SetActive (true);
		Attack = false;
			GP.Stop ();
			EnemyModelAnim.Play ("AttackComesUpUnderGround");

		Hurtable = true;

		StartCoroutine(Shoot());
		StartCoroutine(WaitCam1());

		if (!Death) {
			StartCoroutine (WaitHurtalbe ());
		}

	}
		
	}
	/// <summary>
	/// Shooting is picked up by Update on a following frame, and only while Rima is playable and
	/// the creature is detected.
	/// </summary>
	IEnumerator Shoot(){
		while (pauseMenu.IsPuased) {
			yield return null;
		}
		yield return new WaitForSeconds (0.86f);
		if (!Death) {
			Shooting = true;
		}
	}
	/// <summary>
	/// The camera shakes only if it is playing CamIdle, so a shake already in progress is not
	/// restarted.
	/// </summary>
	IEnumerator WaitCam1(){
		while (pauseMenu.IsPuased) {
			yield return null;
		}
		yield return new WaitForSeconds (0.366f);
		if (!Death && Detected) {
			if (Cam.IsPlaying ("CamIdle")) {
				Cam.Play ("CamShake1");
			}
			StartCoroutine(WaitCam2());
		}

	}
	IEnumerator WaitCam2(){
		while (pauseMenu.IsPuased) {
			yield return null;
		}
		yield return new WaitForSeconds (1.359f);
		if (!Death && Detected) {
			if (Cam.IsPlaying ("CamIdle")) {
				Cam.Play ("CamShake1");
			}
			StartCoroutine(WaitAttackTrue());
		}
	}
	/// <summary>
	/// This reopens the attack phase about 0.366 + 1.359 + 0.8 = 2.525 s after surfacing, which
	/// starts the burrow cycle again through Enter.
	/// </summary>
	IEnumerator WaitAttackTrue(){
		while (pauseMenu.IsPuased) {
			yield return null;
		}
		yield return new WaitForSeconds (0.8f);
		if (!Death && Detected) {
			Attack = true;
			Enter = true;
		}
	}
	IEnumerator WaitCamShake(){
		while (pauseMenu.IsPuased) {
			yield return null;
		}
		yield return new WaitForSeconds (0.75f);
		if (Cam.IsPlaying ("CamIdle")) {
			Cam.Play ("CamShake1");
		}
	}
	/// <summary>
	/// The hurt window closes 1.85 s after surfacing.
	/// </summary>
	IEnumerator WaitHurtalbe(){
		while (pauseMenu.IsPuased) {
			yield return null;
		}
		yield return new WaitForSeconds (1.85f);
		Hurtable = false;
	}
}
