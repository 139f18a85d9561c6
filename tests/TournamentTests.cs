/*
 * Exercises the tournament screens against the server's store in Game.Server.Store: the active
 * list, details, joining with its coin charge and already-joined check, the joined list, playing a
 * match and the score page. The helpers chain: OpenActive goes from home to the active list,
 * JoinRow and Join pick a row by typing its index into code_txt before clicking, OpenJoined moves
 * to the joined list, and JoinTournamentAndOpenIt strings these together. Shown and Text read UI
 * Text values, with Shown giving an empty string while an object is missing so Until can poll on
 * it. Tests that edit the shared store put it back in finally blocks.
 */
using System.Collections.Generic;
using EngineHost;
using LudoServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The tournament list, details and joining, the joined list, a tournament match, the scores.</summary>
public class TournamentTests
{
    // home -> tournament -> active list (row 0 Daily Duel T1, row 1 Weekend Four T2)
    static void OpenActive()
    {
        Game.Run("click play_mode tournament");
        Game.UntilScene("tournament");
        Game.Run("click tournament_page active_tournament");
        Game.UntilScene("active_tournament");
        // Polls until _child3 exists and shows text, so the rows are filled before a test reads or
        // clicks them.
        Game.Until(() => Shown("_child3") != "");
    }

    static void JoinRow(int row)
    {
        // The row is chosen by typing its index into code_txt before the click, the same pattern
        // the details and joined-list steps use.
        Game.Run("type code_txt " + row);
        Game.Run("click act_join join_open");
        // The answer is either join_pop, which asks to confirm or to buy, or pop, as for an
        // already joined tournament, so it waits for whichever appears.
        Game.Until(() => Game.Active("join_pop") || Game.Active("pop"));
    }

    [Fact]
    public void ActiveListShowsTheUnfinishedTournaments()
    {
        Game.LogIn("9300000001", 0);
        OpenActive();
        // the row itself is row 0, its copies rows 1.. (children 3 name, 7 entry coin)
        var rows = new List<string>();
        foreach (GameObject go in Runner.AllObjects())
            if (go.name.StartsWith("prefabButton")) rows.Add(Text(go, 3) + " " + Text(go, 7));
        Assert.Equal(new[] { "Daily Duel Entry Coin : 50", "Weekend Four Entry Coin : 100" }, rows.ToArray());
    }

    [Fact]
    public void NoActiveTournamentSaysSo()
    {
        // Keeps the seeded list so finally can restore it; the store is shared, and leaving it
        // empty would make later tests find no active tournament.
        List<Tournament> all = Game.Server.Store.Tournaments;
        Game.Server.Store.Tournaments = new List<Tournament>();
        try
        {
            Game.LogIn("9300000002", 0);
            Game.Run("click play_mode tournament");
            Game.UntilScene("tournament");
            Game.Run("click tournament_page active_tournament");
            Game.Until(() => Game.Active("pop"));
            Assert.Equal("NO Active Tournament", Game.Text("pop_text"));
        }
        finally { Game.Server.Store.Tournaments = all; }
    }

    [Fact]
    public void DetailsThenJoinTakesTheCoinsOnceThenSaysAlreadyJoined()
    {
        string id = Game.LogIn("9300000003", 120, 30);
        OpenActive();
        // Row 1 is Weekend Four, so the details page must show its name, its 100 entry fee and 2.
        Game.Run("type code_txt 1");
        Game.Run("click act_btn view_more_open");
        Game.Until(() => Shown("t_name") != "");
        Assert.Equal("Weekend Four", Game.Text("t_name"));
        Assert.Equal("100", Game.Text("entry_fee"));
        Assert.Equal("2", Game.Text("no_of_match"));

        Game.Run("click view_more view_more_back");
        Game.UntilScene("active_tournament");
        // Waits for the list to show again after going back, since JoinRow needs the row present.
        Game.Until(() => Shown("_child3") != "");
        JoinRow(1);
        Assert.Equal("WANT TO JOIN WITH 100 Coin", Game.Text("pop_txt"));
        // Confirming makes the server hold an entry for this user and T2.
        Game.Run("click act_join joined");
        Game.Until(() => Game.Active("pop"));
        Assert.Equal("Successfully joined", Game.Text("pop_text"));
        Assert.NotNull(Game.Server.Store.EntryOf(id, "T2"));
        // Both the server's record and the client's player_data must show 20, so the join updates
        // the two sides alike.
        Assert.Equal(20, Game.Server.Store.ById(id).Special);
        Assert.Equal(20, player_data.player_special_coin);

        // Closes the success popup before the second attempt, which must answer in pop_text with
        // the already-joined message instead of the join prompt.
        Game.Run("click act_join cross_pop");
        JoinRow(1);
        Assert.Equal("You Already Joined this Tournament", Game.Text("pop_text"));
    }

