/*
 * Holds a base's health, starting at 5000. TakeDamage subtracts locally and sends the new value to
 * other clients through the telleveryone RPC, which overwrites theirs. Update calls GameOver when
 * health reaches zero or below, and GameOver sets every Avatar's game text.
 */
using Photon.Pun;
using UnityEngine;

public class Base : MonoBehaviour
{
    public int basehealth;
    GameObject[] allPlayers = new GameObject[10];
    bool Isgameover;
    private PhotonView PV;

    // Start is called before the first frame update
    void Start()
    {
        basehealth = 5000;
        PV = GetComponent<PhotonView>();
    }

    // Update is called once per frame
    void Update()
    {
        // Isgameover makes this run only once per client.
        if (basehealth <= 0 && Isgameover == false)
        {
            GameOver();
        }
    }

    public void TakeDamage(int AD)
    {
        basehealth -= AD;
        PV.RPC("telleveryone", RpcTarget.Others, basehealth);
    }

    [PunRPC]
    void GameOver()
    {
        Debug.Log("Well done, it's dead now. Just like my GPA dream");
        Isgameover = true;
        allPlayers = GameObject.FindGameObjectsWithTag("Avatar");
        Debug.Log(allPlayers[0].GetComponent<AvatarCom>().runicTimer.text);
        for (int i = 0; i < allPlayers.Length; i++)
        {
            allPlayers[i].GetComponent<AvatarCom>().Gametext.text = "Game over.";
        }
    }

    [PunRPC]
    void telleveryone(int ad)
    {
        basehealth = ad;
    }
}
