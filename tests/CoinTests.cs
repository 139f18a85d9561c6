/*
 * Drives the coin screens (pocket, buying through the payment page, withdrawal, their histories,
 * referral history, notifications and 2- and 4-player game histories) and checks both the rows and
 * popups shown and what the server's Store recorded. Register creates a fresh player through
 * sign-up, optionally entering a referral code. LogIn reuses a seeded player. Both wait in Home
 * until the game has its settings. Rows flattens the current list into '|'-joined strings for
 * comparison. Tests that replace shared values (GameSetting, Notifications, the LUDO_SERVER
 * variable) restore them in finally, because the Store and environment outlive each test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using EngineHost;
using LudoServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The coin pocket, buying, withdrawing, their histories, referrals, notifications, game histories.
/// Mobiles 92000000xx; 9200000099 is the seeded player with win coins.</summary>
public class CoinTests
{
    static void Register(string mobile, string code = null)
    {
        Game.Start();
        Game.UntilScene("login");
        Game.Run("click login sign_up");
        Game.UntilScene("resgister");
        Game.Run("type nametxt Coin " + mobile);
        Game.Run("type mobile " + mobile);
        Game.Run("type password pw");
        Game.Run("type confirm_password pw");
        Game.Run("click register registeradd");
        // The terms popup is accepted only if it is shown.
        if (Game.Active("tc")) Game.Run("click register accept");
        Game.UntilScene("reffer_entry");
        // With no code the test leaves referral entry by its back button; otherwise it enters the
        // code and submits.
        if (code == null) Game.Run("click reffer_entry back");
        else { Game.Run("type code " + code); Game.Run("click reffer_entry done"); }
        Home();
    }

    // home, once bot_df.php's settings (minimums, version) have come
    static void Home()
    {
        Game.UntilScene("prize_open");
        Game.Until(() => player_data.version != null);
    }

    static void LogIn(string mobile, string password)
    {
        Game.Start();
        Game.UntilScene("login");
        Game.Run("type mobile " + mobile);
        Game.Run("type password " + password);
        Game.Run("click login loginadd");
        Home();
    }

    /// <summary>
    /// Waits for the target scene, then one frame, so the new scene's start-up has run before the
    /// next command.
    /// </summary>
    static void Click(string command, string scene) { Game.Run("click " + command); Game.UntilScene(scene); Runner.Frame(); }

    /// <summary>
    /// Matching the text as well as the active popup keeps an earlier popup with other text from
    /// ending the wait.
    /// </summary>
    static void UntilPop(string text) { Game.Until(() => Game.Active("pop") && Game.Text("pop_text") == text); }

    // each row of the list: its children's texts joined by '|'
    static List<string> Rows()
    {
        // Every child of mRect is one row, and every child of a row is read as a Text. A row of
        // "", "", "50", "Pending" becomes "||50|Pending".
        Transform list = Runner.FindAny("mRect").transform;
        return Enumerable.Range(0, list.childCount).Select(i => list.GetChild(i)).Select(row =>
            string.Join("|", Enumerable.Range(0, row.childCount).Select(k => row.GetChild(k).GetComponent<Text>().text))).ToList();
    }

    // the coin pocket, once game_setting2.php has answered
    static void Pocket(string command = "menu_script1 menu_coinbox")
    {
        // The default opens the pocket from home's menu. Callers pass another command to come back
        // from a scene (history_pkt cross_pop, web back, coin_out close).
        Click(command, "pkt");
        Game.Until(() => Game.Text("btn_coin") != "");
    }

    [Fact]
    public void PocketShowsTheServersCoinsAndBuyOpensWebWhenAdsAreOff()
    {
        // 9200000099 is the seeded player whose pocket shows 100 coins.
        LogIn("9200000099", "1234");
        Pocket();
        Assert.Equal("100", Game.Text("coin"));
        Click("pkt_btn buy", "web");
        // The payment page's hint states the 100-coin minimum that the next test enforces.
        Assert.Equal("Minimum buy Coin amount is 100", Game.Text("hint"));
    }

    [Fact]
    public void PocketWithAdsOnShowsARewardedVideoForABonusCoin()
    {
        string setting = Game.Server.Store.GameSetting;
        // Replaces the game_setting2 value with the ads-on case this test checks; the finally
        // block puts the seeded value back.
        Game.Server.Store.GameSetting = "Wallet|Bank|a|b|c|d|e|0|Watch Ad";
        try
        {
            Register("9200000010");
            Pocket();
            Game.Run("click pkt_btn buy");
            // With ads on, buying stays in the pocket instead of opening the web scene.
            Assert.Equal("pkt", Runner.CurrentScene);
            Assert.Equal("1", Game.Text("bouns_coin"));
            Assert.Contains("ads: rewarded video shown", Runner.Reports);
        }
        finally { Game.Server.Store.GameSetting = setting; }
    }

    [Fact]
    public void BuyBelowTheMinimumIsRefusedElseThePaymentPageRecordsItUnpaid()
    {
        Register("9200000011");
        Pocket();
        Click("pkt_btn buy", "web");
        Game.Run("type coin 10");
        Game.Run("click web done");
        // 10 is below the 100 minimum, so the page refuses it before any request is stored.
        UntilPop("Minimum Buy Coin Amount is 100");
        Game.Run("type coin 150");
        Game.Run("click web done");
        // The request arrives asynchronously, so the test waits for it before reading the store.
        Game.Until(() => Game.Server.Store.BuyRequests.Any(b => b.Phone == "9200000011"));
        BuyRequest request = Game.Server.Store.BuyRequests.Single(b => b.Phone == "9200000011");
        Assert.Equal(("150", "Unpaid"), (request.Coins, request.Status));
        // A recorded but unpaid request adds no Special coins.
        Assert.Equal(0, Game.Server.Store.ByPhone("9200000011").Special);
    }

    [Fact]
    public void BuyHistorySaysNoneThenListsTheRequests()
    {
        Register("9200000012");
        Pocket();
        Click("pkt_btn buy_coin_his", "m_history");
        UntilPop("NO History Found");
        // Closing the history popup's list returns to the pocket.
        Pocket("history_pkt cross_pop");
        Click("pkt_btn buy", "web");
        // Two purchases from one visit to the payment page should give two separate requests.
        foreach (string coins in new[] { "150", "200" })
        {
            Game.Run("type coin " + coins);
            Game.Run("click web done");
        }
        Game.Until(() => Game.Server.Store.BuyRequests.Count(b => b.Phone == "9200000012") == 2);
        Pocket("web back");
        Click("pkt_btn buy_coin_his", "m_history");
        Game.Until(() => Rows().Count == 2);
        // Fields 2 and 4 of a row are its status and coins. Both sides are sorted because row
        // order is not checked.
        Assert.Equal(new[] { "Unpaid|150", "Unpaid|200" }, Rows().Select(r => r.Split('|')[2] + "|" + r.Split('|')[4]).OrderBy(r => r));
    }

    [Theory]
    [InlineData("", "600", "Please Fill all Details")]
    [InlineData("9200000099", "5000", "You don't have Enough WinCoin")]
    [InlineData("9200000099", "100", "Minimum Coin Out is 500")]
    [InlineData("9200000099", "600", null)]
    public void WithdrawChecksTheFormElseStoresTheRequest(string wallet, string coins, string message)
    {
        LogIn("9200000099", "1234");
        Pocket();
        // The win coins are read before the attempt so each case can check the balance afterwards.
        int win = Game.Server.Store.ByPhone("9200000099").Win;
        Click("pkt_btn snd", "coin_out_choose");
        Game.Run("click coin_out coin_out1");
        Game.Run("type out_1 " + wallet);
        Game.Run("type coin " + coins);
        Game.Run("click coin_out done1");
        if (message != null)
        {
            UntilPop(message);
            // A refused withdrawal leaves the win coins unchanged.
            Assert.Equal(win, Game.Server.Store.ByPhone("9200000099").Win);
            return;
        }
        Game.Until(() => Game.Active("suc"));
        Assert.StartsWith("Your withdrawal request is received", Game.Text("suc_text"));
        // A stored request takes the 600 coins from Win at once.
        Assert.Equal(win - 600, Game.Server.Store.ByPhone("9200000099").Win);
    }

    [Fact]
    public void WithdrawalHistorySaysNoneThenListsTheRequests()
    {
        Register("9200000013");
        Pocket();
        Click("pkt_btn coin_out_his", "coin_out");
        // A fresh player has no withdrawals, and this exact popup text is what the screen shows.
        UntilPop("NO Buy Coin History");

        LogIn("9200000099", "1234");
        Pocket();
        foreach (string coins in new[] { "500", "700" })
        {
            Click("pkt_btn snd", "coin_out_choose");
            // The second form takes four bank fields (account, IFSC, name, bank) plus the amount.
            Game.Run("click coin_out coin_out2");
            foreach (string field in new[] { "out_2_1 12345", "out_2_2 IFSC1", "out_2_3 Coin Saver", "out_2_4 Bank", "coin " + coins })
                Game.Run("type " + field);
            Game.Run("click coin_out done2");
            Game.Until(() => Game.Active("suc"));
            Pocket("coin_out close");
        }
        Click("pkt_btn coin_out_his", "coin_out");
        // The seeded player may already hold withdrawals from other tests on the same Store, so
        // the count is "at least two" and each amount is found with Contains.
        Game.Until(() => Rows().Count >= 2);
        Assert.Contains(Rows(), r => r.StartsWith("||Processing|") && r.EndsWith("|500"));
        Assert.Contains(Rows(), r => r.StartsWith("||Processing|") && r.EndsWith("|700"));
    }

    [Fact]
    public void ReferralHistorySaysNoneThenListsWhoUsedTheCode()
    {
        Register("9200000015");
        Click("menu_script1 menu_offer", "refer&earn");
        // The server gives a registered player the code "RF" + phone.
        Assert.Equal("RF9200000015", Game.Text("code"));
        Click("reffer reffer_his", "referhistory");
        UntilPop("NO Referral History");

        // Each Register starts the game again, so these two new players enter the first player's
        // code during sign-up.
        Register("9200000016", "RF9200000015");
        Register("9200000017", "RF9200000015");
        // The password is the "pw" that Register typed for the first player.
        LogIn("9200000015", "pw");
        Click("menu_script1 menu_offer", "refer&earn");
        Click("reffer reffer_his", "referhistory");
        Game.Until(() => Rows().Count == 2);
        // Every referral row reads "||50|Pending", one per player who used the code.
        Assert.All(Rows(), r => Assert.Equal("||50|Pending", r));
    }

    [Fact]
    public void NotificationsListTheServersOrSayNone()
    {
        LogIn("9200000099", "1234");
        Click("menu_script1 menu_home", "notification_history 1");
        // The list must show each stored notification once; the comparison is sorted because row
        // order is not checked.
        Game.Until(() => Rows().Count == Game.Server.Store.Notifications.Count);
        Assert.Equal(Game.Server.Store.Notifications.OrderBy(n => n), Rows().OrderBy(n => n));

        List<string> kept = new List<string>(Game.Server.Store.Notifications);
        // Emptying the shared list gives the no-notification case; finally restores the saved
        // copy.
        Game.Server.Store.Notifications.Clear();
        try
        {
            // Leaving and reopening the screen makes it fetch the list again.
            Click("n_his back", "prize_open");
            Click("menu_script1 menu_home", "notification_history 1");
            UntilPop("NO Notification Found");
        }
        finally { Game.Server.Store.Notifications.AddRange(kept); }
    }

    [Theory]
    [InlineData("9200000020", "vspc2", "two_player_his", "game_hist_2player", "gs_two")]
    [InlineData("9200000021", "vspc", "four_player_his", "game_hist_4players", "gs_four")]
    public void GameHistorySaysNoneThenListsTheGamesLeft(string mobile, string game, string history, string scene, string list)
    {
        Register(mobile);
        Click("menu_script1 menu_gamehistory", "game_history");
        Click("game_history_sc " + history, scene);
        UntilPop("NO Game History");
        Click(list + " back", "game_history");
        Click("game_history_sc back", "prize_open");
        // Each round starts a game, presses beck and confirms with yes, which should store one
        // game for this user.
        for (int i = 0; i < 2; i++)
        {
            Click("button " + game, "game_play");
            Game.Run("click game_play_mode beck");
            Click("game_play_mode yes", "result");
            // Waiting for count i + 1 makes sure this round was recorded before the next one
            // starts.
            Game.Until(() => Game.Server.Store.Games.Count(g => g.UserId == "USER" + mobile) == i + 1);
            Click("result back", "prize_open");
        }
        Click("menu_script1 menu_gamehistory", "game_history");
        Click("game_history_sc " + history, scene);
        Game.Until(() => Rows().Count == 2);
        // Each game left early is listed with 0 and "Loose".
        Assert.All(Rows(), r => Assert.StartsWith("0|Loose|", r));
    }

    [Theory]
    [InlineData("two_player_his", "game_hist_2player")]
    [InlineData("four_player_his", "game_hist_4players")]
    public void GameHistoryOnAnEmptyReplyHidesLoadingAndSaysCheckTheConnection(string history, string scene)
    {
        LogIn("9200000099", "1234");
        Click("menu_script1 menu_gamehistory", "game_history");
        // The current value is kept so finally can restore it; restoring null removes the variable
        // again.
        string server = Environment.GetEnvironmentVariable("LUDO_SERVER");
        // Binding to port 0 and stopping gives a currently free port for the empty listener.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        HttpListener empty = new HttpListener();   // answers every request 200 with an empty body
        empty.Prefixes.Add("http://127.0.0.1:" + port + "/");
        empty.Start();
        // Closes each response with no body until empty.Close() makes GetContext throw, which ends
        // the task.
        Task.Run(() => { try { while (true) empty.GetContext().Response.Close(); } catch (Exception) { } });
        // Pointing LUDO_SERVER at the empty listener makes the history request get a 200 with an
        // empty body.
        Environment.SetEnvironmentVariable("LUDO_SERVER", "http://127.0.0.1:" + port);
        try
        {
            Click("game_history_sc " + history, scene);
            UntilPop("Check Your Internet Connection");
            // On the empty reply the loading overlay must be hidden as well as the message shown.
            Assert.False(Game.Active("loading"));
        }
        finally { Environment.SetEnvironmentVariable("LUDO_SERVER", server); empty.Close(); }
    }
}
