using UnityEngine;
using System.Collections;

public class EnemyFollowing : MonoBehaviour
{

	public int startingHealth = 100;
	public int currentHealth;
	public Transform Rima; //add player here
	public GameObject EnemyModel; //add 3D model here
	public LayerMask EnemyMask; //enemy layer
	private PlayerMovement RimaMovement;
	private Animator EnemyModelAnim;
	public bool Movement=false;
	private Transform myTrans,tagBlock,tagGround,tagAirBlock;
	private Rigidbody2D myBody;
	private bool Blocked, Ground,AirBlock;
	public float WalkSpeed = 2f;
	public float RunSpeed = 5f;
	public float RunAttackSpeed = 5f;
	private float Speed;
	private bool RunAttack=false;
	public bool jump=false;
	private bool Death=false;
	private bool Hitting=false;
	private bool Detected=false;
	private Animation Cam;
	private bool facingRight = true;
	private bool Enter;
	public float jumpVelocity = 10f;
	public GameObject RoarAudio;
	public GameObject FlipAudio; 
	public GameObject WalkAudio;
	public GameObject DeathAudio;
	public GameObject IdleAttackAudio;
	private bool FlipMovement= true; //block the enemy attack animation and its moving during the flip anim

	
	void Start() {
		currentHealth = startingHealth; //start the enemy health
		EnemyModelAnim = EnemyModel.GetComponent<Animator>();
		RimaMovement = GameObject.Find("Rima").GetComponent<PlayerMovement>();
		tagBlock = GameObject.Find (name+"/Allosaurus_01/BlockedCheck").transform;
		tagGround = GameObject.Find (name+"/Allosaurus_01/GroundCheck").transform;
		tagAirBlock = GameObject.Find (name+"/Allosaurus_01/AirBlockCheck").transform;
		myBody = GetComponent<Rigidbody2D>();
		myTrans = transform;
		Physics2D.IgnoreCollision(Rima.GetComponent<BoxCollider2D>(),GetComponent<BoxCollider2D>()); //avoid conflct between player and enemy
		EnemyModelAnim.enabled = true; //always make sure that the enemy animator is ON so we can see the enemy always
		Cam = Camera.main.GetComponent<Animation>();
	}

