/*
 * Counts rune hits sent by powerune through the Updas RPC, so every client keeps its own numhit.
 * When a client sees five hits, it gives double damage to every Avatar-tagged AvatarCom on one
 * team. It also starts blingbling on each of the five runes and resets the count. DoubleADTimer
 * clears the flag on the same avatars 60 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;


public class powerunemain : MonoBehaviour
{
    public GameObject[] doubleTeam = new GameObject[5];
    PhotonView PV;
    [SerializeField] int numhit;
    public GameObject a;
    public GameObject b;
    public GameObject c;
    public GameObject d;
    public GameObject e;
    /// <summary>
    /// Picks the boosted team: true boosts Team 0 and false boosts Team 1.
    /// </summary>
    [SerializeField] bool fronback;
    void Start()
    {
        numhit = 0;
        PV = GetComponent<PhotonView>();
    }
    void Update()
    {
        //Cheat to test it out.
        if (Input.GetKey(KeyCode.N))
        {
            numhit = 5;
        }

        if (numhit >= 5)
        {
            Debug.Log("Nice");
            // The found avatars replace the array, and DoubleADTimer later walks this same list.
            doubleTeam = GameObject.FindGameObjectsWithTag("Avatar");

            Debug.Log(doubleTeam.Length);
          
            for (int i = 0; i < doubleTeam.Length; i++)
            {
                if (doubleTeam[i].GetComponent<AvatarCom>() != null)
                {
                    Debug.Log("This be a player ni-");
                    if (fronback && doubleTeam[i].GetComponent<AvatarCom>().Team == 0)
                    {
                        doubleTeam[i].GetComponent<AvatarCom>().doubledamage = true;
                        Debug.Log("Are we even getting to ehre");
                        Debug.Log(doubleTeam[i].GetComponent<AvatarCom>().Team);
                    }
                    else if( !fronback && doubleTeam[i].GetComponent<AvatarCom>().Team == 1)
                    {
                        doubleTeam[i].GetComponent<AvatarCom>().doubledamage = true;
                        Debug.Log(doubleTeam[i].GetComponent<AvatarCom>().Team);
                    }
                }
            }
            // Called directly, not as an RPC, so each client that reaches five hits runs it
            // locally.
            Lightitup();

            numhit = 0;
        }
    }

    public void UpdateScore()
    {
       // Sent to all clients, including this one, so numhit rises everywhere.
       PV.RPC("Updas", RpcTarget.All);
    }

    [PunRPC] public void Updas()
    {
        numhit++;
    }

    [PunRPC] public void Lightitup()
    {
        a.GetComponent<powerune>().StartCoroutine("blingbling");
        b.GetComponent<powerune>().StartCoroutine("blingbling");
        c.GetComponent<powerune>().StartCoroutine("blingbling");
        d.GetComponent<powerune>().StartCoroutine("blingbling");
        e.GetComponent<powerune>().StartCoroutine("blingbling");
       StartCoroutine("DoubleADTimer");

    }

    IEnumerator DoubleADTimer()
    {
        yield return new WaitForSeconds(60);

        for (int i = 0; i < doubleTeam.Length; i++)
        {
            // Avatars destroyed during the 60 seconds compare equal to null and are skipped.
            if (doubleTeam[i] != null && doubleTeam[i].GetComponent<AvatarCom>() != null)
            {
                doubleTeam[i].GetComponent<AvatarCom>().doubledamage = false;
            }
        }
        Debug.Log("Ad revereted");
        StopCoroutine("DoubleADTimer");
    }

}
