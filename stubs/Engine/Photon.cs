// Stand-in for Photon PUN's PhotonNetwork and MonoBehaviourPunCallbacks: a client of the relay in
// stubs/Server (LudoServer.Relay), reached over loopback TCP at the setting LUDO_RELAY
// (host:port, default 127.0.0.1:5056).
// Wire: one JSON object a line each way, {"op": ...}. Event data and room properties travel as
// tagged strings, "i:5", "s:text", "b:1"/"b:0", "f:1.5", "n:" (null), so that an int arrives as an
// int and a string as a string. A background thread reads the lines into a queue; the queue is
// emptied on the main thread in each frame (EngineHost.Runner.OnFrame), where the callbacks run.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using ExitGames.Client.Photon;
using Photon.Realtime;
using UnityEngine;

namespace Photon.Pun
{
    /// <summary>A script that gets the room callbacks while it is enabled.</summary>
    public class MonoBehaviourPunCallbacks : MonoBehaviour
    {
        public virtual void OnEnable() { PhotonNetwork.AddCallbackTarget(this); }
        public virtual void OnDisable() { PhotonNetwork.RemoveCallbackTarget(this); }

        public virtual void OnConnectedToMaster() { }
        public virtual void OnJoinedRoom() { }
        public virtual void OnCreateRoomFailed(short returnCode, string message) { }
        public virtual void OnJoinRoomFailed(short returnCode, string message) { }
        public virtual void OnJoinRandomFailed(short returnCode, string message) { }
        public virtual void OnPlayerEnteredRoom(Player newPlayer) { }
        public virtual void OnPlayerLeftRoom(Player otherPlayer) { }
    }

    public static class PhotonNetwork
    {
        public static ServerSettings PhotonServerSettings { get; } = new ServerSettings();
        public static LoadBalancingClient NetworkingClient { get; } = new LoadBalancingClient();
        /// <summary>Players in all rooms of the relay, as of the last room joined.</summary>
        public static int CountOfPlayersInRooms { get; private set; }

        static RelayConnection connection;
        static readonly List<object> targets = new List<object>();

        /// <summary>
        /// Ignores PhotonServerSettings, AppSettings.FixedRegion included, and connects to the
        /// relay address instead of a Photon server region.
        /// </summary>
        public static bool ConnectUsingSettings()
        {
            if (connection != null) return false;
            string relay = Environment.GetEnvironmentVariable("LUDO_RELAY");
            if (string.IsNullOrEmpty(relay)) relay = "127.0.0.1:5056";
            int colon = relay.LastIndexOf(':');
            try
            {
                connection = new RelayConnection(relay.Substring(0, colon), int.Parse(relay.Substring(colon + 1)));
            }
            catch (SocketException e)
            {
                Console.WriteLine("photon: cannot reach the relay at " + relay + ": " + e.Message);
                return false;
            }
            EngineHost.Runner.OnFrame -= Pump;
            EngineHost.Runner.OnFrame += Pump;
            return true;
        }

        /// <summary>Closes the connection; the relay takes the player out of its room. Does nothing when not connected.</summary>
        public static void Disconnect()
        {
            // Unlike Photon, no OnDisconnected callback is raised, here or when the relay closes
            // the connection.
            if (connection == null) return;
            connection.Close();
            connection = null;
        }

        /// <summary>
        /// The typed lobby and the options' CustomRoomPropertiesForLobby are ignored; only the
        /// name, player limit, visibility and custom properties reach the relay.
        /// </summary>
        public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
        {
            return Send(new JsonObject
            {
                ["op"] = "create",
                ["room"] = roomName,
                ["max"] = (int)roomOptions.MaxPlayers,
                ["visible"] = roomOptions.IsVisible,
                ["props"] = EncodeProps(roomOptions.CustomRoomProperties),
            });
        }

        public static bool JoinRoom(string roomName)
        {
            return Send(new JsonObject { ["op"] = "join", ["room"] = roomName });
        }

        public static bool JoinRandomRoom(Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers)
        {
            return Send(new JsonObject
            {
                ["op"] = "random",
                ["max"] = (int)expectedMaxPlayers,
                ["props"] = EncodeProps(expectedCustomRoomProperties),
            });
        }

        /// <summary>
        /// The send options are ignored, and the content must be an object[], since any other value
        /// fails the cast, whereas Photon sends any value its serializer supports.
        /// </summary>
        public static bool RaiseEvent(byte eventCode, object eventContent, RaiseEventOptions raiseEventOptions, SendOptions sendOptions)
        {
            JsonArray data = new JsonArray();
            foreach (object item in (object[])eventContent) data.Add(Encode(item));
            return Send(new JsonObject
            {
                ["op"] = "raise",
                ["code"] = (int)eventCode,
                ["to"] = raiseEventOptions.Receivers.ToString(),
                ["data"] = data,
            });
        }

        public static void AddCallbackTarget(object target)
        {
            if (!targets.Contains(target)) targets.Add(target);
        }

        public static void RemoveCallbackTarget(object target)
        {
            targets.Remove(target);
        }

        static bool Send(JsonObject message)
        {
            if (connection == null) return false;
            connection.Send(message.ToJsonString());
            return true;
        }

        // Main thread, once a frame: hand each line the relay sent to the callbacks.
        static void Pump()
        {
            JsonObject message;
            while (connection != null && connection.Inbox.TryDequeue(out message)) Handle(message);
        }

