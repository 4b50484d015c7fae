/*
 * Holds a networked avatar's role stats and picks its model and movement script. In Awake the
 * owner sends its role through a buffered RPC, so every client, including ones that join later,
 * runs RPC_AddChar for this avatar; remote copies remove their camera and audio listener so each
 * client keeps only its own. RPC_AddChar spawns the role's model as a child and replaces the
 * defaults set in Awake. AvatarCom reads HP, maxHP, Ammo, CooldownLimit and Charval from here and
 * calls stopmove on death.
 */
using UnityEngine;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine.UI;
public class AvatarSetup : MonoBehaviour
{
    private PhotonView PV;
    public GameObject mychar;
    public int Charval; //Character type array val
    public double HP;
    public int maxHP;
    public int AD; //For deciding how much a character can damage back.
    public Camera cam;
    public AudioListener AL;
    private Playermovement MS;
    private betterrailscript MS2;
    private Dronemove MS3;
    private camerafollow CS;
    public Slider heal;
    public Rigidbody rb;
    public GameObject EngineeringSphere;
    public int Ammo;
    /// <summary>
    /// Heat threshold for AvatarCom's overheat; 240 by default, 300 for role 3 and -1 for
    /// spectators.
    /// </summary>
    public int CooldownLimit;
    public int cooldownps;
    void Awake()
    {
        PV = GetComponent<PhotonView>();
        MS = GetComponent<Playermovement>();
        MS2 = GetComponent<betterrailscript>();
        MS3 = GetComponent<Dronemove>();
        CS = GetComponent<camerafollow>();
        rb = GetComponent<Rigidbody>();
        // Defaults for any role RPC_AddChar doesn't override; role 2 keeps HP 100.
        HP = 100;
        maxHP = 100;
        Ammo = 0;
        CooldownLimit = 240;
        cooldownps = 40;
        if (PV.IsMine)
        {
            // Sends the local player's role; AllBuffered replays it for clients who join later.
            PV.RPC("RPC_AddChar", RpcTarget.AllBuffered, Playerinfo.PI.role);
        }
        else
        {
            Destroy(cam);
            Destroy(AL);
            Debug.Log("Camera and AL destory");
        }

    }

    /// <summary>
    /// Freezes the avatar on death through the Playermovement and camerafollow hooks and by
    /// disabling the rail and drone scripts.
    /// </summary>
    public void stopmove()
    {
        MS.youdeadson(true);
        MS2.enabled = false; MS3.enabled = false;
        CS.youdedson();
    }
    public int returnchra()
    {
        return Charval;
    }
    [PunRPC]
    void RPC_AddChar(int whichr)
    {
        Charval = whichr;
        if (whichr == Role.REPORTER)
        {
            Debug.Log("Rpc_addchar function calls for me to spawn at the rail you tard");
            // The reporter starts at gamesetup's first rail point rather than at the avatar's
            // position.
            mychar = Instantiate(Playerinfo.PI.allroles[whichr], gamesetup.GS.otherrails[0].position, transform.rotation, transform);
            MS.enabled = false; MS2.enabled = true;
            HP = 600; maxHP = 600;
            Ammo = 500;
        }
        else if (whichr == 1)
        {
            mychar = Instantiate(Playerinfo.PI.allroles[whichr], transform.position+new Vector3(0f,0.05f,0f), transform.rotation, transform);
            HP = 200; maxHP = 200;
        }
        else if (whichr == 2)
        {
            Debug.Log("It's a drone niba");
            mychar = Instantiate(Playerinfo.PI.allroles[whichr], transform.position, transform.rotation, transform);
            MS.enabled = false; MS3.enabled = true;
            Ammo = 500;
        }
        else if (whichr == 3)
        {
            Debug.Log("Hero boi");
            mychar = Instantiate(Playerinfo.PI.allroles[whichr], transform.position, transform.rotation, transform);
            HP = 300; maxHP = 300;
            CooldownLimit = 300;
        }
        else if (whichr == Role.GUARD)
        {
            mychar = Instantiate(Playerinfo.PI.allroles[whichr], transform.position, transform.rotation, transform);
            HP = 500; maxHP = 500;
        }
        else if (whichr == 5)
        {
            mychar = Instantiate(Playerinfo.PI.allroles[whichr], transform.position, transform.rotation, transform);
            HP = 150; maxHP = 150;
        }
        else if (whichr == Role.ENGINEER)
        {
            // Engineer and spectator models come from fixed indexes 5 and 6 of the role prefab
            // list, not from whichr.
            mychar = Instantiate(Playerinfo.PI.allroles[5], transform.position, transform.rotation, transform);
            HP = 1000; maxHP = 1000; Ammo = 10;
            MS2.enabled = false; MS3.enabled = false; MS.enabled = false;
        }
        else if (whichr == Role.SPECTATOR)
        {
            mychar = Instantiate(Playerinfo.PI.allroles[6], transform.position, transform.rotation, transform);
            MS.enabled = false; MS2.enabled = false; MS3.enabled = false; CS.enabled = false; CooldownLimit = -1;
        }
    }

}
