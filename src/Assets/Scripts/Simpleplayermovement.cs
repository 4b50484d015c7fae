/*
 * Moves a CharacterController with WASD relative to the object's facing, and applies jumping and
 * gravity through a vertical velocity kept across frames.
 */
using UnityEngine;

public class SImplemove : MonoBehaviour
{
    private CharacterController CC;
    public float movespeed = 6.0f;
    public float jumpSpeed = 8.0f;
    public float gravity = 20.0f;
    private Vector3 moveDirection = Vector3.zero;

    void Start() {
        CC = GetComponent<CharacterController>();
    }
    // Update is called once per frame
    void Update()
    {
        if (CC.isGrounded)
        {
            // On the ground the velocity resets to zero, and Jump then sets an upward speed.
            moveDirection = new Vector3(0, 0, 0);
            moveDirection *= movespeed;
            if (Input.GetButton("Jump"))
                moveDirection.y = jumpSpeed;
        }
        moveDirection.y -= gravity * Time.deltaTime;
        // Shift multiplies movespeed by 1.1 before the WASD moves and divides it back afterward,
        // so the boost lasts one frame: 6 becomes 6.6, then returns to 6.
        if (Input.GetKey(KeyCode.LeftShift))
        {
            movespeed *= 1.1f;
        }
        CC.Move(moveDirection * Time.deltaTime);
        if (Input.GetKey("w"))
        {
            CC.Move(transform.forward * Time.deltaTime * movespeed);
        }
        if (Input.GetKey("a"))
        {
            CC.Move(-transform.right * Time.deltaTime * movespeed);
        }
        if (Input.GetKey("s"))
        {
            CC.Move(-transform.forward * Time.deltaTime * movespeed);
        }
        if (Input.GetKey("d"))
        {
            CC.Move(transform.right * Time.deltaTime * movespeed);
        }
        if (Input.GetKey(KeyCode.LeftShift))
        {
            movespeed /= 1.1f;
        }
    }
}