        static void Handle(JsonObject m)
        {
            switch ((string)m["op"])
            {
                case "connected":
                    Call("OnConnectedToMaster", t => t.OnConnectedToMaster());
                    break;
                case "joined":
                    CountOfPlayersInRooms = (int)m["count"];
                    Call("OnJoinedRoom", t => t.OnJoinedRoom());
                    break;
                case "create_failed":
                    Call("OnCreateRoomFailed", t => t.OnCreateRoomFailed((short)(int)m["error"], (string)m["text"]));
                    break;
                case "join_failed":
                    Call("OnJoinRoomFailed", t => t.OnJoinRoomFailed((short)(int)m["error"], (string)m["text"]));
                    break;
                case "random_failed":
                    Call("OnJoinRandomFailed", t => t.OnJoinRandomFailed((short)(int)m["error"], (string)m["text"]));
                    break;
                case "entered":
                    // The Player carries only its actor number; Photon's Player also holds the
                    // nickname and custom properties.
                    Player entered = new Player { ActorNumber = (int)m["actor"] };
                    Call("OnPlayerEnteredRoom", t => t.OnPlayerEnteredRoom(entered));
                    break;
                case "left":
                    Player left = new Player { ActorNumber = (int)m["actor"] };
                    Call("OnPlayerLeftRoom", t => t.OnPlayerLeftRoom(left));
                    break;
                case "event":
                    JsonArray data = m["data"].AsArray();
                    object[] content = new object[data.Count];
                    for (int i = 0; i < content.Length; i++) content[i] = Decode((string)data[i]);
                    EventData ev = new EventData { Code = (byte)(int)m["code"], CustomData = content };
                    foreach (Delegate handler in NetworkingClient.EventHandlers())
                    {
                        if (IsDestroyed(handler.Target)) continue;
                        try { ((Action<EventData>)handler)(ev); }
                        catch (Exception e) { EngineHost.Runner.Error(Name(handler.Target) + "." + handler.Method.Name, e); }
                    }
                    break;
                case "closed":
                    Console.WriteLine("photon: the relay closed the connection");
                    Disconnect();
                    break;
            }
        }

        // Calls each callback target that is still registered and not destroyed. An exception is
        // reported as the engine reports a script's, and the other targets still get the callback.
        static void Call(string name, Action<MonoBehaviourPunCallbacks> callback)
        {
            foreach (object target in targets.ToArray())
            {
                if (!targets.Contains(target)) continue;
                if (IsDestroyed(target)) { targets.Remove(target); continue; }
                MonoBehaviourPunCallbacks callbacks = target as MonoBehaviourPunCallbacks;
                if (callbacks == null) continue;
                try { callback(callbacks); }
                catch (Exception e) { EngineHost.Runner.Error(Name(target) + "." + name, e); }
            }
        }

        static bool IsDestroyed(object target)
        {
            UnityEngine.Object unityObject = target as UnityEngine.Object;
            if (unityObject is null) return false;
            Component component = unityObject as Component;
            return unityObject == null || (component is not null && component.gameObject == null);
        }

        static string Name(object target)
        {
            return target == null ? "static" : target.GetType().Name;
        }

        static JsonObject EncodeProps(Hashtable properties)
        {
            JsonObject props = new JsonObject();
            if (properties != null)
                foreach (KeyValuePair<object, object> p in properties) props[p.Key.ToString()] = Encode(p.Value);
            return props;
        }

        /// <summary>
        /// Only null, int, string, bool and float go through. Any other type throws
        /// NotSupportedException, including the byte, long, double, array or Hashtable values that
        /// Photon can serialize.
        /// </summary>
        static string Encode(object value)
        {
            if (value == null) return "n:";
            if (value is int) return "i:" + ((int)value).ToString(CultureInfo.InvariantCulture);
            if (value is string) return "s:" + value;
            if (value is bool) return (bool)value ? "b:1" : "b:0";
            if (value is float) return "f:" + ((float)value).ToString("R", CultureInfo.InvariantCulture);
            throw new NotSupportedException("the Photon stand-in does not send a " + value.GetType().Name);
        }

        static object Decode(string text)
        {
            string value = text.Substring(2);
            switch (text[0])
            {
                case 'i': return int.Parse(value, CultureInfo.InvariantCulture);
                case 's': return value;
                case 'b': return value == "1";
                case 'f': return float.Parse(value, CultureInfo.InvariantCulture);
                default: return null;
            }
        }
    }

    /// <summary>The TCP line connection to the relay, with the reader thread and its queue.</summary>
    sealed class RelayConnection
    {
        public readonly ConcurrentQueue<JsonObject> Inbox = new ConcurrentQueue<JsonObject>();
        readonly TcpClient tcp;
        readonly StreamWriter writer;

        public RelayConnection(string host, int port)
        {
            tcp = new TcpClient();
            tcp.Connect(host, port);
            NetworkStream stream = tcp.GetStream();
            writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
            StreamReader reader = new StreamReader(stream, new UTF8Encoding(false));
            new Thread(() => Read(reader)) { IsBackground = true, Name = "photon relay reader" }.Start();
        }

        void Read(StreamReader reader)
        {
            try
            {
                string line;
                while ((line = reader.ReadLine()) != null) Inbox.Enqueue(JsonNode.Parse(line).AsObject());
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            Inbox.Enqueue(new JsonObject { ["op"] = "closed" });
        }

        public void Send(string line)
        {
            try { writer.WriteLine(line); }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
        }

        public void Close()
        {
            tcp.Close();
        }
    }
}
