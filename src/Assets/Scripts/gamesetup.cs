/*
 * Holds, for the scene, the spawn transforms for each team and role, and the team counter the
 * master flips when assigning players. It also provides a disconnect routine that returns to the
 * menu scene once Photon reports it is disconnected.
 */
using System.Collections;
using System.Collections.Generic;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.SceneManagement;


public class gamesetup : MonoBehaviour
{

    public static gamesetup GS;
    public int teamnum;

    public Transform[] SPP;
    public Transform[] otherSPP;

    public Transform[] rails;
    public Transform[] otherrails;

    public Transform[] missilo;

    private void OnEnable()
    {
        // The first enabled instance stays registered. Later instances are not assigned.
        if (GS == null)
        {
            GS = this;
        }

    }

    public void DC()
    {
        Debug.Log("Pressable");
        StartCoroutine(DisconnectLoad());


    }

  






    IEnumerator DisconnectLoad()
    {
        PhotonNetwork.Disconnect();

        // Waits one frame at a time until the disconnect finishes, so the menu scene is loaded
        // only after that.
        while (PhotonNetwork.IsConnected)
        {
            yield return null;
        }
        SceneManager.LoadScene(MultiplayerSettings.multiplayerSetting.menuScene);
    }


    public void UTeam()
    {
        if (teamnum == 1)
        {
            teamnum = 2;
        }
        else
        {
            teamnum = 1;
        }
    }

    /// <summary>
    /// Reports the team opposite to teamnum without changing it. A value of 1 gives 2, and any
    /// other value gives 1.
    /// </summary>
    public int getteam()
    {
        if (teamnum == 1)
        {
            return 2;
        }
        else
        {
            return 1;
        }
    }



}
