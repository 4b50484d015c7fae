using UnityEngine;
using Photon.Pun;
using UnityEngine.UI;

public class EnemyNumberCoutner : MonoBehaviour
{
    [SerializeField]
    private TextMesh names;
    private PhotonView PV;
    // Start is called before the first frame update
    void Start()
    {
        names = GetComponent<TextMesh>();
        PV = GetComponent<PhotonView>();
        // The ID is 350 plus the owner's actor number, so actor 1 gets 351 and a second such view
        // for the same owner would clash.
        PV.ViewID = 350 + PV.OwnerActorNr;
        AssignNum();
    }

    // Update is called once per frame
    void Update()
    {
    }

    void AssignNum()
    {
        // Shows the local player's nickname, so every copy on this client shows the same name.
        names.text = PhotonNetwork.NickName;
    }
}
