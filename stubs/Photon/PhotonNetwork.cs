// Stand-in for Photon PUN's client (Photon.Pun) with a small in-process stand-in of the Photon server: rooms live
// in the PhotonHandler object, answers reach the callback targets on a later frame, and other players exist only
// when the start's join/leave commands (PhotonServer) say so. They run no code of their own.
using System;
using System.Collections.Generic;
using System.Linq;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Photon.Pun
{
    public enum RpcTarget
    {
        All,
        Others,
        MasterClient,
        AllBuffered,
        OthersBuffered,
        AllViaServer
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class PunRPC : Attribute
    {
    }

    public class ServerSettings
    {
        public AppSettings AppSettings = new AppSettings();
    }

    public class PhotonView : Component
    {
        public int ViewID;
        internal int owner;

        public int OwnerActorNr { get { return owner; } }

        public bool IsMine { get { return owner == 0 ? PhotonNetwork.IsMasterClient : owner == PhotonNetwork.handler.local.ActorNumber; } }

        public void RPC(string methodName, RpcTarget target, params object[] parameters)
        {
            // Runs the method only on this client, on this one object's MonoBehaviours; PUN also
            // sends the call to the other clients the target names.
            if (target == RpcTarget.Others || target == RpcTarget.OthersBuffered || (target == RpcTarget.MasterClient && !PhotonNetwork.IsMasterClient))
            {
                return;
            }
            foreach (Component c in gameObject.components.ToArray())
            {
                if (c is MonoBehaviour mb && Engine.Find(mb.GetType(), methodName)?.IsDefined(typeof(PunRPC), true) == true)
                {
                    Engine.Call(mb, methodName, parameters);
                }
            }
        }
    }

    public class MonoBehaviourPunCallbacks : MonoBehaviour
    {
        public virtual void OnEnable()
        {
            PhotonNetwork.AddCallbackTarget(this);
        }

        public virtual void OnDisable()
        {
            PhotonNetwork.RemoveCallbackTarget(this);
        }

        public virtual void OnConnectedToMaster()
        {
        }

        public virtual void OnJoinedRoom()
        {
        }

        public virtual void OnJoinRandomFailed(short returnCode, string message)
        {
        }

        public virtual void OnCreateRoomFailed(short returnCode, string message)
        {
        }

        public virtual void OnPlayerEnteredRoom(Player newPlayer)
        {
        }

        public virtual void OnPlayerLeftRoom(Player otherPlayer)
        {
        }
    }

    class PhotonHandler : MonoBehaviour
    {
        internal List<MonoBehaviourPunCallbacks> targets = new List<MonoBehaviourPunCallbacks>();
        internal List<(int frame, Action answer)> inbox = new List<(int, Action)>();
        internal Dictionary<string, Room> rooms = new Dictionary<string, Room>();
        internal ServerSettings settings = new ServerSettings();
        internal Player local = new Player();
        internal Room room;
        internal bool connected, sync;
        internal int lastView = 1000;

        void Update()
        {
            foreach (var message in inbox.ToArray())
            {
                if (message.frame < Engine.frame)
                {
                    inbox.Remove(message);
                    message.answer();
                }
            }
        }

        internal void Answer(Action change, Action<MonoBehaviourPunCallbacks> callback, Room entered = null)
        {
            inbox.Add((Engine.frame, () =>
            {
                if (entered != null && !entered.HasSpace())
                {
                    return;
                }
                change?.Invoke();
                targets.ToArray().ToList().ForEach(callback);
            }));
        }

        internal void Join(Room joined, Player player)
        {
            joined.Enter(player);
            if (player == local)
            {
                room = joined;
            }
        }

        internal void Leave(Room left, Player player)
        {
            left.players.Remove(player);
            if (left.players.Count == 0)
            {
                rooms.Remove(left.Name);
            }
            if (player == local)
            {
                room = null;
            }
        }
    }

    public static class PhotonNetwork
    {
        static PhotonHandler current;

        internal static PhotonHandler handler
        {
            get
            {
                if (current == null)
                {
                    GameObject go = new GameObject("PhotonMono");
                    UnityEngine.Object.DontDestroyOnLoad(go);
                    current = go.AddComponent<PhotonHandler>();
                }
                return current;
            }
        }

        public static bool IsConnected { get { return handler.connected; } }
        public static bool IsMasterClient { get { return handler.room != null && handler.room.master == handler.local; } }
        public static string NickName { get { return handler.local.NickName; } set { handler.local.NickName = value; } }
        public static Player[] PlayerList { get { return handler.room?.players.OrderBy(p => p.ActorNumber).ToArray() ?? new Player[0]; } }
        public static Room CurrentRoom { get { return handler.room; } }
        public static bool AutomaticallySyncScene { get { return handler.sync; } set { handler.sync = value; } }
        /// <summary>
        /// This is Engine time since the last Reset, not the server-synchronized time that PUN
        /// gives.
        /// </summary>
        public static double Time { get { return Engine.now; } }
        public static ServerSettings PhotonServerSettings { get { return handler.settings; } }

        public static bool ConnectUsingSettings()
        {
            handler.Answer(() => handler.connected = true, t => t.OnConnectedToMaster());
            return true;
        }

        public static bool JoinRandomRoom()
        {
            Room found = handler.rooms.Values.FirstOrDefault(r => r.IsVisible && r.HasSpace());
            if (found == null)
            {
                handler.Answer(null, t => t.OnJoinRandomFailed(32760, "No match found"));
            }
            else
            {
                handler.Answer(() => handler.Join(found, handler.local), t => t.OnJoinedRoom());
            }
            return true;
        }

        public static bool CreateRoom(string roomName, RoomOptions roomOptions)
        {
            if (handler.rooms.ContainsKey(roomName))
            {
                handler.Answer(null, t => t.OnCreateRoomFailed(32766, "A game with the specified id already exist."));
                return true;
            }
            Room made = new Room { Name = roomName, IsOpen = roomOptions.IsOpen, IsVisible = roomOptions.IsVisible, MaxPlayers = roomOptions.MaxPlayers };
            handler.rooms[roomName] = made;
            handler.Answer(() => handler.Join(made, handler.local), t => t.OnJoinedRoom());
            return true;
        }

        /// <summary>
        /// Leaves at once and calls no OnLeftRoom; in PUN the room is left asynchronously, with
        /// OnLeftRoom first and OnConnectedToMaster after.
        /// </summary>
        public static bool LeaveRoom(bool becomeInactive = true)
        {
            if (handler.room != null)
            {
                handler.Leave(handler.room, handler.local);
            }
            handler.Answer(null, t => t.OnConnectedToMaster());
            return true;
        }

        /// <summary>
        /// Drops the room and IsConnected at once with no callback, whereas PUN disconnects
        /// asynchronously and calls OnDisconnected.
        /// </summary>
        public static void Disconnect()
        {
            if (handler.room != null)
            {
                handler.Leave(handler.room, handler.local);
            }
            handler.connected = false;
        }

        /// <summary>
        /// Loads only this client's scene; AutomaticallySyncScene is stored but nothing here reads
        /// it, while PUN makes the other clients follow.
        /// </summary>
        public static void LoadLevel(int levelNumber)
        {
            SceneManager.LoadScene(levelNumber);
        }

        public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group = 0)
        {
            // As PUN does, the copy gets its views and owner before it wakes.
            GameObject prefab = Resources.Load(prefabName) as GameObject;
            // No room is required here and group is ignored; PUN refuses to instantiate outside a
            // room and returns null.
            prefab.active = false;
            GameObject made = UnityEngine.Object.Instantiate(prefab, position, rotation);
            prefab.active = true;
            Own(made.transform);
            made.SetActive(true);
            return made;
        }

        static void Own(Transform t)
        {
            PhotonView view = t.GetComponent<PhotonView>();
            if (view != null)
            {
                view.owner = handler.local.ActorNumber;
                // ViewIDs count up from 1001 across all owners, whereas PUN gives each actor its
                // own block of IDs.
                view.ViewID = ++handler.lastView;
            }
            for (int i = 0; i < t.childCount; i++)
            {
                Own(t.GetChild(i));
            }
        }

        public static void AddCallbackTarget(object target)
        {
            // Only MonoBehaviourPunCallbacks are kept; PUN also accepts other objects that
            // implement its callback interfaces.
            if (target is MonoBehaviourPunCallbacks callbacks && !handler.targets.Contains(callbacks))
            {
                handler.targets.Add(callbacks);
            }
        }

        public static void RemoveCallbackTarget(object target)
        {
            handler.targets.Remove(target as MonoBehaviourPunCallbacks);
        }
    }

    public static class PhotonServer
    {
        public static void Join(string nickName)
        {
            PhotonHandler h = PhotonNetwork.handler;
            Player other = new Player { NickName = nickName };
            if (h.room == null)
            {
                Room open = h.rooms.Values.FirstOrDefault(r => r.IsVisible && r.HasSpace());
                if (open == null)
                {
                    open = new Room { Name = "Room" + nickName, IsOpen = true, IsVisible = true };
                    h.rooms[open.Name] = open;
                }
                open.Enter(other);
            }
            else
            {
                Room joined = h.room;
                h.Answer(() => joined.Enter(other), t => t.OnPlayerEnteredRoom(other), joined);
            }
        }

        public static void Leave(string nickName)
        {
            PhotonHandler h = PhotonNetwork.handler;
            Player other = h.room?.players.FirstOrDefault(p => p.NickName == nickName && p != h.local);
            if (other != null)
            {
                Room left = h.room;
                h.Answer(() => h.Leave(left, other), t => t.OnPlayerLeftRoom(other));
            }
        }
    }
}
