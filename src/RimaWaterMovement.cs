/*
 * Swims a 2D Rigidbody from the keyboard axes or from on-screen input set through StartMovingX and
 * StartMovingY. Each frame when Playable is set, the horizontal and vertical speeds ease toward
 * targets with Lerp and are written into the body's velocity with the sign of the last direction,
 * and RimaModel is tilted toward the swim direction. Line casts to child check points then update
 * grounded and Blocked. The movement flags drive the Animator's Up and Down bools. Blocked from
 * the previous frame stops upward swimming.
 */
using UnityEngine;

public class RimaWaterMovement : MonoBehaviour {

    public float speed = 10f;
    public float speedH = 3.33f;
    public LayerMask playerMask;
    private Transform myTrans;
    private Transform tagGround;
    private Transform tagBlock;
    private Transform tagBlock1;
    private Transform tagBlock2;
    private Rigidbody2D myBody;
    public bool grounded;
    public bool Blocked;

    private AudioSource AnimeAudio;
    private AudioSource AirBlockAudio;

    private Animator anim;

    public float hInput;
    public float VInput;
    public Vector2 input;

    public bool MoveUp;
    public bool MoveDown;
    public bool MoveRight;
    public bool MoveLeft;

    public bool Playable;

    public Transform RimaModel;

    private int moveSignV;
    private int moveSignH;


    void Start()
    {

        anim = GetComponent<Animator>();
        myBody = GetComponent<Rigidbody2D>();
        myTrans = transform;

        // The check points are found by path as children under this object's name, so they must
        // exist with exactly these names.
        tagBlock = GameObject.Find(name + "/BlockedCheck").transform;
        tagBlock1 = GameObject.Find(name + "/BlockedCheck1").transform;
        tagBlock2 = GameObject.Find(name + "/BlockedCheck2").transform;
        tagGround = GameObject.Find(name + "/GroundCheck").transform;
    }

    void Update()
    {
        // Raw axes give -1, 0 or 1 from keys, and for each axis either these or the hInput and
        // VInput values can drive movement.
        input = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));
        Vector2 vel = myBody.velocity;

        gameObject.transform.rotation = new Quaternion(0f, 180f, 0f, gameObject.transform.rotation.w);     
        if(Playable == false)
        {
            RimaModel.rotation = Quaternion.Lerp(RimaModel.rotation, new Quaternion(0f, 180f, 0f, RimaModel.rotation.w), Time.deltaTime * 0.005f);
        }

        if(Playable == true)
        {
            // Horizontal input is ignored while swimming down.
            if ((input.x > 0f || hInput > 0f) && MoveDown == false)
            {
                // speedH eases toward 3.33. At 60 fps each frame closes about 1.2% of the gap
                // (0.0167 × 0.7), so starting from 0 the first frame gives about 0.04.
                speedH = Mathf.Lerp(speedH, 3.33f, Time.deltaTime * 0.7f);
                moveSignH = 1;
                vel.x = speedH;

                myBody.velocity = vel;

                RimaModel.rotation = Quaternion.Lerp(RimaModel.rotation, new Quaternion(55f, 180f, 0f, RimaModel.rotation.w), Time.deltaTime * 0.006f);

                MoveRight = true;
            }
            else if ((input.x < 0f || hInput < 0f) && MoveDown == false)
            {
                moveSignH = -1;
                speedH = Mathf.Lerp(speedH, 3.33f, Time.deltaTime * 0.7f);
                vel.x = -speedH;

                myBody.velocity = vel;

                RimaModel.rotation = Quaternion.Lerp(RimaModel.rotation, new Quaternion(-55f, 180f, 0f, RimaModel.rotation.w), Time.deltaTime * 0.006f);

                MoveLeft = true;
            }
            else
            {
                // With no horizontal input the speed decays toward 0 but keeps the last
                // direction's sign, so Rima glides on the way she was going.
                speedH = Mathf.Lerp(speedH, 0f, Time.deltaTime * 0.95f);
                vel.x = moveSignH * speedH;

                myBody.velocity = vel;
                // The left and right flags still hold last frame's values here, so the model
                // levels out only from the second frame without horizontal input.
                if (MoveLeft == false && MoveRight == false)
                {
                    RimaModel.rotation = Quaternion.Lerp(RimaModel.rotation, new Quaternion(0f, 180f, 0f, RimaModel.rotation.w), Time.deltaTime * 0.005f);
                }

                MoveLeft = false;
                MoveRight = false;
            }

            ///////////////

            if ((input.y > 0f || VInput > 0f) && Blocked == false)
            {
                // Vertical speed eases toward 4 while moving up or down and decays toward 0
                // otherwise, again keeping the last vertical sign.
                speed = Mathf.Lerp(speed, 4f, Time.deltaTime * 0.8f);
                vel.y = speed;

                myBody.velocity = vel;
                MoveUp = true;
                moveSignV = 1;
            }
            else
                if (input.y < 0f || VInput < 0f)
                {
                    speed = Mathf.Lerp(speed, 4f, Time.deltaTime * 0.8f);
                    vel.y = -speed;

                    myBody.velocity = vel;

                    // Swimming down clears the sideways flags, and with MoveDown set it also
                    // blocks horizontal input on the next frame.
                    MoveDown = true;
                    MoveUp = false;
                    MoveLeft = false;
                    MoveRight = false;
                    moveSignV = -1;
                }
                else
                {
                    speed = Mathf.Lerp(speed, 0f, Time.deltaTime * 0.95f);
                    vel.y = moveSignV * speed;

                    myBody.velocity = vel;

                    MoveUp = false;
                    MoveDown = false;
                }
        }
        ///////////////////////////////////

        grounded = Physics2D.Linecast(myTrans.position, tagGround.position, playerMask);
        // Blocked is true when any of the three block check lines hits a layer in playerMask. It
        // only affects upward swimming from the next frame.
        Blocked = Physics2D.Linecast(myTrans.position, tagBlock.position, playerMask) || Physics2D.Linecast(myTrans.position, tagBlock1.position, playerMask) || Physics2D.Linecast(myTrans.position, tagBlock2.position, playerMask);

        // Sideways swimming uses the same Up animation as swimming up.
        if (MoveUp == true || MoveRight == true || MoveLeft == true)
        {
            anim.SetBool("Up", true);
        }
        else
        {
            anim.SetBool("Up", false);
        }

        if (MoveDown == true)
        {
            anim.SetBool("Down", true);
        }
        else
        {
            anim.SetBool("Down", false);
        }
        
    }

    /// <summary>
    /// Button input only counts while Playable is set. Otherwise the previous hInput value is kept
    /// as it is.
    /// </summary>
    public void StartMovingX(float horizontalInput)
    {
        if(Playable == true)
        {
            hInput = horizontalInput;
        }
        
    }

    public void StartMovingY(float VerticalInput)
    {
        if(Playable == true)
        {
            VInput = VerticalInput;
        }
    }

}
