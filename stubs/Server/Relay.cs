// Stand-in for Photon's cloud: the relay that the Photon stand-in (stubs/Engine/Photon.cs) talks to.
// TCP on 127.0.0.1 only; one JSON object a line each way, {"op": ...}. Rooms by name with max
// players, visibility and custom properties (tagged strings such as "i:50", compared as they are);
// random join matches the expected properties and max players in a visible room with a free place;
// events go to the others in the room or to all; a closed connection leaves the room and the others
// are told. Prints one line per action.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

namespace LudoServer
{
    /// <summary>
    /// Keeps rooms and clients in lists guarded by one lock. An accept thread registers each
    /// connection and starts a reader thread, which hands every parsed line to Handle under that
    /// lock and, when the stream ends, takes the client out of its room. A successful create, join
    /// or random first leaves the client's current room. Entering gives the client the room's next
    /// actor number and tells the others; leaving tells those remaining and drops the room once it
    /// is empty.
    /// </summary>
    public class Relay
    {
        class Client
        {
            public int Id;
            public StreamWriter Writer;
            public TcpClient Tcp;
            public Room Room;
            public int Actor;
        }

        class Room
        {
            public string Name;
            public int MaxPlayers;
            public bool Visible;
            public JsonObject Props;
            public int NextActor = 1;
            public readonly List<Client> Players = new List<Client>();
            public bool Full { get { return MaxPlayers > 0 && Players.Count >= MaxPlayers; } }
        }

        readonly object gate = new object();
        readonly List<Room> rooms = new List<Room>();
        readonly List<Client> clients = new List<Client>();
        TcpListener listener;
        int port;
        int nextClient = 1;

        public Relay(int port)
        {
            this.port = port;
        }

        /// <summary>The port listened on (the one given at Start, or the one picked when 0 was given).</summary>
        public int Port { get { return port; } }

        public void Start()
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Console.WriteLine("[relay] listening on 127.0.0.1:" + port);
            new Thread(Accept) { IsBackground = true, Name = "relay accept" }.Start();
        }

        void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient tcp = listener.AcceptTcpClient();
                    Client c = new Client { Tcp = tcp };
                    NetworkStream stream = tcp.GetStream();
                    c.Writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
                    lock (gate)
                    {
                        c.Id = nextClient++;
                        clients.Add(c);
                        Console.WriteLine("[relay] client " + c.Id + " connected");
                        Send(c, new JsonObject { ["op"] = "connected" });
                    }
                    new Thread(() => Read(c, new StreamReader(stream, new UTF8Encoding(false)))) { IsBackground = true, Name = "relay client" }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        void Read(Client c, StreamReader reader)
        {
            try
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    JsonObject m = JsonNode.Parse(line).AsObject();
                    lock (gate) Handle(c, m);
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            lock (gate)
            {
                Leave(c);
                clients.Remove(c);
                c.Tcp.Close();
                Console.WriteLine("[relay] client " + c.Id + " disconnected");
            }
        }

