// Stands in for the game's web server: its data, kept in memory and seeded from seed.txt.
using System;
using System.Collections.Generic;
using System.IO;

namespace LudoServer
{
    public class Player
    {
        public string Id, Name, Phone, Email, ReferCode, Password;
        public int Bonus, Special, Win;
        public string UsedCode;        // the referral code this player entered (null: none)
        public string ReferralStatus;  // as sent with it

        // login.php's row: id|name|phone|email|reffer_id|bonus|special|password|win
        public string Row()
        {
            return Id + "|" + Name + "|" + Phone + "|" + Email + "|" + ReferCode + "|" + Bonus + "|" + Special + "|" + Password + "|" + Win;
        }
    }

    public class Tournament
    {
        // id|name|no_of_match|team_size|coin|last_date|total_prize|start_date|close_date|details|type|fill|state
        public string[] F;
        public string Id { get { return F[0]; } }
        public int Matches { get { return int.Parse(F[2]); } }
        public int Coin { get { return int.Parse(F[4]); } }
    }

    public class Entry   // one player's place in one tournament
    {
        public string UserId, TournamentId, Name;
        public int Score;
        public SortedDictionary<int, int> MatchScores = new SortedDictionary<int, int>();
    }

    public class Game { public string UserId; public int Players; public string St, Name, Value; }
    public class BuyRequest { public string Date, Phone, Name, Coins, Status; }
    public class Withdrawal { public string UserId, Date, Status, Value, Details; }
    public class Message { public string Phone, Email, Text, From; }

    public class Store
    {
        public string BotDf, Tc, GameSetting;   // the values (after "x*") bot_df.php, tc.php, game_setting2.php return
        public Dictionary<string, Player> Players = new Dictionary<string, Player>();
        public List<Tournament> Tournaments = new List<Tournament>();
        public List<string> Notifications = new List<string>();
        public Dictionary<string, Entry> Entries = new Dictionary<string, Entry>();   // key: user_id + "|" + tournament_id
        public List<Game> Games = new List<Game>();
        public List<BuyRequest> BuyRequests = new List<BuyRequest>();
        public List<Withdrawal> Withdrawals = new List<Withdrawal>();
        public List<Message> Messages = new List<Message>();
        public List<string> Sms = new List<string>();

        // Seed lines: "kind value", see seed.txt.
        public static Store Load(string path)
        {
            Store s = new Store();
            if (!File.Exists(path)) return s;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line == "" || line.StartsWith("#")) continue;
                int sp = line.IndexOf(' ');
                string kind = sp < 0 ? line : line.Substring(0, sp);
                string value = sp < 0 ? "" : line.Substring(sp + 1).Trim();
                string[] f = value.Split('|');
                switch (kind)
                {
                    case "bot_df": s.BotDf = value; break;
                    case "tc": s.Tc = value; break;
                    case "game_setting2": s.GameSetting = value; break;
                    case "tournament": s.Tournaments.Add(new Tournament { F = f }); break;
                    case "entry":
                        s.Entries[f[0] + "|" + f[1]] = new Entry { UserId = f[0], TournamentId = f[1], Name = f[2], Score = int.Parse(f[3]) };
                        break;
                    case "notification": s.Notifications.Add(value); break;
                    case "player":
                        Player p = new Player
                        {
                            Id = f[0], Name = f[1], Phone = f[2], Email = f[3], ReferCode = f[4],
                            Bonus = int.Parse(f[5]), Special = int.Parse(f[6]), Password = f[7], Win = int.Parse(f[8])
                        };
                        s.Players[p.Id] = p;
                        break;
                }
            }
            return s;
        }

        public Player ById(string id)
        {
            Player p;
            return id != null && Players.TryGetValue(id, out p) ? p : null;
        }

        public Player ByPhone(string phone)
        {
            foreach (Player p in Players.Values) if (phone != "" && p.Phone == phone) return p;
            return null;
        }

        public Player ByEmail(string email)
        {
            foreach (Player p in Players.Values) if (email != "" && p.Email == email) return p;
            return null;
        }

        public Tournament TournamentById(string id)
        {
            foreach (Tournament t in Tournaments) if (t.Id == id) return t;
            return null;
        }

        public Entry EntryOf(string userId, string tournamentId)
        {
            Entry e;
            return Entries.TryGetValue(userId + "|" + tournamentId, out e) ? e : null;
        }

        public static string Now() { return DateTime.Now.ToString("yyyy-MM-dd HH:mm"); }
    }
}
