using UnityEngine;

public class EnemyMovement : MonoBehaviour
{
	public Transform Rima;
	public Transform CheckPoint; //spawn point will return to it when the player is not detected
	public LayerMask EnemyMask; 	//enemy layer mask
	public GameObject RunAudio;
	public float damping = 1;
	public float lookAheadFactor = 3;
	public float lookAheadReturnSpeed = 0.5f;
	public float lookAheadMoveThreshold = 0.1f;
	public float yPosRestriction = -1000f;
	public bool facingRight = true;
	public float jumpVelocity = 10f;
	private float NextTimeToSearch = 4;
	private float offsetZ; //the Z axis distance from RimaEnemy
	private Vector3 currentVelocity;
	private Vector3 lookAheadPos;
	private Vector3 lastTargetPosition;
	private AudioSource AudioRun;
	
	
	void Start ()
	{
		if (Rima != null) {
			offsetZ = (transform.position - Rima.position).z;//get the Z axis distance from RimaEnemy
			lastTargetPosition = Rima.position;
		}
		transform.parent = null;
		AudioRun = RunAudio.GetComponent<AudioSource>();
	}


	void Update ()//the RimaEnemy follow a Target controller that is all what we do here + some rotation limitation ( when the enemy is in the air )
	{
		float Zpos = transform.localEulerAngles.z;
		if (AudioRun.isPlaying == false) {
			AudioRun.Play();
		}
		if(Zpos >= 25f && Zpos < 180f){ //limit at this value rotating up
			transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, 25f);
		}
		if(Zpos > 180f && Zpos <= 335f){ //limit at this value rotating down
			transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, 335f);
		}
		if (Rima == null) { //if the player not here follow toword the checpooint
			transform.position = Vector3.Lerp(transform.position, CheckPoint.position, 0.05f);
			FindPlayer();
			return;
		}

		//the following part is to follow target controller
		float playerPosX = Rima.position.x;
		float posX = gameObject.transform.position.x;
		if (playerPosX > posX && facingRight == false) {
			Flip();
		} else if (playerPosX < posX && facingRight == true) {
			Flip();
		}
		
		float xMoveDelta = (Rima.position - lastTargetPosition).x;
		lastTargetPosition = Rima.position;
		bool isLookingAhead = Mathf.Abs(xMoveDelta) > lookAheadMoveThreshold;
		
		if (isLookingAhead)
		{
			lookAheadPos = lookAheadFactor * Vector3.right * Mathf.Sign(xMoveDelta);
		}
		else
		{
			lookAheadPos = Vector3.MoveTowards(lookAheadPos, Vector3.zero, Time.deltaTime * lookAheadReturnSpeed);
		}
		
		if (facingRight == false)
		{
			Vector3 aheadTargetPos = Rima.position + lookAheadPos + Vector3.forward * offsetZ + new Vector3 (15,0,0);
			Vector3 newPos = Vector3.SmoothDamp(transform.position, aheadTargetPos, ref currentVelocity, damping);
			newPos = new Vector3(newPos.x, gameObject.transform.position.y, gameObject.transform.position.z);
			transform.position = newPos;
		}
		if (facingRight == true)
		{
			Vector3 aheadTargetPos = Rima.position + lookAheadPos + Vector3.forward * offsetZ + new Vector3 (-15,0,0);
			Vector3 newPos = Vector3.SmoothDamp(transform.position, aheadTargetPos, ref currentVelocity, damping);
			newPos = new Vector3(newPos.x, gameObject.transform.position.y, gameObject.transform.position.z);
			transform.position = newPos;
		}
	}
	void FindPlayer() {
		if (NextTimeToSearch <= Time.time) {
			GameObject searchResult = GameObject.FindGameObjectWithTag("Player");
			if (searchResult != null)
				Rima = searchResult.transform;
			NextTimeToSearch = Time.time + 0.5f;
		}
	}
	void Flip() {
		facingRight = !facingRight;
		Vector3 theScale = transform.localScale;
		theScale.x *= -1;
		transform.localScale = theScale;
	}
}
