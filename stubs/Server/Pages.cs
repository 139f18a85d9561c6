// Stands in for the game's web server: the application/*.php pages, one method each, answering in the
// format their callers in src/ split ("x*a|b*c|d", "x:1"), plus the SMS gateway and the payment page.
using System;
using System.Collections.Generic;

namespace LudoServer
{
    public class Pages
    {
        readonly Store s;
        public Pages(Store store) { s = store; }

        // page file name -> handler; the form holds POST fields and query fields.
        public string Answer(string page, Dictionary<string, string> f)
        {
            switch (page)
            {
                case "login.php": return Login(f);
                case "login_with_email.php": return LoginWithEmail(f);
                case "user_insert.php": return UserInsert(f);
                case "tc.php": return Tc(f);
                case "referral_insert.php": return ReferralInsert(f);
                case "mobile_number.php": return MobileNumber(f);
                case "mobile_number_update.php": return MobileNumberUpdate(f);
                case "msg_feedback.php": return MsgFeedback(f);
                case "update_user.php": return UpdateUser(f);
                case "bot_df.php": return BotDf(f);
                case "game_setting2.php": return GameSetting2(f);
                case "request_coin_test.php": return RequestCoinTest(f);
                case "buy_coin_his.php": return BuyCoinHis(f);
                case "with2.php": return With2(f);
                case "coin_out_his.php": return CoinOutHis(f);
                case "rf_his_own.php": return RfHisOwn(f);
                case "rf_his_other.php": return RfHisOther(f);
                case "n_his.php": return NHis(f);
                case "gs_2.php": return GameHistory(f, 2);
                case "gs_4.php": return GameHistory(f, 4);
                case "act_tournament.php": return ActTournament(f);
                case "join_chk.php": return JoinChk(f);
                case "joinned_insert1.php": return JoinnedInsert1(f);
                case "joined_tounament.php": return JoinedTounament(f);
                case "t_player_d.php": return TPlayerD(f);
                case "player_match_d.php": return PlayerMatchD(f);
                case "score_t.php": return ScoreT(f);
                case "update_score.php": return UpdateScore(f);
                case "two_players_insert1.php": return PlayersInsert(f, 2);
                case "four_players_insert1.php": return PlayersInsert(f, 4);
                case "update_coin2.php": return UpdateCoin2(f);
                case "sendsms.jsp": return SendSms(f);
                default: return null;   // not a page: the caller answers 200 with a Date header
            }
        }

        static string F(Dictionary<string, string> f, string name)
        {
            string v;
            return f.TryGetValue(name, out v) ? v : "";
        }

        static int Int(string v) { int n; return int.TryParse(v, out n) ? n : 0; }

        static string Rows(List<string> rows) { return rows.Count == 0 ? "x*0" : "x*" + string.Join("*", rows); }

        // ---- account ----

        // phone, password -> x*id|name|phone|email|reffer_id|bonus|special|password|win ; x*0
        string Login(Dictionary<string, string> f)
        {
            Player p = s.ByPhone(F(f, "phone"));
            return p != null && p.Password == F(f, "password") ? "x*" + p.Row() : "x*0";
        }

        // the email comes in the field "phone"; same answer as login.php
        string LoginWithEmail(Dictionary<string, string> f)
        {
            Player p = s.ByEmail(F(f, "phone"));
            return p != null && p.Password == F(f, "password") ? "x*" + p.Row() : "x*0";
        }

        // user_id, username, phone, password, referral_id -> x:2 done ; x:0 mobile taken ; x:1 failed
        string UserInsert(Dictionary<string, string> f)
        {
            string id = F(f, "user_id"), phone = F(f, "phone");
            if (s.ByPhone(phone) != null) return "x:0";
            if (id == "" || phone == "" || F(f, "password") == "" || s.ById(id) != null) return "x:1";
            s.Players[id] = new Player
            {
                Id = id, Name = F(f, "username"), Phone = phone, Email = "", ReferCode = F(f, "referral_id"),
                Password = F(f, "password")
            };
            return "x:2";
        }

        // GET -> x*1 (terms to accept) or x*<other> ; x*0 means failure to the caller
        string Tc(Dictionary<string, string> f) { return s.Tc == null ? "x*0" : "x*" + s.Tc; }

