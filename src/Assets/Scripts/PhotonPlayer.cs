/*
 * This is the per-player network object. On start, its owner asks the master for a team. The
 * master takes gamesetup's current team number, flips it for the next request, and sends the
 * result to every other client with a buffered RPC. Once a team is known, the owning client spawns
 * its avatar once, at a spawn point chosen by team and role. A spectator spawns at the same place
 * whatever its team.
 */
using UnityEngine;

using Photon.Pun;

public class PhotonPlayer : MonoBehaviour
{

    public PhotonView PV;

    public GameObject myAvatar;
    /// <summary>
    /// Zero means no team has been assigned yet, and Update does nothing until that changes.
    /// </summary>
    public int myTeam = 0;

    // Start is called before the first frame update
    void Start()
    {
        PV = GetComponent<PhotonView>();

        if (PV.IsMine)
        {
            
            PV.RPC("RPC_Team", RpcTarget.MasterClient);
        }

    }

    // Update is called once per frame
    void Update()
    {
        // This is checked every frame until an avatar exists. Only the owner ever instantiates, so
        // on other clients this copy's myAvatar stays null.
        if (myAvatar == null && myTeam != 0)
        {
            // The spectator role overrides the team and always spawns at SPP[0].
            if (Playerinfo.PI.role == Role.SPECTATOR && PV.IsMine)
            {
                myAvatar = PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs", "Spectator"), gamesetup.GS.SPP[0].position, gamesetup.GS.SPP[0].rotation, 0);
            }
            else if (myTeam == 1)
            {

                if (PV.IsMine)
                {

                    if (Playerinfo.PI.role == Role.REPORTER)
                    {

                        // Reporters spawn at otherrails[0] on both teams and are shrunk to 0.3
                        // scale after creation.
                        myAvatar = PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs", "PlayerAvatar"), gamesetup.GS.otherrails[0].position, gamesetup.GS.otherrails[0].rotation, 0);
                        myAvatar.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);

                    }

                    else if (Playerinfo.PI.role == Role.GUARD)
                    {

                        myAvatar = PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs", "PlayerAvatar"), gamesetup.GS.otherSPP[1].position , gamesetup.GS.otherSPP[1].rotation, 0);


                    }

                    else if (Playerinfo.PI.role == Role.ENGINEER)
                    {
                        myAvatar = PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs", "PlayerAvatar"), gamesetup.GS.missilo[0].position, gamesetup.GS.missilo[0].rotation, 0);
                    }


                    else
                    {
                        // For team 1's default role, the spawn point's own rotation is turned a
                        // further 180 degrees about the vertical axis.
                        myAvatar = PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs", "PlayerAvatar"), gamesetup.GS.otherSPP[0].position, gamesetup.GS.otherSPP[0].rotation * Quaternion.Euler(0f, 180f, 0f), 0);
                        Debug.Log("This is my spawnpoint right?");

                    }


                }
            }


            else
            {


                if (PV.IsMine)
                {

                    if (Playerinfo.PI.role == Role.REPORTER)
                    {

                        myAvatar = PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs", "PlayerAvatar"), gamesetup.GS.otherrails[0].position, gamesetup.GS.otherrails[0].rotation, 0);
                        myAvatar.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);

                    }

                    else if (Playerinfo.PI.role == Role.GUARD)
                    {

                        myAvatar = PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs", "PlayerAvatar"), gamesetup.GS.SPP[1].position, gamesetup.GS.SPP[1].rotation, 0);
                        

                    }

                    else if (Playerinfo.PI.role == Role.ENGINEER)
                    {
                        myAvatar = PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs", "PlayerAvatar"), gamesetup.GS.missilo[1].position, gamesetup.GS.missilo[1].rotation, 0);
                    }


                    else
                    {

                        // For the other team's default role, a fixed world rotation of 180 degrees
                        // about the vertical axis is used, ignoring SPP[0]'s own rotation.
                        myAvatar = PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs", "PlayerAvatar"), gamesetup.GS.SPP[0].position, Quaternion.Euler(0, 180, 0), 0);

                    }


                }


            }





        }




    }

    [PunRPC]
    void RPC_Team()
    {
        // The team is read before UTeam flips the counter, so requests alternate. For example, a
        // teamnum of 1 gives this player team 1 and leaves 2 for the next player.
        myTeam = gamesetup.GS.teamnum;
        gamesetup.GS.UTeam();
        // The master's copy already holds the team. OthersBuffered reaches the owner and any
        // client that joins later.
        PV.RPC("RPC_Sendteam", RpcTarget.OthersBuffered,myTeam);
        

    }

    [PunRPC]
    void RPC_Sendteam(int team)
    {
        myTeam = team;
    }



}
