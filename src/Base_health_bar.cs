using Photon.Pun;
using UnityEngine;

public class Basehealthbar : MonoBehaviour
{
    public Base Besa;
    private TextMesh healthText;
    private int timescalled;
    private PhotonView pv;

    // Start is called before the first frame update
    void Start()
    {
        timescalled = 0;
        pv = GetComponent<PhotonView>();
        healthText = GetComponent<TextMesh>();
    }

    // Update is called once per frame
    void Update()
    {
        // Only negative health shows the face; exactly 0 still shows "0".
        if (Besa.basehealth < 0)
        {
            healthText.text = "*_*";
            return;
        }
        // Reads the base directly every frame, so the health needs no RPC of its own.
        healthText.text = Besa.basehealth.ToString();
    }

    [PunRPC]
    void DecreaseHealthbar()
    {
        
    }
}
