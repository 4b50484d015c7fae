/*
 * Lets the local player press U inside a trigger to receive 23 ammo, sent as an RPC to every
 * client.
 */
using UnityEngine;
using Photon.Pun;

public class canIgetsomebulletstonight : MonoBehaviour
{
    public GameObject[] dT = new GameObject[10];
    
    PhotonView PV;

    private void Start()
    {
        PV = GetComponent<PhotonView>();
        if (!PV.IsMine)
        {
            // Remote copies lose this component, so only the owner's triggers and key presses act.
            Destroy(this);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
    }

    private void OnTriggerStay(Collider other)
    {
        if (Input.GetKeyDown(KeyCode.U))
        {
            PV.RPC("transfer", RpcTarget.All);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        // Any collider leaving clears the parent avatar's game text.
        GetComponentInParent<AvatarCom>().Gametext.text = "";
    }

    [PunRPC]
    public void transfer()
    {
        
            if (GetComponent<canIgetsomebulletstonight>() != null)
            {
                Debug.Log("hmmm");
                // A Charval of 3 gets stockAmmo and every other value gets giveAmmo, both with 23.
                if (GetComponentInParent<AvatarSetup>().Charval == 3)
                {
                GetComponentInParent<AvatarCom>().stockAmmo(23);
                }
                else
                {
                GetComponentInParent<AvatarCom>().giveAmmo(23);
            } 
            }
    }
}
