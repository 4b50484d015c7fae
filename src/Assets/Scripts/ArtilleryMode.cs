using UnityEngine;
using Photon.Pun;

public class ArtilleryMode : MonoBehaviour
{
    public bool detached;
    private PhotonView PV;
    private double rotspeed;
    // Start is called before the first frame update
    void Start()
    {
        PV = GetComponent<PhotonView>();
        rotspeed = 0.8f; //Artillery rotational speed
    }

    // Update is called once per frame
    void Update()
    {
        // Only role 3 can toggle artillery mode.
        if (Input.GetKeyDown(KeyCode.G) && Playerinfo.PI.role == 3) //G
        {
            detached = !detached;
            // On reattach the body takes the camera's world rotation and the camera's local
            // rotation is zeroed, so the view direction is kept.
            if (detached == false)
            {
                transform.eulerAngles = GetComponent<camerafollow>().PlayerView.transform.eulerAngles;
                GetComponent<camerafollow>().PlayerView.transform.localEulerAngles = new Vector3(0, 0, 0);
            }
            // These flags are flipped, not set, so they match detached only if all start equal.
            GetComponent<Playermovement>().detached = !GetComponent<Playermovement>().detached;
            GetComponent<camerafollow>().detached = !GetComponent<camerafollow>().detached;
        }
        if (detached == true)
        {//update local, negative is down, positive is up - 45 up for floating on the clamps
            // Positive Vertical input tilts up, since negative x is up; the tilt is 0.8 degrees
            // per frame.
            transform.eulerAngles =  transform.eulerAngles + new Vector3(-1 * Input.GetAxis("Vertical") * (float)rotspeed, 0, 0);
        }
    }
}
