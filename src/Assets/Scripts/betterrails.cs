/*
 * Moves a networked object along world X for its owning client only, within fixed position bounds,
 * with Shift doubling the speed.
 */
using UnityEngine;
using Photon.Pun;

public class betterrailscript : MonoBehaviour
{
    private PhotonView PV;
    private CharacterController CC;
    public float movespeed;
    public float jumpSpeed = 8.0f;
    public float gravity;
    private Vector3 moveDirection = Vector3.zero;

    void Start() {
        PV = GetComponent<PhotonView>();
        CC = GetComponent<CharacterController>();
    }
    // Update is called once per frame
    void Update()
    {
        if (!PV.IsMine)
        {
            return;
        }
        moveDirection = new Vector3(0, 0, 0);
        moveDirection *= movespeed;
        // moveDirection is rebuilt each frame, so gravity adds one frame's downward step and never
        // builds up.
        moveDirection.y -= gravity * Time.deltaTime;
        if (Input.GetKey(KeyCode.LeftShift))
        {
            movespeed = 4;
        }
        else
        {
            movespeed = 2;
        }
        CC.Move(moveDirection * Time.deltaTime);
        // A moves toward +X while x is below 1.1, and D moves toward -X while x is above -3.9.
        // Each check uses the position before the step, so the object can pass a bound by one
        // frame's movement.
        if (Input.GetKey("a") && transform.position.x < 1.1)
        {
            CC.Move(new Vector3(3.5f, 0, 0) * Time.deltaTime * movespeed);
        }
        if (Input.GetKey("d") && transform.position.x > -3.9)
        {
            CC.Move(new Vector3(-3.5f, 0, 0)* Time.deltaTime * movespeed);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Bullets")
        {
            Debug.Log("of");
        }
    }
}
