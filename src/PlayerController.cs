/*
 * Drives a simpler running-and-jumping character. Each frame it tests for ground with a circle
 * overlap and sends the grounded state, vertical speed and input size to the Animator. It then
 * sets horizontal velocity straight from the raw axis and mirrors the sprite when the direction
 * changes. Pressing Space while grounded adds a one-off jump force. Start must run before Update,
 * because Update uses the Animator that Start caches.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {

		Animator anim;

		public float maxSpeed = 10f;			// The fastest the player can travel in the x axis.
		private bool  facingRight = true;		// For determining which way the player is currently facing.

		public float jumpForceY = 700;
		public float jumpForceX = 100;

		private float groundRadius = 0.2f;

		private bool grounded = false;			// Whether or not the player is grounded.
		public Transform groundCheck;			// A position marking where to check if the player is grounded.
		public LayerMask whatIsGround;			// A mask determining what is ground to the character
	
		// Use this for initialization
		void Start () {
						anim = GetComponent<Animator> ();
								}
	
		// Update is called once per frame
		void Update () 
		{


				// The player is grounded if a circle at the groundcheck position overlaps anything on the ground layer.
				grounded = Physics2D.OverlapCircle(groundCheck.position, groundRadius, whatIsGround); 
				// Set the grounded animation states
				anim.SetBool ("Ground", grounded); 
				anim.SetFloat ("vSpeed", gameObject.GetComponent<Rigidbody2D>().velocity.y);
		
				// Get movement axis
				float move = Input.GetAxisRaw ("Horizontal");

				// Send movement speed to Animator controller
				anim.SetFloat ("Speed", Mathf.Abs (move));
		
				// Move the player
				gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2 (move * maxSpeed, gameObject.GetComponent<Rigidbody2D>().velocity.y);
		
				// If the input is moving the player right and the player is facing left...
				if (move > 0 && !facingRight)
						// ... flip the player.
						Flip ();
				// Otherwise if the input is moving the player left and the player is facing right...
				else if (move < 0 && facingRight)
						// ... flip the player.
						Flip ();
		
				// if the play is grounded and space button pushed, player jump
				if (grounded && (Input.GetKeyDown (KeyCode.Space))) {
						// Clearing Ground here lets the jump animation start this frame; the next
						// Update's overlap test sets it again from the real contact.
						anim.SetBool ("Ground", false); 
				// The force is in world space, so jumpForceX is turned the way the player faces.
				gameObject.GetComponent<Rigidbody2D> ().AddForce (new Vector2(facingRight ? jumpForceX : -jumpForceX, jumpForceY));
				}
		
		}
	void Flip()
	{
		// Switch the way the player is labelled as facing.
		facingRight = !facingRight;
		
		// Multiply the player's x local scale by -1.
		Vector3 theScale = transform.localScale;
		// Negating x mirrors the sprite and its children, including groundCheck's sideways offset;
		// the size is kept, so a scale of 2 becomes -2 and back.
		theScale.x *= -1;
		transform.localScale = theScale;
	}

}