        // user_id, referral_status, referral_code -> x:1 accepted ; x:2 invalid code ; x:0 failed
        string ReferralInsert(Dictionary<string, string> f)
        {
            Player p = s.ById(F(f, "user_id"));
            if (p == null || p.UsedCode != null) return "x:0";
            string code = F(f, "referral_code");
            foreach (Player other in s.Players.Values)
            {
                if (other != p && other.ReferCode == code && code != "")
                {
                    p.UsedCode = code;
                    p.ReferralStatus = F(f, "referral_status");
                    return "x:1";
                }
            }
            return "x:2";
        }

        // phone -> x*1 known ; x*0 not found
        string MobileNumber(Dictionary<string, string> f) { return s.ByPhone(F(f, "phone")) != null ? "x*1" : "x*0"; }

        // phone, password (the new one) -> x*1 ; x*0
        string MobileNumberUpdate(Dictionary<string, string> f)
        {
            Player p = s.ByPhone(F(f, "phone"));
            if (p == null || F(f, "password") == "") return "x*0";
            p.Password = F(f, "password");
            return "x*1";
        }

        // phone, email, msg, from -> x*1 ; x*0
        string MsgFeedback(Dictionary<string, string> f)
        {
            if (F(f, "msg") == "") return "x*0";
            s.Messages.Add(new Message { Phone = F(f, "phone"), Email = F(f, "email"), Text = F(f, "msg"), From = F(f, "from") });
            return "x*1";
        }

        // username, email, phone, password -> x:1 ; x:0
        string UpdateUser(Dictionary<string, string> f)
        {
            Player p = s.ByPhone(F(f, "phone"));
            if (p == null || p.Password != F(f, "password")) return "x:0";
            p.Name = F(f, "username");
            p.Email = F(f, "email");
            return "x:1";
        }

        // ---- settings ----

        // GET -> x*df_bot|free_bonus|announcement|withdrawal_msg|picture_url|picture_on|website|min_withdraw|min_buy|f1|f2|f3|f4|f5|version|version_msg
        string BotDf(Dictionary<string, string> f) { return s.BotDf == null ? "x*0" : "x*" + s.BotDf; }

        // GET -> x*button1|button2|label1|label2_2|label2_1|label2_3|label2_4|ads_status|buy_button_text
        string GameSetting2(Dictionary<string, string> f) { return s.GameSetting == null ? "x*0" : "x*" + s.GameSetting; }

        // ---- coins ----

        // the payment page (GET from the web view): user_id=date|mobile|special_coin, cc, name, mobile.
        // Recorded as unpaid; nothing is credited.
        string RequestCoinTest(Dictionary<string, string> f)
        {
            string[] u = F(f, "user_id").Split('|');
            string phone = F(f, "mobile") != "" ? F(f, "mobile") : (u.Length > 1 ? u[1] : "");
            s.BuyRequests.Add(new BuyRequest { Date = u[0], Phone = phone, Name = F(f, "name"), Coins = F(f, "cc"), Status = "Unpaid" });
            return "<html><body><p>Payment stand-in: request for " + F(f, "cc") + " coins by " + F(f, "name") +
                   " recorded as unpaid. No payment is taken here.</p></body></html>";
        }

        // phone -> x*date|status|coins*... ; x*0
        string BuyCoinHis(Dictionary<string, string> f)
        {
            List<string> rows = new List<string>();
            foreach (BuyRequest b in s.BuyRequests)
                if (b.Phone == F(f, "phone")) rows.Add(b.Date + "|" + b.Status + "|" + b.Coins);
            return Rows(rows);
        }

        // wx_name, user_id, previous_wx_value, wx_value, wx_no, wx_b_name, wx_ic_code, wx_tm_no, token
        // -> x*1 stored (win coins lowered) ; x*2 not enough win coins ; x*0 unknown player
        string With2(Dictionary<string, string> f)
        {
            Player p = s.ById(F(f, "user_id"));
            if (p == null) return "x*0";
            int value = Int(F(f, "wx_value"));
            if (value <= 0 || value > p.Win) return "x*2";
            p.Win -= value;
            string details = F(f, "wx_tm_no") != "" ? "number " + F(f, "wx_tm_no")
                : "bank " + F(f, "wx_b_name") + " account " + F(f, "wx_no") + " code " + F(f, "wx_ic_code") + " name " + F(f, "wx_name");
            s.Withdrawals.Add(new Withdrawal { UserId = p.Id, Date = Store.Now(), Status = "0", Value = value.ToString(), Details = details });
            return "x*1";
        }