	void Update() {
		if (currentHealth <= 0 && Death==false) { //if enemy health down to zero
			DeathAudio.SetActive(true);
			RoarAudio.SetActive(false);
			WalkAudio.SetActive(false);
			FlipAudio.SetActive(false);
			IdleAttackAudio.SetActive(false);
			EnemyModelAnim.SetBool("Attack", false); //enable death animation
			EnemyModelAnim.SetBool("Run", false);
			EnemyModelAnim.SetBool("Walk", false);
			EnemyModelAnim.SetBool("RunAttack", false);
			EnemyModelAnim.SetBool("RunAttack2", false);
			EnemyModelAnim.Play ("Allosaurus_Die");
			EnemyModelAnim.SetBool("Die", true);
			Movement = false; //disable the enemy moving
			FlipMovement = false;
			StartCoroutine (WaitCam ());
			Death = true;

		}
		Ground = Physics2D.Linecast(myTrans.position,tagGround.position,EnemyMask);
		AirBlock = Physics2D.Linecast(myTrans.position,tagAirBlock.position,EnemyMask);
		Blocked = Physics2D.Linecast(myTrans.position,tagBlock.position,EnemyMask); //check if the enemy detect a collider like a ground
		EnemyModelAnim.SetBool("Jump", Blocked);
		if(Blocked == true && myBody.isKinematic == false && Death==false && FlipMovement==true && Hitting==false && Ground==true){ //jump if find a block
			myBody.velocity += jumpVelocity * Vector2.up;
		}
		if (Ground==false && myBody.isKinematic == false && jump==false && Blocked==false) {
			myBody.velocity += jumpVelocity*10 * Vector2.up;
			if (facingRight==false)
			{
				myBody.velocity += jumpVelocity*4* new Vector2(1,0);
			}
			if (facingRight==true)
			{
				myBody.velocity += jumpVelocity*4* new Vector2(-1,0);
			}
			jump=true;
		} if (Ground==true) {
			jump=false;
		}

		if (RimaMovement.enabled == false) { //if the player is die
			FlipAudio.SetActive(false);
			IdleAttackAudio.SetActive(false); 
			RoarAudio.SetActive(true);
			EnemyModelAnim.SetBool ("Attack", false); //make the enemy in Unactive Mode
			EnemyModelAnim.SetBool ("RunAttack2", false);
			EnemyModelAnim.SetBool ("RunAttack", false);
			EnemyModelAnim.SetBool ("Walk", false);
			EnemyModelAnim.SetBool ("Run", false);
			EnemyModelAnim.SetBool ("Attack", false);
		}
		float Zpos = transform.localEulerAngles.z;

		if(Zpos >= 10f && Zpos < 180f){ //to limit the RayCast move up
			transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, 10f);
		}
		if(Zpos > 180f && Zpos <= 350f){ //to limit the RayCast move down
			transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, 350f);
		}
		float playerPosY = Rima.position.y;
		float posY = gameObject.transform.position.y;
		float playerPosX = Rima.position.x;
		float posX = gameObject.transform.position.x;
		if (playerPosX > posX && facingRight == true && Death!=true) {
			FlipLeft();
		} else if (playerPosX < posX && facingRight == false && Death!=true) {
			FlipRight();
		}
		float dist = Vector3.Distance(Rima.position, gameObject.transform.position); //get distance between the player amd the enemy
		if (currentHealth > 0 && Movement == false && dist < 150){ //make the enemy moving on Z axis toword the player depend on the distance 
			Detected = true;
			Movement = true;
			EnemyModelAnim.enabled = true;
		}
		if (currentHealth > 0 && dist > 150) { //disable the enemy moving
			Detected = false;
			Movement = false;
			EnemyModelAnim.enabled = false;
		}
		Vector3 TargetPos = (new Vector3 (Rima.position.x, gameObject.transform.position.y, gameObject.transform.position.z));
		if (dist < 20) { //if the enemy is within this distance from the player stop moving
			Speed = 0f;
		} 
		if (Hitting == true) {
			StartCoroutine (WaitHit ()); //enemy hit by the player shoting
		}
		if (EnemyModelAnim.GetCurrentAnimatorStateInfo(0).IsName("Allosaurus_Idle") || EnemyModelAnim.GetCurrentAnimatorStateInfo(0).IsName("Allosaurus_Attack02")) {
			myBody.isKinematic = true;
			Speed = 0f;
		}
		if (Detected == true && AirBlock==false && RimaMovement.enabled==true) {
			if (Movement == true && FlipMovement==true && Death==false && Hitting==false) { //move the enemy toword the player depend on the behind distance
				gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, TargetPos, Speed * Time.deltaTime);
				if (dist > 35) { //Run attack between this distance between them
					myBody.isKinematic = false;
					if (Enter==false) {
						StartCoroutine (WaitRunAttackTrue()); //to illiminate collider bug when the RunAttack Anim is on 
						Enter=true;
					}

					EnemyModelAnim.SetBool ("Attack", false);
					EnemyModelAnim.SetBool ("RunAttack", false);
					EnemyModelAnim.SetBool ("Walk", false);
					EnemyModelAnim.SetBool ("Run", true);
					Speed = RunSpeed;
					RoarAudio.SetActive (true);
					IdleAttackAudio.SetActive (false);

				} if (dist < 60 && dist > 20 && RimaMovement.hInput == 0) { //Walk attack between this distance between them if the player is idle
					myBody.isKinematic = false;
					EnemyModelAnim.SetBool ("Attack", false);
					EnemyModelAnim.SetBool ("Run", false);
					EnemyModelAnim.SetBool ("Walk", true);
					EnemyModelAnim.SetBool ("RunAttack", false);
					Speed = WalkSpeed;
					RoarAudio.SetActive (true);
					IdleAttackAudio.SetActive (false);


				}
				if (RunAttack==true && dist < 30 && dist > 20 && RimaMovement.hInput!=0) { //Walk attack between this distance between them if the player is running
					myBody.isKinematic = false;
					EnemyModelAnim.SetBool ("Attack", false);
					EnemyModelAnim.SetBool ("Run", false);
					EnemyModelAnim.SetBool ("Walk", false);
					WalkAudio.SetActive (false);
					if (playerPosY < posY) { //play 2 kind of RunAttack depend on the player up or down position from the enemy
						EnemyModelAnim.SetBool ("RunAttack2", false);
						EnemyModelAnim.SetBool ("RunAttack", true);
						RoarAudio.SetActive (true);
						IdleAttackAudio.SetActive (false);

					} if (playerPosY > posY) {
						EnemyModelAnim.SetBool ("RunAttack", false);
						EnemyModelAnim.SetBool ("RunAttack2", true);
						RoarAudio.SetActive (true);
						IdleAttackAudio.SetActive (false);
					}
					Speed = RunAttackSpeed;
					StartCoroutine (WaitRunAttackFalse ()); //to play the RunAttack only once
					
				}
			}

			if (Movement == true && dist <= 20 && RimaMovement.hInput==0 && Death==false && currentHealth>0 && Hitting==false && FlipMovement==true) { //stop moving and play the attack anim when the distance is less then this value and the player idle
				Speed = 0f;
				Movement = false;
				EnemyModelAnim.SetBool ("Attack", true);
				EnemyModelAnim.SetBool ("Run", false);
				EnemyModelAnim.SetBool ("Walk", false);
				EnemyModelAnim.SetBool ("RunAttack", false);
				myBody.isKinematic = true;
				RoarAudio.SetActive (false);
				WalkAudio.SetActive (false);
				IdleAttackAudio.SetActive (true);

			} if ((Movement==false && Hitting==false && (RimaMovement.hInput == 1 || RimaMovement.hInput == -1) && currentHealth>0) || FlipMovement==false) { //disable the attack anim and enable the Movement
				EnemyModelAnim.SetBool ("Attack", false);
				StartCoroutine (WaitMove ()); 
				RoarAudio.SetActive (false);
				WalkAudio.SetActive (false);
				IdleAttackAudio.SetActive (false);
			}
		}
	}

	void OnBecameInvisible() { //destroy the enemy when it's not visibal by the camera
		if (currentHealth <= 0) {
			Destroy(gameObject);		
		}
		RoarAudio.SetActive (false);
		WalkAudio.SetActive (false);
		IdleAttackAudio.SetActive (false);
	}

	void FlipLeft() { //flip the 3D model to the left as the player
		FlipAudio.SetActive (true);
		EnemyModelAnim.SetBool ("Attack", false);
		FlipMovement = false;
		facingRight = false;
		myBody.isKinematic = true;
		EnemyModelAnim.CrossFade ("FlipLeft", 0.1f);
		EnemyModelAnim.SetBool ("Run", false);
		EnemyModelAnim.SetBool ("Walk", false);
		EnemyModelAnim.SetBool ("RunAttack", false);
		EnemyModelAnim.SetBool ("RunAttack2", false);
		StartCoroutine (WaitFlipMove());
		RoarAudio.SetActive (false);
		WalkAudio.SetActive (false);
		IdleAttackAudio.SetActive (false); 

	}
	
	void FlipRight() { //flip the 3D model to the right as the player
		FlipAudio.SetActive (true); 
		EnemyModelAnim.SetBool ("Attack", false);
		FlipMovement = false;
		facingRight = true;
		myBody.isKinematic = true;
		EnemyModelAnim.CrossFade ("FlipRight", 0.1f);
		EnemyModelAnim.SetBool ("Run", false);
		EnemyModelAnim.SetBool ("Walk", false);
		EnemyModelAnim.SetBool ("RunAttack", false);
		EnemyModelAnim.SetBool ("RunAttack2", false);
		StartCoroutine (WaitFlipMove());
		RoarAudio.SetActive (false);
		WalkAudio.SetActive (false);
		IdleAttackAudio.SetActive (false);

	}

	IEnumerator WaitMove() {
		yield return new WaitForSeconds (2);
		if (Hitting==false) {
			myBody.isKinematic = false;
			Movement = true;
		}
	}

	IEnumerator WaitHit() { //stop the enemy movement and attack when it shoted by the player
		yield return new WaitForSeconds (0.3f);
		if (Death==false) {
			EnemyModelAnim.SetBool("Hit", false);
			myBody.isKinematic = false;
			FlipMovement = true;
			Movement = true;
			Hitting=false;
		}
	}

	IEnumerator WaitFlipMove() { //do the same as WaitHit but for the flip anim
		yield return new WaitForSeconds (1.2f);
		if (Death==false) {
			FlipAudio.SetActive (false);
			myBody.isKinematic = false;
			FlipMovement = true;
			EnemyModelAnim.SetBool ("FlipRight", false);
			EnemyModelAnim.SetBool ("FlipLeft", false);
			Speed = WalkSpeed;
		}
	}

	IEnumerator WaitRunAttackFalse() { //stop the enemy RunAttack anim after this time
		yield return new WaitForSeconds (.25f);
		myBody.isKinematic = false;
		Enter = false;
		Speed=WalkSpeed;
		EnemyModelAnim.SetBool ("RunAttack", false);
		RunAttack = false;

	}
	
	IEnumerator WaitRunAttackTrue() { //disable collider bug in that anim
		yield return new WaitForSeconds (4);
		Speed=RunSpeed;
		RunAttack = true;
		myBody.isKinematic = false;
	}

	void OnTriggerEnter2D(Collider2D Col) { //take damage when get shooting anim by the player
		if (Col.gameObject.Equals(PlayerMovement.Instantiated) &&  currentHealth > 0) {
			currentHealth -= 18; //amount of damage take everytime
			PlayerMovement.Instantiated.GetComponent<ParticleSystem>().Play();
			PlayerMovement.Instantiated.GetComponent<Animation>().Play("LightBullet");
			RimaMovement.Completed = false;
			Hitting = true;
			EnemyModelAnim.SetBool ("Hit", true);
			EnemyModelAnim.SetBool ("Run", false);
			EnemyModelAnim.SetBool ("Walk", false);
			EnemyModelAnim.SetBool ("RunAttack", false);
			EnemyModelAnim.SetBool ("RunAttack2", false);
			EnemyModelAnim.SetBool ("Attack", false);
		} if (Col.gameObject.tag == "Enemy") {
			Physics2D.IgnoreCollision(Col.gameObject.GetComponent<BoxCollider2D>(), GetComponent<BoxCollider2D>()); //avoid the Boxcollider conflict between 2 enimes
		}
	}
	IEnumerator WaitCam(){
		yield return new WaitForSeconds (1.25f);
		Cam.Play("CamShake");
	}
}
