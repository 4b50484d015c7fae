/*
 * Holds room size, the delayed-start flag and scene build indices in one object that survives
 * scene loads. The room logic reads these through the static field.
 */
using Photon.Pun;
using UnityEngine;

public class MultiplayerSettings : MonoBehaviour
{
    public static MultiplayerSettings multiplayerSetting;
    public bool delayStart;

    public int maxPlayers;

    public int menuScene;
    public int multiScene;

    void Awake()
    {
        // Singleton
        if ( multiplayerSetting == null )
        {
            multiplayerSetting = this;
        }
        else
        {
            // The first instance is kept. Any later copy destroys its own GameObject.
            if ( multiplayerSetting != this )
            {
                Destroy( this.gameObject );
            }
        }

        DontDestroyOnLoad(this.gameObject);
    }

}
