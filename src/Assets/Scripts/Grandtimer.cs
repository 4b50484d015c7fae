/*
 * The master client runs a phase countdown on Photon's shared network clock and sends the seconds
 * left to every client each frame over an RPC. Each client then shows that value as whole seconds,
 * in red below five. When a phase runs out, the master extends it, first by 180 seconds and then
 * by 420. After that, phaseEnd stays where it is, so a negative remainder keeps being sent.
 */
using UnityEngine;
using Photon.Pun;
using Photon.Realtime;

public class Grandtimer : MonoBehaviour
{
    public TextMesh cc;

    private PhotonView PV;


    /// <summary>
    /// Set only on the master. On other clients it stays at its default, so their Update sends
    /// nothing and their display changes only through the RPC.
    /// </summary>
    double phaseEnd;

    /// <summary>
    /// Counts how many times the phase has been extended. Only the values 0 and 1 lead to a further
    /// extension.
    /// </summary>
    int timesCalled;

    int MasterTimeStamp;

    // Start is called before the first frame update
    void Start()
    {
        cc.text = "";
        PV = GetComponent<PhotonView>();

        if (PhotonNetwork.IsMasterClient)
        {
            phaseEnd = PhotonNetwork.Time + 5;
        }
         timesCalled = 0;


    }

    // Update is called once per frame
    void Update()
    {
        
        if( phaseEnd - PhotonNetwork.Time > 0)
        {
            if (PhotonNetwork.IsMasterClient)
            {
                PV.RPC("updateClock", RpcTarget.All, phaseEnd - PhotonNetwork.Time);
            }
            
        }
        else if(phaseEnd - PhotonNetwork.Time < 0)
        {

            if (PhotonNetwork.IsMasterClient)
            {
                RefreshTimes();


                // Runs right after RefreshTimes, so the first value sent for a new phase is
                // already the extended remainder, for example about 180.
                PV.RPC("updateClock", RpcTarget.All, phaseEnd - PhotonNetwork.Time);
            }
        }
       
    }


    [PunRPC]
    void updateClock(double timeLeft)
    {
        if(timeLeft < 5)
        {
            cc.color = Color.red;
        }
        else
        {
            cc.color = Color.white;
        }
        // The "f0" format rounds, so 4.6 seconds shows as "5" while the colour is already red,
        // because 4.6 < 5.
        cc.text = timeLeft.ToString("f0");
    }


    void RefreshTimes()
    {
        if (timesCalled == 0)
        {

            timesCalled = timesCalled + 1;
            phaseEnd = PhotonNetwork.Time + 180;
        }
        else if(timesCalled == 1)
        {
            phaseEnd = PhotonNetwork.Time + 420;
            timesCalled = timesCalled + 1;
        }
        

        
    }
}