        // user_id -> x*date|status|coins*... (status 0 Processing, 1 Cancel, 2 Failed, 3 Successful) ; x*0
        string CoinOutHis(Dictionary<string, string> f)
        {
            List<string> rows = new List<string>();
            foreach (Withdrawal w in s.Withdrawals)
                if (w.UserId == F(f, "user_id")) rows.Add(w.Date + "|" + w.Status + "|" + w.Value);
            return Rows(rows);
        }

        // ---- referrals and notifications ----

        // user_id -> x*<status of the code this player entered> ; x*2 none
        string RfHisOwn(Dictionary<string, string> f)
        {
            Player p = s.ById(F(f, "user_id"));
            return p != null && p.UsedCode != null ? "x*" + p.ReferralStatus : "x*2";
        }

        // referral_code -> x*<status>*<status>... one per player who entered it ; x*2 none
        string RfHisOther(Dictionary<string, string> f)
        {
            List<string> rows = new List<string>();
            foreach (Player p in s.Players.Values)
                if (p.UsedCode != null && p.UsedCode == F(f, "referral_code")) rows.Add(p.ReferralStatus);
            return rows.Count == 0 ? "x*2" : "x*" + string.Join("*", rows);
        }

        // GET -> x*text*text... ; x*0
        string NHis(Dictionary<string, string> f) { return Rows(s.Notifications); }

        // ---- games ----

        // player_1_id, player_st, p1id, p2id, p3id, wid, btype, winner_prize -> x:1 ; x:0
        string PlayersInsert(Dictionary<string, string> f, int players)
        {
            Player p = s.ById(F(f, "player_1_id"));
            if (p == null) return "x:0";
            string against = F(f, "p1id");
            if (players == 4)
            {
                List<string> ids = new List<string>();
                foreach (string id in new[] { F(f, "p1id"), F(f, "p2id"), F(f, "p3id") })
                    if (id != "" && !ids.Contains(id)) ids.Add(id);
                against = string.Join(", ", ids);
            }
            s.Games.Add(new Game { UserId = p.Id, Players = players, St = F(f, "player_st"), Name = against, Value = F(f, "winner_prize") });
            return "x:1";
        }

        // user_id -> x*result|opponents|coins*... (result 1 win, 0 loss) ; x*0
        string GameHistory(Dictionary<string, string> f, int players)
        {
            List<string> rows = new List<string>();
            foreach (Game g in s.Games)
                if (g.UserId == F(f, "user_id") && g.Players == players) rows.Add(g.St + "|" + g.Name + "|" + g.Value);
            return Rows(rows);
        }

        // bonus_coin, special_coin, win_coin, phone, password, token -> x:1 ; 0:0 (the caller reads [0] == "0" as failure)
        string UpdateCoin2(Dictionary<string, string> f)
        {
            Player p = s.ByPhone(F(f, "phone"));
            if (p == null || p.Password != F(f, "password")) return "0:0";
            p.Bonus = Int(F(f, "bonus_coin"));
            p.Special = Int(F(f, "special_coin"));
            p.Win = Int(F(f, "win_coin"));
            return "x:1";
        }

        // ---- tournaments ----

        // GET -> x*id|name|no_of_match|team_size|coin|last_date|total_prize|start_date|close_date|details|type|fill*... ; x*0
        // (the tournaments not finished)
        string ActTournament(Dictionary<string, string> f)
        {
            List<string> rows = new List<string>();
            foreach (Tournament t in s.Tournaments) if (t.F[12] != "2") rows.Add(string.Join("|", t.F, 0, 12));
            return Rows(rows);
        }

        // user_id, tournament_id -> x*0 already joined ; x*1 not yet
        string JoinChk(Dictionary<string, string> f)
        {
            return s.EntryOf(F(f, "user_id"), F(f, "tournament_id")) != null ? "x*0" : "x*1";
        }

