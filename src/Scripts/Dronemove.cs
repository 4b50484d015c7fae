/*
 * Flies a drone-style avatar for its owner. Each frame W, A, S and D move it along its own forward
 * and right axes, and Q and E along its up axis, at movespeed units per second through the
 * CharacterController. Movement stops while youdeadson has set ded, and DeathTimer clears it after
 * five seconds once a caller starts it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;
using Photon.Realtime;

public class Dronemove : MonoBehaviour
{
    private PhotonView PV;
    private CharacterController CC;
    private AvatarSetup AS;
    public float movespeed = 1;
    public float jumpSpeed = 8.0f;
    public float gravity = 30.0f;
    public float rotatespeed;
    public Transform deadlookat;
    private bool ded;
    /// <summary>
    /// Extra motion applied each frame before key input; it stays zero in this class.
    /// </summary>
    Vector3 moveDirection = Vector3.zero;

    // Start is called before the first frame update
    void Start()
    {
        PV = GetComponent<PhotonView>();
        CC = GetComponent<CharacterController>();
        AS = GetComponent<AvatarSetup>();
        // Only logs; no gravity setting changes here.
        if (Playerinfo.PI.role == Role.REPORTER)
        {
            Debug.Log("Yo this dude doesn't need gravity");
        }
    }

    // Update is called once per frame
    void Update()
    {

        if (PV.IsMine && !ded)
        {
            if (!ded && PV.IsMine)
            {
                CC.Move(moveDirection * Time.deltaTime);
                if (Input.GetKey(KeyCode.W))
                {
                    // Scaling by Time.deltaTime keeps speed independent of frame rate: movespeed 1
                    // at 60 fps moves about 0.017 per frame.
                    CC.Move(transform.forward * Time.deltaTime * movespeed);
                }
                if (Input.GetKey(KeyCode.A))
                {
                    CC.Move(-(transform.right) * Time.deltaTime * movespeed);
                }
                if (Input.GetKey(KeyCode.S))
                {
                    CC.Move(-(transform.forward) * Time.deltaTime * movespeed);
                }
                if (Input.GetKey(KeyCode.D))
                {
                    CC.Move((transform.right) * Time.deltaTime * movespeed);
                }
                if (Input.GetKey(KeyCode.Q))
                {
                    CC.Move(transform.up * Time.deltaTime * movespeed);

                }
                if (Input.GetKey(KeyCode.E))
                {
                    CC.Move(-transform.up * Time.deltaTime * movespeed);
                }
            }
            else
            {
                transform.rotation = Quaternion.Euler(30, transform.eulerAngles.y, 0);
            }
        }
    }

    void move()
    {
    }

    public void youdeadson(bool isdead)
    {
        ded = isdead;
    }

    public IEnumerator DeathTimer()
    {
        Debug.Log("You're dead, just give it a moment");
        yield return new WaitForSeconds(5);
        ded = false;
        Debug.Log(ded);
    }
}
