/*
 * Mouse-driven camera that follows a target for the local networked player. Icon objects get a
 * top-down view, the right mouse button steps through a sniper zoom, and while detached the camera
 * only pitches. Without a PhotonView it follows with free pitch and yaw. youdedson freezes the
 * camera for five seconds, then its coroutine resets HP and the death flags on AvatarSetup and
 * AvatarCom on the same object.
 */
using System.Collections;
using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;

public class camerafollow : MonoBehaviour
{
    public Transform target;
    public Vector3 offset;
    public float smoothsp = 0.8f;
    public float speedH = 2.0f;
    public float speedv = 2.0f;

    private float yaw; //value passing through aka horizontal
    private float pitch; //value passing through aka vertical
    public bool icon; //is the player the object if is, turn off mesh renderer of child
    private bool ded;
    private PhotonView PV;
    public Camera PlayerView;
    public Camera ZoomView;
    public bool detached; //check if artillery mode has been activated...
    private float sety;

    [SerializeField]
    private GameObject Scope; //Enable this object when you want to scope in sniper
    private int scopes;

    void Start() {
        PV = GetComponent<PhotonView>();
        // Icon objects drop their camera references, so ZoomView is null and Update never handles
        // zoom for them.
        if (icon == true) //icon = true means is icon
        {
            PlayerView = null;
            Scope = null;
            ZoomView = null;
        }
        // Role 3 raises the player camera by 0.5 units once at start.
        if (Playerinfo.PI.role == 3 && icon == false)
        {
            PlayerView.transform.position = PlayerView.transform.position + new Vector3(0, 0.5f, 0);
        }
        if (Scope != null)
        {
            Scope.SetActive(false); //Ensure off
        }
    }

    void Update() {
        if (ZoomView != null)
        {
            if (Input.GetMouseButtonDown(1))
            {
                // Each right-click moves the cycle on: 15 degrees with the scope shown, then 10
                // degrees, then the scope hidden and back to step 0. The third click leaves the
                // field of view at 10.
                switch (scopes)
                {
                    case 0:
                        ZoomView.fieldOfView = 15f;
                        Scope.SetActive(true);
                        scopes++;
                        break;
                    case 1:
                        ZoomView.fieldOfView = 10f;
                        scopes++;
                        break;
                    case 2:
                        Scope.SetActive(false);
                        scopes = 0;
                        break;
                }

            }
        }
    }
    void LateUpdate()
    {
        if (PV == null)
        {
            yaw += speedH * Input.GetAxis("Mouse X");
            pitch -= speedv * Input.GetAxis("Mouse Y");
            transform.position = target.position + offset;
            transform.eulerAngles = new Vector3(pitch, yaw, 0.0f);
            return;
        }
        if (PV.IsMine)
        {
            yaw += speedH * Input.GetAxis("Mouse X");
            pitch -= speedv * Input.GetAxis("Mouse Y");
            if (icon == true)
            {
                transform.position = new Vector3(target.position.x, 12, target.position.z);
                transform.eulerAngles = new Vector3(90, 0, 0);
            }
            else
            {
                if(ded==false)
                {
                    if (detached == true) //PITCH, YAW
                    {
                        // sety is -1 only after a frame that was not detached, so the yaw is
                        // captured once when detaching starts and held until it ends.
                        if (sety == -1f)
                        {
                            sety = PlayerView.transform.eulerAngles.y;
                        }
                        // The shown pitch is clamped to -45..45 but the stored pitch is not, so
                        // input that went past a limit must be undone before the view moves back.
                        PlayerView.transform.eulerAngles = new Vector3(Mathf.Clamp(pitch, -45, 45), sety, 0); //Side mvoement
                    }
                    else
                    {
                        sety = -1f;
                        transform.position = target.position + offset;
                        transform.eulerAngles = new Vector3(Mathf.Clamp(pitch, -45, 45), yaw, 0); //Up and downn
                    }
                    Debug.Log(PlayerView.transform.eulerAngles + "PlayerView.eulerAngles");
                }
            }
        }
    }
    public void youdedson()
    {
        ded = true;
        StartCoroutine(DeathTimer());
    }

    /// <summary>
    /// ded stays true for these 5 seconds and blocks camera updates in LateUpdate.
    /// </summary>
    IEnumerator DeathTimer()
    {
        yield return new WaitForSeconds(5f);
        ded = false;
        GetComponent<AvatarSetup>().HP = 200;
        GetComponent<AvatarCom>().ded = false;
    }
}
