/*
 * Tests the online modes against the server host's relay: Other holds one TCP connection, sends
 * newline-separated JSON ops (create, join, random, raise), and a background thread collects every
 * line the relay sends back. The local player is driven through Game.Run while Other acts as the
 * remote side; Wait takes matching messages out of the collected list while engine frames run.
 * Event codes carry the meanings the inline comments give, such as 3 and 2 for names, 4 for the
 * stake, 6 for the start, 7 for a roll and 9 for a move. Every data string keeps a type prefix,
 * e.g. "s:Rival" or "i:50".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using EngineHost;
using Xunit;

/// <summary>Online games (prize match, private table, online play, sharing the code). The other side is
/// played through the relay itself with a raw line client, as the second player's Photon client would.</summary>
public class OnlineTests
{
    /// <summary>The other player: one connection to the relay, speaking its line protocol.</summary>
    sealed class Other : IDisposable
    {
        readonly TcpClient tcp = new TcpClient();
        readonly StreamWriter writer;
        readonly List<JsonObject> got = new List<JsonObject>();

        public Other()
        {
            // Game's static constructor sets LUDO_RELAY to "host:port", so both parts are there.
            string[] relay = Environment.GetEnvironmentVariable("LUDO_RELAY").Split(':');
            tcp.Connect(relay[0], int.Parse(relay[1]));
            // UTF-8 without a byte-order mark and "\n" endings, flushed on every write, so each
            // message goes out as one line straight away.
            writer = new StreamWriter(tcp.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
            StreamReader reader = new StreamReader(tcp.GetStream(), new UTF8Encoding(false));
            // The reader is a background thread, so a blocked read does not keep the test process
            // alive.
            new Thread(() =>
            {
                // Each line must be one JSON object. The list is locked because Wait reads it from
                // the test thread. The thread ends quietly when Dispose closes the socket and the
                // read throws.
                try { string line; while ((line = reader.ReadLine()) != null) lock (got) got.Add(JsonNode.Parse(line).AsObject()); }
                catch (IOException) { }
                catch (ObjectDisposedException) { }
            }) { IsBackground = true }.Start();
        }

        public void Send(JsonObject m) { writer.WriteLine(m.ToJsonString()); }

        public void Raise(int code, string to, params string[] data)
        {
            // For example, Raise(6, "All", "s:1") sends
            // {"op":"raise","code":6,"to":"All","data":["s:1"]}.
            JsonArray d = new JsonArray();
            foreach (string s in data) d.Add(s);
            Send(new JsonObject { ["op"] = "raise", ["code"] = code, ["to"] = to, ["data"] = d });
        }

        /// <summary>Runs frames until the relay has sent this op (and event code); returns its data as "s:..." strings.</summary>
        public string[] Wait(string op, int code = 0)
        {
            JsonObject found = null;
            // Takes the earliest matching message; a code of 0 matches any code.
            Paced(() => { lock (got) found = got.FirstOrDefault(m => (string)m["op"] == op && (code == 0 || (int)m["code"] == code)); return found != null; });
            // Removing it means a second Wait for the same op and code finds a later message, not
            // this one.
            lock (got) got.Remove(found);
            // A message with no data gives an empty array.
            return found["data"] == null ? new string[0] : found["data"].AsArray().Select(n => (string)n).ToArray();
        }

        public void Dispose() { tcp.Close(); }
    }

    // Frames at most one a millisecond while waiting, so the relay's replies arrive within the engine time allowed.
    static void Paced(Func<bool> condition)
    {
        // The thread sleeps only when the condition is still false.
        Game.Until(() => { if (condition()) return true; Thread.Sleep(1); return false; });
    }

    /// <summary>The other player waits in a prize room on stake 50; this player picks a colour and is matched as the joiner.</summary>
    static Other JoinPrizeMatch(string mobile)
    {
        // 300 Special coins and 100 Win coins are enough for the stake of 50.
        Game.LogIn(mobile, 300, 100);
        Other other = new Other();
        // The other side creates and joins a visible prize room first, so this player's colour
        // choice finds it and joins as the second player.
        other.Send(new JsonObject { ["op"] = "create", ["room"] = "prize" + mobile, ["max"] = 2, ["visible"] = true, ["props"] = new JsonObject { ["lvl"] = "i:50" } });
        other.Wait("joined");
        Game.Run("click play_mode vsmp2");
        Game.UntilScene("prize_color");
        Game.Run("click free_chose_color chose_color 4");
        other.Wait("entered");
        other.Raise(2, "Others", "s:Rival");               // photon_mp: the one already in the room tells its name
        Assert.Equal(new[] { "s:Player " + mobile }, other.Wait("event", 3));
        other.Raise(6, "All", "s:1");                      // photon_mp.wait_for_start: start both
        Paced(() => Runner.CurrentScene == "game_play");
        Runner.Frame();
        return other;
    }

    [Fact]
    public void PrizeMatchMatchesASecondPlayerOnTheSameStake()
    {
        // A leftover master value of 1; the asserts below expect the joiner to act as the second
        // player anyway.
        game_controller.master = 1;   // as a match this device created before leaves it
        using (Other other = JoinPrizeMatch("9500000011"))
        {
            Assert.Equal("Rival", Game.Text("pt2"));
            Assert.Equal("pvt", player_status.game_play_type);
            Assert.True(Game.Active("d2") && !Game.Active("d4"), "the creator rolls first");
            // 300 less the stake of 50.
            Assert.Equal("250", UnityEngine.PlayerPrefs.GetString("player_special_coin"));
        }
    }

    [Fact]
    public void PrizeMatchCreatorKeepsAnOpponentWhoComesNearTheEndOfTheWait()
    {
        Game.LogIn("9500000018", 300, 100);
        Game.Run("click play_mode vsmp2");
        Game.UntilScene("prize_color");
        game_controller.master = 0;
        Game.Run("click free_chose_color chose_color 4");
        // Waits until this device has created its room and become master before the wait begins.
        Paced(() => game_controller.master == 1);   // photon_mp created the room and waits
        // 17 of the 20 seconds pass before the other player arrives.
        Runner.RunSeconds(17f);
        using (Other other = new Other())
        {
            // "random" joins whichever open room has two places and lvl i:50.
            other.Send(new JsonObject { ["op"] = "random", ["max"] = 2, ["props"] = new JsonObject { ["lvl"] = "i:50" } });
            other.Wait("joined");
            other.Raise(3, "Others", "s:Rival");   // photon_mp: the joiner tells its name
            Paced(() => Runner.CurrentScene == "game_play");
            Runner.Frame();
            Assert.Equal("Rival", Game.Text("pt2"));
        }
    }

    [Theory]
    [InlineData(false)]   // alone for 20 s
    [InlineData(true)]    // the room's name is taken
    public void PrizeMatchGivesAComputerOpponentWhenNoneCanBeMatched(bool nameTaken)
    {
        Game.LogIn("9500000012", 300, 100);
        Game.Run("click play_mode vsmp2");
        Game.UntilScene("prize_color");
        using (Other other = new Other())
        {
            if (nameTaken)
            {
                UnityEngine.Random.InitState(12);
                string name = new System.Random(12).Next(0, 9999).ToString();   // the room name photon_mp draws next
                // A hidden room is created with the name this player's room will be given, so
                // creating that room fails.
                other.Send(new JsonObject { ["op"] = "create", ["room"] = name, ["max"] = 2, ["visible"] = false, ["props"] = new JsonObject() });
                other.Wait("joined");
            }
            Game.Run("click free_chose_color chose_color 4");
            Paced(() => Runner.CurrentScene == "game_play");
        }
        Runner.Frame();
        // Both cases fall back to a computer opponent.
        Assert.Equal("vsmp", player_status.game_play_type);
        Assert.Equal("Computer 2", Game.Text("pt2"));
    }

    static string CreateTable(string mobile, int special, int win)
    {
        string id = Game.LogIn(mobile, special, win);
        Game.Run("click play_mode pvt");
        Game.UntilScene("private table color choose");
        // The colour page shows its loading panel until it is ready; the colour is chosen only
        // after it hides.
        Paced(() => !Game.Active("loading"));
        Game.Run("click free_chose_color chose_color 4");
        Game.Run("click photon_conn create_room");
        return id;
    }

    [Fact]
    public void PrivateTableStartsBothPlayersWithTheCode()
    {
        string id = CreateTable("9500000013", 300, 100);
        // The room code is ready once it has eight characters.
        Paced(() => Game.Text("room_code").Length == 8);
        using (Other other = new Other())
        {
            other.Send(new JsonObject { ["op"] = "join", ["room"] = Game.Text("room_code") });
            other.Wait("joined");
            // The joiner sends its name and id with event 3; the creator answers with event 2 (its
            // own name and id) and event 4 (the stake of 50).
            other.Raise(3, "Others", "s:Rival", "s:USERRIVAL");
            Assert.Equal(new[] { "s:Player 9500000013", "s:" + id }, other.Wait("event", 2));
            Assert.Equal(new[] { "i:50" }, other.Wait("event", 4));
            // Event 5 from the joiner makes the creator's start button appear; pressing it sends
            // event 6 to both sides.
            other.Raise(5, "Others", "s:1");
            Paced(() => Game.Active("start_btn"));
            Assert.Equal("Rival", Game.Text("player2"));
            Game.Run("click photon_conn game_start");
            Assert.Equal(new[] { "s:1" }, other.Wait("event", 6));
            Paced(() => Runner.CurrentScene == "game_play");
            Runner.Frame();
            Assert.Equal("USERRIVAL", free_chose_color.p2id);
            Assert.True(Game.Active("d4"), "the creator rolls first");
        }
    }

    [Fact]
    public void PrivateTableRefusesAShortBalanceOnEitherSideAndAWrongCode()
    {
        // 40 coins is below the stake of 50, so the table cannot be made.
        CreateTable("9500000014", 40, 0);
        Assert.Equal("You Don't Enough coin", Game.Text("pop_text"));

        Game.Run("click photon_conn join_room");
        // A code for a room that no one created, so joining fails.
        Game.Run("type enter_room_code 00000000");
        Game.Run("click photon_conn join_submit");
        Paced(() => Game.Text("pop_text") == "Something Went Wrong Please try again later");

        using (Other other = new Other())
        {
            // The other side creates a table with a stake of 50; joining sends event 3, the
            // creator's event 4 names the stake, and this player's 40 coins are refused.
            other.Send(new JsonObject { ["op"] = "create", ["room"] = "95000014", ["max"] = 2, ["visible"] = true, ["props"] = new JsonObject { ["coin"] = "i:50" } });
            other.Wait("joined");
            Game.Run("type enter_room_code 95000014");
            Game.Run("click photon_conn join_submit");
            other.Wait("event", 3);
            other.Raise(4, "Others", "i:50");
            Paced(() => Game.Text("pop_text") == "You Don't Enough coin");
            // The refusal keeps the player on the colour choose scene.
            Assert.Equal("private table color choose", Runner.CurrentScene);
        }
    }

    [Fact]
    public void ShareSendsThePrivateCode()
    {
        CreateTable("9500000015", 300, 100);
        Paced(() => Game.Text("room_code").Length == 8);
        Game.Run("click photon_conn share");
        // The share text is recorded in Runner.Reports and must hold the current room code.
        Assert.Contains(Runner.Reports, r => r.StartsWith("share: ") && r.Contains("enter my Code: " + Game.Text("room_code")));
    }

    [Fact]
    public void OnlinePlayPlaysTheOtherSidesRollsMovesAndChatAndTheOtherLeavingWins()
    {
        // g1 is set to 30 first; joining must put it back to -1 at start.
        parent_pot.g1 = 30;   // as an earlier game left it
        using (Other other = JoinPrizeMatch("9500000016"))
        {
            Assert.Equal(-1, parent_pot.g1);
            other.Raise(7, "Others", "s:6");                 // the other side rolls a six and brings out a piece
            Paced(() => parent_pot.nmber_of_step == 6);
            other.Raise(9, "Others", "s:g1");
            // After each move the step count goes back to 0, which marks the move as done.
            Paced(() => parent_pot.g1 != -1 && parent_pot.nmber_of_step == 0);
            int entry = parent_pot.g1;
            other.Raise(7, "Others", "s:2");                 // the six gave it another roll
            Paced(() => parent_pot.nmber_of_step == 2);
            other.Raise(9, "Others", "s:g1");
            Paced(() => Game.Active("d4"));                  // then the turn comes here
            // The second move takes g1 two squares past the square it entered on.
            Assert.Equal(entry + 2, parent_pot.g1);

            Game.Run("click dice roll");
            string[] roll = other.Wait("event", 7);
            // The local roll is sent to the other side with event 7, with the same number.
            Assert.Equal("s:" + parent_pot.nmber_of_step, roll[0]);

            // Event 15 carries chat text and event 16 an emoji; both must show. Chat typed here is
            // sent back with event 15.
            other.Raise(15, "Others", "s:hi");
            other.Raise(16, "Others", "s:20");
            Paced(() => Game.Active("msg_holder") && Game.Active("rcv_emoji"));
            Assert.Equal("hi", Game.Text("msg_txt"));
            Game.Run("click chat_p_brd chat_btn");
            Game.Run("type msg hello");
            Game.Run("click chat_p_brd msg_send");
            Assert.Equal(new[] { "s:hello" }, other.Wait("event", 15));
        }
        // Leaving the using block closes the other's connection; that counts as a win, stored with
        // St "1", and the result scene shows.
        Paced(() => Game.Server.Store.Games.Any(g => g.UserId == "USER9500000016" && g.St == "1"));
        Assert.Equal("result", Runner.CurrentScene);
    }

    [Fact]
    public void AwayMoreThanTenSecondsLosesAndTellsTheOtherSide()
    {
        using (Other other = JoinPrizeMatch("9500000017"))
        {
            Game.Run("focus off");
            // min_time is set between losing and regaining focus, so the game finds an hour away
            // when it gets focus back.
            UnityEngine.PlayerPrefs.SetString("min_time", DateTime.Now.AddHours(-1).ToString());   // an hour away
            Game.Run("focus on");
            // The other side is told with event 10, and the game is stored as a loss with St "0".
            Assert.Equal(new[] { "s:1" }, other.Wait("event", 10));
            Paced(() => Game.Server.Store.Games.Any(g => g.UserId == "USER9500000017" && g.St == "0"));
            Assert.True(Game.Active("loose"));
        }
        // 300 less the stake of 50 is still 250; nothing is paid back.
        Assert.Equal(250, Game.Server.Store.Players["USER9500000017"].Special);   // the stake of 50 stays taken
    }
}
