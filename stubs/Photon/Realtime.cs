// Stand-in for Photon Realtime's room and player types (Photon can't be had here).
using System.Collections.Generic;

namespace Photon.Realtime
{
    public class Player
    {
        public string NickName;
        public int ActorNumber;
    }

    public class RoomOptions
    {
        public bool IsVisible = true;
        public bool IsOpen = true;
        public int MaxPlayers;
    }

    public class Room
    {
        public string Name;
        public bool IsOpen;
        public bool IsVisible;
        public int MaxPlayers;
        internal List<Player> players = new List<Player>();
        internal Player master;
        internal int lastActor;

        internal bool HasSpace()
        {
            return IsOpen && (MaxPlayers == 0 || players.Count < MaxPlayers);
        }

        internal void Enter(Player player)
        {
            player.ActorNumber = ++lastActor;
            players.Add(player);
            // The first player stays master even after leaving; Photon hands the master-client
            // role to a remaining player.
            master = master ?? player;
        }
    }

    public class AppSettings
    {
        public string AppIdChat;
    }
}