        // user_id, user_name, tournament_id, s_coin, w_coin, preS_coin, preW_coin -> x:1 joined ; x:0 failed.
        // The entry coin is taken here: special coins first, then win coins.
        string JoinnedInsert1(Dictionary<string, string> f)
        {
            Player p = s.ById(F(f, "user_id"));
            Tournament t = s.TournamentById(F(f, "tournament_id"));
            if (p == null || t == null || s.EntryOf(p.Id, t.Id) != null || p.Special + p.Win < t.Coin) return "x:0";
            int fromSpecial = Math.Min(p.Special, t.Coin);
            p.Special -= fromSpecial;
            p.Win -= t.Coin - fromSpecial;
            string name = F(f, "user_name") != "" ? F(f, "user_name") : p.Name;
            s.Entries[p.Id + "|" + t.Id] = new Entry { UserId = p.Id, TournamentId = t.Id, Name = name };
            return "x:1";
        }

        // user_id -> x*<act_tournament's 12 fields>|state*... (state 0 not started, 1 running, 2 finished) ; x*0
        string JoinedTounament(Dictionary<string, string> f)
        {
            List<string> rows = new List<string>();
            foreach (Tournament t in s.Tournaments)
                if (s.EntryOf(F(f, "user_id"), t.Id) != null) rows.Add(string.Join("|", t.F, 0, 13));
            return Rows(rows);
        }

        // user_id, tournament_id -> x*total_score|matches_left ; x*0 unknown tournament
        string TPlayerD(Dictionary<string, string> f)
        {
            Tournament t = s.TournamentById(F(f, "tournament_id"));
            if (t == null) return "x*0";
            Entry e = s.EntryOf(F(f, "user_id"), t.Id);
            int score = e == null ? 0 : e.Score;
            int played = e == null ? 0 : e.MatchScores.Count;
            return "x*" + score + "|" + Math.Max(0, t.Matches - played);
        }

        // user_id, tournament_id -> x*score|match_no*... ; x*0|0 none played ; x*x unknown tournament
        string PlayerMatchD(Dictionary<string, string> f)
        {
            Tournament t = s.TournamentById(F(f, "tournament_id"));
            if (t == null) return "x*x";
            Entry e = s.EntryOf(F(f, "user_id"), t.Id);
            List<string> rows = new List<string>();
            if (e != null) foreach (KeyValuePair<int, int> m in e.MatchScores) rows.Add(m.Value + "|" + m.Key);
            return rows.Count == 0 ? "x*0|0" : "x*" + string.Join("*", rows);
        }

        // user_id, tournament_id -> x*own name|rank|score*name|rank|score... (all, best first) ; x*x unknown tournament
        string ScoreT(Dictionary<string, string> f)
        {
            Tournament t = s.TournamentById(F(f, "tournament_id"));
            if (t == null) return "x*x";
            List<Entry> all = new List<Entry>();
            foreach (Entry e in s.Entries.Values) if (e.TournamentId == t.Id) all.Add(e);
            all.Sort((a, b) => b.Score.CompareTo(a.Score));
            Player me = s.ById(F(f, "user_id"));
            string own = (me != null ? me.Name : F(f, "user_id")) + "|-|0";
            List<string> rows = new List<string>();
            for (int i = 0; i < all.Count; i++)
            {
                string row = all[i].Name + "|" + (i + 1) + "|" + all[i].Score;
                if (all[i].UserId == F(f, "user_id")) own = row;
                rows.Add(row);
            }
            rows.Insert(0, own);
            return "x*" + string.Join("*", rows);
        }

        // user_id, tournament_id, score (new total), L_score (this match), match_no -> x:1 ; x:0 not joined
        string UpdateScore(Dictionary<string, string> f)
        {
            Entry e = s.EntryOf(F(f, "user_id"), F(f, "tournament_id"));
            if (e == null) return "x:0";
            e.Score = Int(F(f, "score"));
            e.MatchScores[Int(F(f, "match_no"))] = Int(F(f, "L_score"));
            return "x:1";
        }

        // ---- SMS gateway ----

        // GET sendsms.jsp?...&mobiles=..&sms=... -> prints the message, answers plain text
        string SendSms(Dictionary<string, string> f)
        {
            string line = "[sms] to " + F(f, "mobiles") + ": " + F(f, "sms");
            s.Sms.Add(line);
            Console.WriteLine(line);
            return "Message sent to " + F(f, "mobiles");
        }
    }
}
