/*
 * Acts as an invisible wall for Rima at one or both sides of a trigger. On entry it records Rima's
 * position. Each frame while she is inside, faces a limited side and pushes toward it, her input
 * is zeroed and she is snapped back to that position.
 */
using UnityEngine;
using UnityEngine.UI;

public class RimaLimitter : MonoBehaviour
{
    RimaMovement rimaMovement;
    public bool RightLimitter;
    public bool LeftLimitter;
    public bool RimaIn;
    public bool TCamActive;
    public Camera TCam;
    Animation TCamAnimCo;
    public string TCamAnimation = string.Empty;
    Vector3 RimaPos;

    private void Awake()
    {
        rimaMovement = GameObject.Find("Rima").GetComponent<RimaMovement>();
        TCamAnimCo = TCam.GetComponent<Animation>();
    }
    private void Update()
    {
        if (RightLimitter && RimaIn)
        {
            if (rimaMovement.facingRight)
            {
                if (rimaMovement.hInput > 0 || rimaMovement.input.x > 0)
                {
                    rimaMovement.hInput = 0f;
                    rimaMovement.input = new Vector2(0, 0);
                    rimaMovement.gameObject.transform.position = RimaPos;
                    // Clearing TCamActive makes the camera clip play only on the first blocked
                    // push.
                    if (TCamActive)
                    {
                        TCamActive = false;
                        TCamAnimCo.Play(TCamAnimation);
                    }
                }
            }
        }

        // Mirror of the right-side check, for leftward input while facing left.
        if (LeftLimitter && RimaIn)
        {
            if (!rimaMovement.facingRight)
            {
                if (rimaMovement.hInput < 0 || rimaMovement.input.x < 0)
                {
                    rimaMovement.hInput = 0f;
                    rimaMovement.input = new Vector2(0, 0);
                    rimaMovement.gameObject.transform.position = RimaPos;
                    if (TCamActive)
                    {
                        TCamActive = false;
                        TCamAnimCo.Play(TCamAnimation);
                    }
                }
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D Col)
    {
        if(Col.gameObject.name == "Rima")
        {
            RimaIn = true;
            // This entry position is where Rima is snapped back to, taken once per entry.
            RimaPos = rimaMovement.gameObject.transform.position;
        }
    }

    private void OnTriggerExit2D(Collider2D Col)
    {
        if (Col.gameObject.name == "Rima")
        {
            RimaIn = false;
        }
    }
}
