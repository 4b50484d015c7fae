/*
 * Drives a room's life cycle. It is a persistent singleton in which a newer instance replaces the
 * older one. It counts players as they join and leave. With delayStart, it runs a countdown that
 * shortens once the room is full, and then has the master load the multiplayer scene. After that
 * scene loads, each client either spawns its network player at once or reports to the master. The
 * master waits until every player has reported and then tells all clients to spawn.
 */
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Phoom : MonoBehaviourPunCallbacks
{

    public static Phoom room;
    private PhotonView PV;

    public bool Game;

    public int currentScence;

    Player[] photonPlayers;
    public int waitingPlayers;
    public int numInRoom;

    public int playingPlayers;

    bool readytoCount;
    bool readytoStart;
    public float startingTime;

    float notFullCountdown;
    float fullRoomCountdown;
    float timetoStart;

    private void Awake()
    {

        if (room == null)
        {
            room = this; 
        }
        else
        {
            if(room != this)
            {
                // Unlike MultiplayerSettings, the older instance is destroyed here and the new one
                // takes over.
                Destroy(room.gameObject);
                room = this;
            }
        }
        DontDestroyOnLoad(this.gameObject);
    }


    public override void OnEnable()
    {
        base.OnEnable();
        PhotonNetwork.AddCallbackTarget(this);
        // The sceneLoaded subscription is paired with its removal in OnDisable, so a disabled or
        // destroyed instance no longer reacts to scene loads.
        SceneManager.sceneLoaded += Onfinishedload;
    }

    public override void OnDisable()
    {
        base.OnDisable();
        PhotonNetwork.RemoveCallbackTarget(this);
        SceneManager.sceneLoaded -= Onfinishedload;
    }

    // Start is called before the first frame update
    void Start()
    {
        PV = GetComponent<PhotonView>();
        readytoCount = false;
        readytoStart = false;
        notFullCountdown = timetoStart;
        // A full room always counts down from 6 seconds, whatever startingTime is.
        fullRoomCountdown = 6;
        timetoStart = startingTime;
    }

    // Update is called once per frame
    void Update()
    {

        if (MultiplayerSettings.multiplayerSetting.delayStart)
        {
            // While only one player is waiting, restartTimer runs every frame, so no countdown can
            // advance for a lone player.
            if (waitingPlayers == 1)
            {
                restartTimer();
            }
            if (!Game)
            {
                if (readytoStart)
                {
                    // A full room takes priority and overwrites both other timers. For example,
                    // with notFullCountdown at 12, the shown time drops to about 6.
                    fullRoomCountdown = fullRoomCountdown - Time.deltaTime;
                    notFullCountdown = fullRoomCountdown;
                    timetoStart = notFullCountdown;

                }
                else if (readytoCount)
                {

                    notFullCountdown = notFullCountdown - Time.deltaTime;
                    timetoStart = notFullCountdown;

                }

                Debug.Log("Time to start" + timetoStart);

                // Because StartGame sets Game, this check stops being reached after the first
                // start.
                if (timetoStart <= 0)
                {
                    StartGame();
                }
            }
           

        }



    }


    public override void OnJoinedRoom()
    {
        base.OnJoinedRoom();

        Debug.Log("Joined!");

        photonPlayers = PhotonNetwork.PlayerList;
        // The player list includes this client, so the count here is the joiner's position. For
        // example, the third player to join gets the NickName "3".
        waitingPlayers = photonPlayers.Length;
        numInRoom = waitingPlayers;
        PhotonNetwork.NickName = numInRoom.ToString();
        if (MultiplayerSettings.multiplayerSetting.delayStart)
        {
            Debug.Log("Waiting for the room and the players");

            if (waitingPlayers > 1)
            {
                readytoCount = true;
            }

            if (waitingPlayers == MultiplayerSettings.multiplayerSetting.maxPlayers)
            {
                readytoStart = true;
                // When a joiner fills the room, a non-master joiner closes it here and the master
                // returns without closing it. OnPlayerEnteredRoom does the reverse.
                if (PhotonNetwork.IsMasterClient)
                {
                    return;
                }

                PhotonNetwork.CurrentRoom.IsOpen = false;

            }

        }
        else
        {
            //Cause there's no delay
            StartGame();
        }
        

    }

    public override void OnPlayerEnteredRoom(Player newPlayer)
    {
        base.OnPlayerEnteredRoom(newPlayer);
        Debug.Log("Someone else joined");

        photonPlayers = PhotonNetwork.PlayerList;
        // Incremented rather than reread from photonPlayers. It is kept in step with
        // OnPlayerLeftRoom's decrement.
        waitingPlayers++;

        if (MultiplayerSettings.multiplayerSetting.delayStart)
        {

            Debug.Log("Waiting for more room and players?");


            if (waitingPlayers > 1)
            {
                readytoCount = true;
            }

            if (waitingPlayers == MultiplayerSettings.multiplayerSetting.maxPlayers)
            {
                readytoStart = true;

                if (!PhotonNetwork.IsMasterClient)
                {
                    return;
                }

                PhotonNetwork.CurrentRoom.IsOpen = false;

            }

        }
    }

    void StartGame()
    {
        // Every client marks the game as started. Only the master goes on to close the room and
        // load the level.
        Game = true;

        if (!PhotonNetwork.IsMasterClient)
        {
            return;
        }


        if (MultiplayerSettings.multiplayerSetting.delayStart)
        {
            PhotonNetwork.CurrentRoom.IsOpen = false;
        }
            

        // PhotonNetwork.LoadLevel loads the multiplayer scene on the master. The sceneLoaded
        // handler then takes over.
        PhotonNetwork.LoadLevel(MultiplayerSettings.multiplayerSetting.multiScene);

    }


    /// <summary>
    /// Returns both countdowns to their starting values and clears both readiness flags, so
    /// counting starts over when players arrive again.
    /// </summary>
    void restartTimer()
    {
        notFullCountdown = startingTime;
        timetoStart = startingTime;
        fullRoomCountdown = 6;
        readytoCount = false;
        readytoStart = false;

    }


     void Onfinishedload(Scene s, LoadSceneMode m)
    {
        // Scenes are matched by build index against MultiplayerSettings.multiScene.
        currentScence = s.buildIndex;

        if(currentScence == MultiplayerSettings.multiplayerSetting.multiScene)
        {
            Game = true;

            if (MultiplayerSettings.multiplayerSetting.delayStart)
            {

                // With a delayed start, only the master is told this client has loaded. Spawning
                // waits for all players.
                PV.RPC("RPC_LoadedGameScene", RpcTarget.MasterClient);

            }
            else
            {
                // Called directly rather than as an RPC, so each client spawns only its own
                // network player.
                RPC_CreatePlayer();
            }


        }


    }




    [PunRPC]

    void RPC_LoadedGameScene()
    {

        // Runs on the master only. With four players, the fourth report makes the count equal the
        // list length and triggers spawning on every client.
        playingPlayers++;

            if (playingPlayers == PhotonNetwork.PlayerList.Length)
            {

                PV.RPC("RPC_CreatePlayer", RpcTarget.All);

            }
        

    }


    [PunRPC]
    void RPC_CreatePlayer()
    {
        // Loads "PhotonPrefabs/PhotonNetworkPlayer" from Resources and creates a networked copy
        // owned by the calling client, at this object's position.
        PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs", "PhotonNetworkPlayer"), transform.position, Quaternion.identity, 0);
    }


    public override void OnPlayerLeftRoom(Player otherPlayer)
    {
        base.OnPlayerLeftRoom(otherPlayer);
        Debug.Log(otherPlayer.NickName + "ragequit.");
        waitingPlayers--;
        if (Game)
        {
            // playingPlayers is only counted once the game has started, so it is decremented only
            // then.
            playingPlayers--;
        }

    }


}
