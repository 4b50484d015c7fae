using Photon.Pun;
using UnityEngine;

public class Basehealthbar : MonoBehaviour
{
    public Base Besa;
    private TextMesh bruh;
    private int timescalled;
    private PhotonView pv;

    // Start is called before the first frame update
    void Start()
    {
        timescalled = 0;
        pv = GetComponent<PhotonView>();
        bruh = GetComponent<TextMesh>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Besa.basehealth < 0)
        {
            bruh.text = "*_*";
            return;
        }
        bruh.text = Besa.basehealth.ToString();
    }

    [PunRPC]
    void DecreaseHealthbar()
    {
        
    }
}
