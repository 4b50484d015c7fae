/*
 * On the master client only, logs when a collider with a PhotonView enters this trigger.
 */
using Photon.Pun;
using UnityEngine;

public class ontriggerenter : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (!PhotonNetwork.IsMasterClient)
        {
            return;
        }
        if (other.GetComponent<PhotonView>() != null)
        {
            Debug.Log("Yeet");
        }
    }
}