        void Handle(Client c, JsonObject m)
        {
            switch ((string)m["op"])
            {
                case "create":
                {
                    string name = (string)m["room"];
                    if (Find(name) != null)
                    {
                        Console.WriteLine("[relay] client " + c.Id + " cannot create room " + name + ": the name is taken");
                        Send(c, Failure("create_failed", 1, "A room with this name exists already."));
                        return;
                    }
                    Leave(c);
                    Room room = new Room
                    {
                        Name = name,
                        MaxPlayers = (int)m["max"],
                        Visible = (bool)m["visible"],
                        Props = (JsonObject)m["props"].DeepClone(),
                    };
                    rooms.Add(room);
                    Console.WriteLine("[relay] client " + c.Id + " created room " + name + " (max " + room.MaxPlayers + ", " + (room.Visible ? "visible" : "hidden") + ", " + room.Props.ToJsonString() + ")");
                    Enter(c, room);
                    return;
                }
                case "join":
                {
                    string name = (string)m["room"];
                    Room room = Find(name);
                    if (room == null || room.Full)
                    {
                        string why = room == null ? "no such room" : "the room is full";
                        Console.WriteLine("[relay] client " + c.Id + " cannot join room " + name + ": " + why);
                        Send(c, Failure("join_failed", room == null ? 2 : 3, why));
                        return;
                    }
                    Leave(c);
                    Enter(c, room);
                    return;
                }
                case "random":
                {
                    int max = (int)m["max"];
                    JsonObject expected = (JsonObject)m["props"];
                    Room found = null;
                    foreach (Room room in rooms)
                        if (room.Visible && !room.Full && room != c.Room && (max == 0 || room.MaxPlayers == max) && Matches(room.Props, expected))
                        {
                            found = room;
                            break;
                        }
                    if (found == null)
                    {
                        Console.WriteLine("[relay] client " + c.Id + " found no random room for " + expected.ToJsonString() + " (max " + max + ")");
                        Send(c, Failure("random_failed", 4, "No room fits."));
                        return;
                    }
                    Leave(c);
                    Enter(c, found);
                    return;
                }
                case "raise":
                {
                    if (c.Room == null)
                    {
                        Console.WriteLine("[relay] client " + c.Id + " raised event " + (int)m["code"] + " outside a room; dropped");
                        return;
                    }
                    bool all = (string)m["to"] == "All";
                    JsonObject ev = new JsonObject { ["op"] = "event", ["code"] = (int)m["code"], ["actor"] = c.Actor, ["data"] = m["data"].DeepClone() };
                    int sent = 0;
                    foreach (Client p in c.Room.Players)
                        if (all || p != c) { Send(p, (JsonObject)ev.DeepClone()); sent++; }
                    Console.WriteLine("[relay] room " + c.Room.Name + " actor " + c.Actor + " event " + (int)m["code"] + " " + m["data"].ToJsonString() + " to " + (all ? "all" : "others") + " (" + sent + ")");
                    return;
                }
            }
        }

        void Enter(Client c, Room room)
        {
            c.Room = room;
            c.Actor = room.NextActor++;
            room.Players.Add(c);
            int count = 0;
            foreach (Room r in rooms) count += r.Players.Count;
            Console.WriteLine("[relay] client " + c.Id + " joined room " + room.Name + " as actor " + c.Actor + " (" + room.Players.Count + "/" + room.MaxPlayers + ")");
            Send(c, new JsonObject { ["op"] = "joined", ["room"] = room.Name, ["actor"] = c.Actor, ["count"] = count });
            foreach (Client p in room.Players)
                if (p != c) Send(p, new JsonObject { ["op"] = "entered", ["actor"] = c.Actor });
        }

        void Leave(Client c)
        {
            Room room = c.Room;
            if (room == null) return;
            room.Players.Remove(c);
            c.Room = null;
            Console.WriteLine("[relay] actor " + c.Actor + " left room " + room.Name);
            foreach (Client p in room.Players) Send(p, new JsonObject { ["op"] = "left", ["actor"] = c.Actor });
            if (room.Players.Count == 0)
            {
                rooms.Remove(room);
                Console.WriteLine("[relay] room " + room.Name + " closed");
            }
        }

        Room Find(string name)
        {
            foreach (Room r in rooms) if (r.Name == name) return r;
            return null;
        }

        static bool Matches(JsonObject props, JsonObject expected)
        {
            foreach (KeyValuePair<string, JsonNode> e in expected)
            {
                JsonNode have;
                if (!props.TryGetPropertyValue(e.Key, out have) || (string)have != (string)e.Value) return false;
            }
            return true;
        }

        static JsonObject Failure(string op, int error, string text)
        {
            return new JsonObject { ["op"] = op, ["error"] = error, ["text"] = text };
        }

        static void Send(Client c, JsonObject m)
        {
            try { c.Writer.WriteLine(m.ToJsonString()); }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
        }
    }
}
