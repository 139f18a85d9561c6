// Stand-in for the small Photon PUN / Realtime / ExitGames types the scripts name:
// Hashtable, SendOptions, EventData, RaiseEventOptions, ReceiverGroup, RoomOptions, TypedLobby,
// Player, the server settings, and the empty Photon.Chat and SimpleJSON namespaces.
using System;
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    /// <summary>Room properties: `new Hashtable(){{"coin", 50}}`.</summary>
    public class Hashtable : Dictionary<object, object> { }

    public class SendOptions
    {
        public bool Reliability;
    }

    /// <summary>An event as it arrives: its code and the object[] the sender raised.</summary>
    public class EventData
    {
        public byte Code;
        public object CustomData;
    }
}

namespace Photon.Realtime
{
    using ExitGames.Client.Photon;

    public enum ReceiverGroup { Others, All }

    public class RaiseEventOptions
    {
        public ReceiverGroup Receivers;
    }

    public class RoomOptions
    {
        public bool IsVisible = true;
        public byte MaxPlayers;
        public string[] CustomRoomPropertiesForLobby;
        public Hashtable CustomRoomProperties;
    }

    public class TypedLobby
    {
        public static readonly TypedLobby Default = new TypedLobby();
    }

    /// <summary>A player in the room, known by the actor number the relay gave it.</summary>
    public class Player
    {
        public int ActorNumber;
    }

    public class AppSettings
    {
        public string FixedRegion;
    }

    /// <summary>PhotonNetwork.NetworkingClient: events from the room arrive through EventReceived.</summary>
    public class LoadBalancingClient
    {
        public event Action<EventData> EventReceived;

        internal Delegate[] EventHandlers()
        {
            Action<EventData> handlers = EventReceived;
            return handlers == null ? new Delegate[0] : handlers.GetInvocationList();
        }
    }
}

namespace Photon.Pun
{
    public class ServerSettings
    {
        public Photon.Realtime.AppSettings AppSettings = new Photon.Realtime.AppSettings();
    }
}

// Named only in `using` lines; a namespace needs a type to exist in the assembly.
namespace Photon.Chat { internal static class ChatNamespace { } }
namespace SimpleJSON { internal static class SimpleJsonNamespace { } }
