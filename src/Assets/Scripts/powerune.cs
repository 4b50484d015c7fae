/*
 * One of the runes that a powerunemain counts. On the master client, the first bullets-tagged hit
 * turns it red on all clients, buffered for late joiners, and adds one hit to the parent's count.
 * Further hits are ignored until blingbling resets the rune. blingbling is started by the parent;
 * it flashes red and white, turns green for 60 seconds, then goes back to white.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;

public class powerune : MonoBehaviour
{
    MeshRenderer MS;
    bool ifImhit;
    [SerializeField] int ID;
    public PhotonView PV;
    public powerunemain PM;
    Material mymat;
    void Start()
    {
        MS = GetComponent<MeshRenderer>();
        PV = GetComponent<PhotonView>();
        PM = GetComponentInParent<powerunemain>();
        mymat = GetComponent<Renderer>().material;
    }

    private void OnTriggerEnter(Collider other)
    {
        // Only the master client reports hits, so a hit is counted once, not once per client.
        if (other.tag == "bullets" && !ifImhit && PhotonNetwork.IsMasterClient)
        {

            PV.RPC("Turnred", RpcTarget.AllBuffered);
            PM.UpdateScore();
            ifImhit = true;
        }
    }

    [PunRPC] void TurnbacktoWhite()
    {
        MS.material.color = Color.white;
    }

    [PunRPC] public void Turnred()
    {
        MS.material.color = Color.red;
        // Sets both the base colour and the material's _EmissionColor so the glow matches.
        mymat.SetColor("_EmissionColor", Color.red);
    }

    [PunRPC] public void Rune_Turned_On()
    {
        MS.material.color = Color.green;
        mymat.SetColor("_EmissionColor", Color.green);
    }

    /// <summary>
    /// Six red-white pairs at 0.2-second steps take 2.4 seconds before the rune turns green. The
    /// return to white and the ifImhit reset follow 60 seconds later, about 62.4 seconds after
    /// start.
    /// </summary>
    IEnumerator blingbling()
    {
        PV.RPC("Turnred", RpcTarget.All);
        
        yield return new WaitForSeconds(0.2f);
        PV.RPC("TurnbacktoWhite", RpcTarget.All);
        
        yield return new WaitForSeconds(0.2f);
        PV.RPC("Turnred", RpcTarget.All);
        
        yield return new WaitForSeconds(0.2f);
        PV.RPC("TurnbacktoWhite", RpcTarget.All);

        yield return new WaitForSeconds(0.2f);
        PV.RPC("Turnred", RpcTarget.All);
        
        yield return new WaitForSeconds(0.2f);
        PV.RPC("TurnbacktoWhite", RpcTarget.All);

        yield return new WaitForSeconds(0.2f);
        PV.RPC("Turnred", RpcTarget.All);

        yield return new WaitForSeconds(0.2f);
        PV.RPC("TurnbacktoWhite", RpcTarget.All);

        yield return new WaitForSeconds(0.2f);
        PV.RPC("Turnred", RpcTarget.All);

        yield return new WaitForSeconds(0.2f);
        PV.RPC("TurnbacktoWhite", RpcTarget.All);

        yield return new WaitForSeconds(0.2f);
        PV.RPC("Turnred", RpcTarget.All);

        yield return new WaitForSeconds(0.2f);
        PV.RPC("TurnbacktoWhite", RpcTarget.All);

        yield return new WaitForSeconds(0.2f);
        PV.RPC("Rune_Turned_On", RpcTarget.All);

        yield return new WaitForSeconds(60);

        PV.RPC("TurnbacktoWhite", RpcTarget.All);
        ifImhit = false;
        StopCoroutine("blingbling");
    }
}