    [Fact]
    public void NotEnoughCoinsOffersToBuy()
    {
        // With 40 coins, below Daily Duel's 50 entry, the prompt shows buy and hides join, and
        // buy_coin leads to the pkt scene.
        Game.LogIn("9300000004", 40);
        OpenActive();
        JoinRow(0);
        Assert.Equal("You don't have Enough Coin", Game.Text("pop_txt"));
        Assert.True(Game.Active("buy"));
        Assert.False(Game.Active("join"));
        Game.Run("click act_join buy_coin");
        Game.UntilScene("pkt");
    }

    // joins the active list's row and waits for the answer's popup
    static void Join(int row)
    {
        JoinRow(row);
        Game.Run("click act_join joined");
        Game.Until(() => Game.Active("pop"));
    }

    // from the active list back to the tournament page, then its joined list
    static void OpenJoined()
    {
        Game.Run("click btn_tournament back");
        Game.UntilScene("tournament");
        Game.Run("click tournament_page joined_tournament");
        Game.UntilScene("joined_tournament");
    }

    // joins the active list's row (0 Daily Duel, T1, 3 matches; 1 Weekend Four, T2, 4 players) and opens it from the joined list
    static string JoinTournamentAndOpenIt(string mobile, int row = 0)
    {
        // Every caller starts with 100 coins, enough for either row's entry of 50 or 100.
        string id = Game.LogIn(mobile, 100);
        OpenActive();
        Join(row);
        OpenJoined();
        // Checks the joined list's first name is the tournament just joined before row 0 is
        // opened.
        Game.Until(() => Shown("_child2") == (row == 0 ? "Daily Duel" : "Weekend Four"));
        Game.Run("type code_txt 0");
        Game.Run("click play_now view_more_open");
        Game.UntilScene("tournament_match");
        Game.Until(() => Shown("total") != "");
        return id;
    }

    [Fact]
    public void JoinedTournamentIsListedAndOpensItsMatches()
    {
        JoinTournamentAndOpenIt("9300000005");
        Assert.Equal("tournament", player_status.game_play_type);
        // Daily Duel plays with 2 players; Weekend Four sets 4, as the four-player test asserts.
        Assert.Equal(2, player_status.num_of_player);
        Assert.Equal("Tournament Score: 0", Game.Text("total"));
        Assert.True(Game.Active("p8"));   // 3 matches left
    }

    [Fact]
    public void JoinedListShowsEachNotStartedTournamentsTotalPrize()
    {
        // Both tournaments are edited in place in the shared store, so finally sets F[12] back to
        // "1".
        Tournament t1 = Game.Server.Store.TournamentById("T1"), t2 = Game.Server.Store.TournamentById("T2");
        t1.F[12] = t2.F[12] = "0";   // not started: a joined row shows its prize (child 4)
        try
        {
            Game.LogIn("9300000009", 150);
            OpenActive();
            Join(0);
            // Closes the first success popup, since Join waits for pop and would otherwise return
            // at once on the old one.
            Game.Run("click act_join cross_pop");
            Join(1);
            OpenJoined();
            Game.Until(() => Runner.FindAny("prefabButton(Clone)") != null);
            var rows = new List<string>();
            foreach (GameObject go in Runner.AllObjects())
                if (go.name.StartsWith("prefabButton") && go.transform.GetChild(4).gameObject.activeInHierarchy)
                    rows.Add(Text(go, 2) + " " + Text(go, 4));
            Assert.Equal(new[] { "Daily Duel 1000", "Weekend Four 5000" }, rows.ToArray());
        }
        finally { t1.F[12] = t2.F[12] = "1"; }
    }

