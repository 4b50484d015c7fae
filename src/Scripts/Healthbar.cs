using UnityEngine;
using UnityEngine.UI;
using Photon.Pun;
using Photon.Realtime;
public class Healthbar : MonoBehaviour
{
    //This script is different from AvatarCom, this one is the engineers health bar, which is visible to everyone.
    public Text HPB;
    public Slider healthbar;
    public int currentHealth;
    public AvatarSetup AS;
    private bool ded;
    // Start is called before the first frame update
    void Start()
    {
        AS = GetComponent<AvatarSetup>();
        currentHealth = 100;
    }

    // Update is called once per frame
    void Update()
    {
        // Does nothing until a slider is assigned. The maximum is fixed at 100.
        if (healthbar != null)
        {
             healthbar.maxValue = 100;
             healthbar.value = currentHealth;
            // Only health below zero disconnects this client from Photon. Exactly zero does not.
            if (currentHealth < 0)
            {
                ded = true;
                PhotonNetwork.Disconnect();
            }
            if (Input.GetKeyDown(KeyCode.Space))
            {
                currentHealth =currentHealth-10;
            }
        }

    }
    /// <summary>
    /// Subtracts with no owner check or lower bound.
    /// </summary>
    public void Oof(int ad)
    {
        Debug.Log("oog");
        currentHealth = currentHealth - ad;
    }
}
