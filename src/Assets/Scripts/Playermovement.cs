/*
 * Gives the owning client first-person movement through a CharacterController. Vertical speed
 * builds up under gravity and resets when the controller is grounded. W, A, S and D move along the
 * flattened forward and right axes. Speed comes from walk or sprint, times a slope factor taken
 * from the last surface touched. When marked dead, input stops and a five-second coroutine counts
 * down on the AvatarCom text, then restores health.
 */
using UnityEngine;
using Photon.Pun;
using System.Collections;

public class Playermovement : MonoBehaviour
{
    private PhotonView PV;
    private CharacterController CC;
    private AvatarSetup AS;

    public float rotatespeed;
    bool ded = false;
    /// <summary>
    /// Lets DeathTimer run its countdown only once. Update starts a new coroutine every dead frame,
    /// and those extra ones exit at once.
    /// </summary>
    bool is_Timing;

    public float movespeed;
    private Vector3 moveDirection = Vector3.zero;
    public float jumpSpeed = 8.0F;
    public float gravity = 20.0F;

    /// <summary>
    /// This stays 0 until the first OnControllerColliderHit, so W, A, S and D have no effect before
    /// the controller touches anything.
    /// </summary>
    private float SlopeFactor;
    private Vector3 withoutyforward;
    private Vector3 withoutyright;
    private Vector3 withoutynormal;
    public bool detached = false;
    // Start is called before the first frame update
    void Start()
    {
        PV = GetComponent<PhotonView>();
        CC = GetComponent<CharacterController>();

        AS = GetComponent<AvatarSetup>();
    }

    // Update is called once per frame
    void Update()
    {

        if (!PV.IsMine)
        {
            return;
        }


        //This needs to be if its not dead
        if (ded == false)

        {
            // Returns before gravity is applied, so a detached player neither moves nor falls.
            if (detached)
            {
                return;
            }
            //Movement basic

            //First person movement

            if (CC.isGrounded)
            {
                // Zero times movespeed is still zero, so on the ground vertical speed restarts
                // each frame. In the air it grows by gravity × deltaTime, for example 20 × 0.02 =
                // 0.4 per frame.
                moveDirection = new Vector3(0, 0, 0);
                moveDirection *= movespeed;
            }
            moveDirection.y -= gravity * Time.deltaTime;



            if (Input.GetKey(KeyCode.LeftShift))
            {
                // This overwrites any Inspector value every frame and is applied to the horizontal
                // moves below.
                movespeed = 4f;
            }
            else
            {
                movespeed = 2f;
            }

            CC.Move(moveDirection * Time.deltaTime);

            withoutyforward = transform.forward;
            // The y component is zeroed without renormalising, so a pitched transform moves more
            // slowly horizontally. The length of this vector also feeds SlopeFactor.
            withoutyforward.y = 0;
            Debug.DrawRay(transform.position, withoutyforward, Color.green);

            withoutyright = transform.right;
            withoutyright.y = 0;

            if (Input.GetKey(KeyCode.W))
            {

                // The keys add up independently, so holding W and D together moves about 1.41
                // times as far as one key.
                CC.Move(withoutyforward * Time.deltaTime * movespeed * SlopeFactor);
            }
            if (Input.GetKey(KeyCode.A))
            {
                CC.Move(-withoutyright * Time.deltaTime * movespeed * SlopeFactor);
            }
            if (Input.GetKey(KeyCode.S))
            {
                CC.Move(-withoutyforward * Time.deltaTime * movespeed * SlopeFactor);
            }
            if (Input.GetKey(KeyCode.D))
            {
                CC.Move(withoutyright * Time.deltaTime * movespeed * SlopeFactor);
            }

        }

        else
        {

            StartCoroutine(DeathTimer());


        }


      
}

    private void OnControllerColliderHit(ControllerColliderHit hit)
    {




        // Only the horizontal part of the surface normal is kept. It measures how steep the
        // touched surface is.
        withoutynormal = hit.normal;
        withoutynormal.y = 0;


 

       


        if (hit.transform.tag == "Collider1")
        {
            SlopeFactor = 0.1f;
        }
        else
        {
            // On flat ground the normal's horizontal part is 0, so the factor is about 1. On a 30°
            // slope it is 1 − 0.5 × 1.55 = 0.225. A vertical wall gives −0.55, which reverses
            // input. This uses withoutyforward from the previous Update.
            SlopeFactor = withoutyforward.magnitude - withoutynormal.magnitude * 1.55f;
        }
        

    }

    void move()
    {
    }

    void rotate()
    {
    }

    /// <summary>
    /// Setting true stops movement input, and the next Update starts the death countdown.
    /// </summary>
    public void youdeadson(bool isdead)
    {
        ded = isdead;
    }

    /// <summary>
    /// The first text appears after 1 second and already reads 4 seconds. Death lasts 5 seconds in
    /// total before health is set to AvatarSetup.maxHP and the text is cleared.
    /// </summary>
    public IEnumerator DeathTimer()
    {
        if( is_Timing == false)
        {
            is_Timing = true;
            Debug.Log("You're dead, just give it a moment");

            yield return new WaitForSeconds(1);
            GetComponent<AvatarCom>().Gametext.text = "0 Health, wait for 4 seconds";


            yield return new WaitForSeconds(1);
            GetComponent<AvatarCom>().Gametext.text = "0 Health, wait for 3 seconds";

            yield return new WaitForSeconds(1);
            GetComponent<AvatarCom>().Gametext.text = "0 Health, wait for 2 seconds";

            yield return new WaitForSeconds(1);
            GetComponent<AvatarCom>().Gametext.text = "0 Health, wait for 1 second";

            yield return new WaitForSeconds(1);
            ded = false;
            Debug.Log(ded);
            GetComponent<AvatarCom>().currentHealth = GetComponent<AvatarSetup>().maxHP;
            GetComponent<AvatarCom>().Gametext.text = "";
            is_Timing = false;

        }
}





}