    [Fact]
    public void PlayedMatchStoresItsScoreAndCountsAsPlayed()
    {
        string id = JoinTournamentAndOpenIt("9300000006");
        Game.Run("click match_script play_now1");
        Game.UntilScene("tournament color");
        Game.Run("click free_chose_color chose_color 4");
        Game.UntilScene("game_play");
        // pt4 reading You shows the player sits at color 4, the color chosen above.
        Game.Until(() => Shown("pt4") == "You");
        // the player leaves the match: game_play_mode stores this match's score (0 so far) and its number
        Game.Run("click game_play_mode beck");
        Game.Run("click game_play_mode yes");
        Game.UntilScene("tournament");
        Entry e = Game.Server.Store.EntryOf(id, "T1");
        // MatchScores is keyed by match number, the first match being 1.
        Assert.Equal(0, e.MatchScores[1]);
        Game.Run("click tournament_page joined_tournament");
        Game.UntilScene("joined_tournament");
        Game.Until(() => Shown("_child2") == "Daily Duel");
        Game.Run("type code_txt 0");
        Game.Run("click play_now view_more_open");
        // s1 reads match 1's stored score back after reopening the tournament.
        Game.Until(() => Shown("s1") != "");
        Assert.Equal("0", Game.Text("s1"));
        Assert.True(Game.Active("p9"));   // 2 matches left
    }

    [Fact]
    public void FinishedFourPlayerMatchStoresThePlayersOwnScore()
    {
        string id = JoinTournamentAndOpenIt("9300000008", 1);
        Game.Run("click match_script play_now1");
        Game.UntilScene("tournament color");
        UnityEngine.Random.InitState(1);   // seed 1: yellow has the best score
        Game.Run("click free_chose_color chose_color 4");
        Game.UntilScene("game_play"); Runner.Frame();
        Assert.Equal(4, player_status.num_of_player);
        Game.Run("click game_play_pop on_pop");
        Assert.Equal("Tournament", Game.Text("mode"));
        GameTests.PlayHumans(4000f);
        Game.UntilScene("result");
        // The score may reach the store after the result scene appears, so the test polls until
        // match 1 is present.
        Game.Until(() => Game.Server.Store.EntryOf(id, "T2").MatchScores.ContainsKey(1));
        // score[3] above pb guarantees that storing that higher score instead of pb would fail the
        // next assert.
        Assert.True(parent_pot.score[3] > parent_pot.pb, "blue is not the best score");
        Assert.Equal(parent_pot.pb, Game.Server.Store.EntryOf(id, "T2").MatchScores[1]);
    }

    [Fact]
    public void ScoresPageRanksAllAndShowsTheOwnRank()
    {
        string id = Game.LogIn("9300000007", 0);
        // Puts an entry for this user in T3 with score 40 straight into the store; beside Second
        // Player's 48 and Demo Player's 35 it ranks 2.
        Game.Server.Store.Entries[id + "|T3"] = new Entry { UserId = id, TournamentId = "T3", Name = "Player 9300000007", Score = 40 };
        Game.Run("click menu_script1 menu_gamehistory");
        Game.UntilScene("game_history");
        Game.Run("click game_history_sc tournament_his");
        Game.UntilScene("game_hist_tournament");
        // Past Cup is the history list's first row, which code_txt 0 then opens.
        Game.Until(() => Shown("_child2") == "Past Cup");
        Game.Run("type code_txt 0");
        Game.Run("click score1 view_more_open");
        Game.UntilScene("score_page");
        Game.Until(() => Shown("_child3") != "");
        // the own row (the prefab's children 2 rank, 3 name, 4 score), then the ranking
        var rows = new List<string>();
        foreach (GameObject go in Runner.AllObjects())
            if (go.name.StartsWith("prefabButton"))
                rows.Add(Text(go, 2) + " " + Text(go, 3) + " " + Text(go, 4));
        Assert.Equal(new[] { "2 Player 9300000007 40", "1 Second Player 48", "2 Player 9300000007 40", "3 Demo Player 35" }, rows.ToArray());
    }

    /// <summary>
    /// Returns an empty string while the object is not found, so Until conditions can poll before
    /// the scene builds it; a found object without a Text component would throw.
    /// </summary>
    static string Shown(string obj)
    {
        GameObject go = Runner.FindAny(obj);
        return go == null ? "" : go.GetComponent<Text>().text;
    }

    /// <summary>
    /// Reads the Text on a row's child by index; the indexes follow the row layout given in the
    /// tests' comments, and a child without Text would throw.
    /// </summary>
    static string Text(GameObject row, int child)
    {
        return row.transform.GetChild(child).gameObject.GetComponent<Text>().text;
    }
}
