/*
 * Keeps one persistent player-info object across scene loads and reads the chosen role from
 * PlayerPrefs, defaulting to 0 and saving that default.
 */
using UnityEngine;

public class Playerinfo : MonoBehaviour
{
    public static Playerinfo PI;
    public int role;
    public GameObject[] allroles;
    private void OnEnable()
    {
        if (PI == null)
        {
            PI = this;
        } 
        else
        {
            // The newly enabled instance wins, and the previous one's whole game object is
            // destroyed.
            if(PI != this)
            {
                Destroy(PI.gameObject);
                PI = this;
            }
        }
        DontDestroyOnLoad(gameObject);
    }

    void Start() 
    {
        if(PlayerPrefs.HasKey("MyChar"))
        {
            role = PlayerPrefs.GetInt("MyChar");
        } else
        {
            role = 0;
            PlayerPrefs.SetInt("MyChar", role);
        }
    }

}
