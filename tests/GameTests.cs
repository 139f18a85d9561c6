/*
 * Plays offline Ludo through the same typed commands and scenes a person would use, and checks the
 * static board and seat state the game scripts leave behind. Most tests log in a player written
 * straight into the server store, start a mode with a seeded random generator, and then play,
 * force or inspect the game. PlayHumans and Roll stand in for the person: the first polls every
 * frame and clicks, the second sets a die outcome directly. The later tests build a bare
 * pass-and-play board with Board and call single scripts (dice_controll, pot_control,
 * pathParent_controller) on hand-placed pieces. Game state lives in statics shared by all tests,
 * which the assembly runs one at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EngineHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Offline games and the rules they rest on. Mobiles 94000000xx.</summary>
public class GameTests
{
    /// <summary>
    /// Seats are numbered 1 to 4, so entry 0 is not a seat; the letter starts a piece's name, e.g.
    /// Colour[4] + 2 gives "b2".
    /// </summary>
    static readonly string[] Colour = { "", "r", "g", "y", "b" };

    /// <summary>A fresh device logged in as a player the server knows; `day` and `month` 0 = it last ran in an earlier month.</summary>
    static void LogIn(string mobile, bool earlierDay = false)
    {
        // The entry is overwritten, so a rerun with the same mobile starts again from a player
        // whose Special and Win keep their defaults, unlike Game.LogIn.
        lock (Game.Server.Store)
            Game.Server.Store.Players["USER" + mobile] = new LudoServer.Player
            { Id = "USER" + mobile, Name = "Tester", Phone = mobile, Email = "", ReferCode = "RF" + mobile, Password = "1234" };
        Game.Start();
        free_chose_color.s_bot_status = false;   // statics as a new process has them
        free_chose_color.used_bonusCoin = 0;
        Game.UntilScene("login");
        // Set after the login scene is up and before the login click, because Game.Start has just
        // cleared all prefs.
        if (earlierDay) { PlayerPrefs.SetInt("day", 0); PlayerPrefs.SetInt("month", 0); }
        Game.Run("type mobile " + mobile);
        Game.Run("type password 1234");
        Game.Run("click login loginadd");
        Game.UntilScene("prize_open");
        Game.Until(() => PlayerPrefs.GetInt("day", 0) != 0 && Game.Text("coin") != "");   // the date page and login.php answered
    }

    /// <summary>Back home; waits for the date page (play_mode sets `day` from it) and the coins.</summary>
    static void Home(string click)
    {
        // Removed first so the wait below sees the value written after this click; without it, the
        // `day` left over from login would pass the HasKey check at once.
        PlayerPrefs.DeleteKey("day");
        Game.Run(click);
        Game.UntilScene("prize_open");
        Game.Until(() => PlayerPrefs.HasKey("day") && Game.Text("coin") != "");
    }

    /// <summary>
    /// Seeding Unity's generator before the click makes the rolls and bot choices that follow
    /// repeat from run to run; one more frame runs after game_play loads, before the test looks at
    /// it.
    /// </summary>
    static void StartGame(string method, int seed)
    {
        UnityEngine.Random.InitState(seed);
        Game.Run("click button " + method);
        Game.UntilScene("game_play");
        Runner.Frame();
    }

    /// <summary>Plays the human seats as a person does: rolls when the seat's die is up, clicks the first marked piece.</summary>
    internal static List<string> PlayHumans(float seconds)
    {
        var moves = new List<string>();
        bool rolled = false;
        // Called once per frame; it returns true only when the scene is no longer game_play, e.g.
        // once result loads, so the loop runs until the game ends or `seconds` of engine time
        // pass.
        Game.Until(() =>
        {
            if (Runner.CurrentScene != "game_play") return true;
            int seat = Runner.Find<dice_activate>().startnumber;
            // While a piece must be chosen, `rolled` is cleared so the same seat can roll again
            // after a six.
            if (parent_pot.potTime)
            {
                rolled = false;
                // Takes the lowest-numbered piece of the current seat whose "_mark" object is
                // showing; for seat 4 it tries b1_mark to b4_mark in order. If none is showing,
                // nothing is clicked on this frame.
                string piece = Enumerable.Range(1, 4).Select(i => Colour[seat] + i).FirstOrDefault(p => Game.Active(p + "_mark"));
                if (piece != null) { moves.Add(piece); Game.Run("click " + piece + " move_step"); }
            }
            else if (!rolled && player_status.type[seat - 1] == "human" && Game.Active("d" + seat)
                     && Runner.FindAny("d" + seat).GetComponent<Button>().enabled)
            {
                // `rolled` makes this one click per turn. Bot seats, and human seats whose die is
                // hidden or disabled, are left alone.
                Game.Run("click dice roll");
                rolled = true;
            }
            return false;
        }, seconds);
        // The pieces clicked, in order; one test uses the count to check that the humans really
        // played.
        return moves;
    }

    /// <summary>A roll's outcome as dice.rollingon ends it (number, the six's bonus), then its pot_act.</summary>
    static void Roll(int n)
    {
        // Sets the outcome straight on the die instead of clicking it, so a test chooses each
        // roll. A six also adds one to `chance`, and two seconds of frames then let the move and
        // any change of turn finish.
        dice d = Runner.Find<dice>();
        d.number = n;
        parent_pot.nmber_of_step = n;
        if (n == 6) parent_pot.chance += 1;
        d.pot_act();
        Runner.RunSeconds(2f);
    }

    /// <summary>
    /// The seat whose die is up, 1 to 4, in the same numbering as Colour.
    /// </summary>
    static int Turn { get { return Runner.Find<dice_activate>().startnumber; } }

    [Fact]
    public void FreeMatchTwoADayThenColourStartsTwoPlayerGameAndLeaveLoses()
    {
        // The earlier-day prefs start the free-match count afresh: the first visit to the colour
        // page and this game are allowed, and the third request below is refused.
        LogIn("9400000001", earlierDay: true);
        Game.Run("click play_mode vspc2");
        Game.UntilScene("free_color 1");
        Home("click back back_2_prize_open");
        Game.Run("click play_mode vspc2");
        Game.UntilScene("free_color 1");
        // Choosing colour 4 (blue) puts the player in seat 4 and the bot in seat 2, as the asserts
        // that follow check.
        Game.Run("click free_chose_color chose_color 4");
        Game.UntilScene("game_play");
        Assert.Equal(2, player_status.num_of_player);
        Assert.Equal(new[] { 2, 4 }, player_status.position_of_player.Take(2));
        Assert.Equal("human", player_status.type[3]);
        Assert.Equal("sbot", player_status.type[1]);   // bot_df.php's df_bot 1

        // "beck" opens the leave dialog and "no" shuts it; a second "beck" followed by "yes"
        // leaves the game and counts as a loss.
        Game.Run("click game_play_mode beck");
        Assert.True(Game.Active("leav"));
        Game.Run("click game_play_mode no");
        Assert.False(Game.Active("leav"));
        Game.Run("click game_play_mode beck");
        Game.Run("click game_play_mode yes");
        Game.UntilScene("result"); Runner.Frame();
        Assert.True(Game.Active("loose"));
        // The upload is asynchronous, so the test waits for a stored two-player game with St "0",
        // the loss.
        Game.Until(() => { lock (Game.Server.Store) return Game.Server.Store.Games.Any(g => g.UserId == "USER9400000001" && g.Players == 2 && g.St == "0"); });

        Home("click result back");
        Game.Run("click play_mode vspc2");
        Assert.Equal("Free game not available.Try again tomorrow!!", Game.Text("pop_text"));
    }

    [Theory]
    [InlineData("vspc", 4, "bot", "human")]
    [InlineData("vspc2", 2, "bot", "human")]
    [InlineData("vsplayer", 4, "human", "human")]
    public void ModeButtonsStartGamePlay(string method, int players, string seat1, string seat4)
    {
        LogIn("9400000002");
        // Nonzero values in these statics; the assert after StartGame expects each mode to reset
        // them to 0, -1 and 0.
        parent_pot.hb = 4; parent_pot.b1 = 57; parent_pot.pb = 900;   // as the last game left them
        StartGame(method, 1);
        Assert.Equal(new[] { 0, -1, 0 }, new[] { parent_pot.hb, parent_pot.b1, parent_pot.pb });
        Assert.Equal(players, player_status.num_of_player);
        Assert.Equal(seat1, player_status.type[0]);
        Assert.Equal(seat4, player_status.type[3]);
        // Opening the in-game pop shows how many players the mode set up.
        Game.Run("click game_play_pop on_pop");
        Assert.Equal(players.ToString(), Game.Text("player"));
    }

    [Fact]
    public void ComputerGameIsPlayedToResultWhichIsStoredAndPaysTheWin()
    {
        LogIn("9400000003");
        StartGame("vspc2", 2);   // seed 2: blue wins on score
        // 2000 seconds of engine time is only an upper bound; PlayHumans returns as soon as result
        // loads.
        List<string> moves = PlayHumans(2000f);
        Game.UntilScene("result"); Runner.Frame();
        Assert.True(moves.Count > 10);
        Assert.Equal(1, parent_pot.player_win);
        Assert.Equal("You", Game.Text("p1"));
        Assert.Equal("Computer 2", Game.Text("p2"));
        Assert.Equal(parent_pot.pb.ToString(), Game.Text("s1"));
        Assert.Equal(4, parent_pot.hb);
        Assert.True(parent_pot.pg > 0);   // the computer seat played by itself
        // The coin update is asynchronous, so the test waits until the stored Bonus reaches 10.
        Game.Until(() => { lock (Game.Server.Store) return Game.Server.Store.Players["USER9400000003"].Bonus == 10; });   // update_coin2.php: free_bonus
        lock (Game.Server.Store) Assert.Contains(Game.Server.Store.Games, g => g.UserId == "USER9400000003" && g.Players == 2 && g.St == "1");
    }

    [Fact]
    public void FourPlayerResultRanksEveryColourWhenScoresTie()
    {
        LogIn("9400000020");
        StartGame("vspc", 1);
        parent_pot.hb = 4;   // blue is home; red, green and yellow tie on no score
        // hb is set to 4 and clear_steps is then called directly; the test expects this alone,
        // with no roll, to end the game.
        Runner.Find<parent_pot>().clear_steps();
        Game.UntilScene("result"); Runner.Frame();
        string[] n = player_status.name1;
        // With blue home and the others level, the expected order is blue, then seats 2, 3 and 1,
        // by their index in name1.
        Assert.Equal(new[] { n[3], n[1], n[2], n[0] }, new[] { "p1", "p2", "p3", "p4" }.Select(Game.Text));
    }

    [Fact]
    public void PassAndPlayIsPlayedToResultAndBackGoesHome()
    {
        LogIn("9400000004");
        StartGame("vsplayer", 4);
        PlayHumans(2000f);
        Game.UntilScene("result"); Runner.Frame();
        // Whichever colour won has all four pieces home.
        Assert.Equal(4, new[] { parent_pot.hr, parent_pot.hg, parent_pot.hy, parent_pot.hb }.Max());
        Assert.True(Game.Active("i4"));
        Home("click result back");

        StartGame("vsplayer", 4);   // leaving the next one: "yes" ends it, then home
        Game.Run("click game_play_mode beck");
        Game.Run("click game_play_mode yes");
        Game.UntilScene("result");
        Game.Run("click result back");
        Game.UntilScene("prize_open");
    }

    [Fact]
    public void FailedResultUploadOffersRefreshWhichRetries()
    {
        // A failing upload is made by pointing LUDO_SERVER at port 1 on the local host; the
        // finally block puts the real address back even if an assert fails, so the retry and every
        // later test reach the server host.
        LogIn("9400000005");
        StartGame("vspc2", 1);
        string server = Environment.GetEnvironmentVariable("LUDO_SERVER");
        try
        {
            Environment.SetEnvironmentVariable("LUDO_SERVER", "http://127.0.0.1:1");
            Game.Run("click game_play_mode yes");
            Game.UntilScene("result"); Runner.Frame();
            Game.Until(() => Game.Active("pop"));
            Assert.Equal("Check Your Internet Connection : Refresh", Game.Text("pop_text"));
        }
        finally { Environment.SetEnvironmentVariable("LUDO_SERVER", server); }
        // Closing the popup retries the upload, which now reaches the restored address and stores
        // this player's game.
        Game.Run("click result cross_pop");
        Game.Until(() => { lock (Game.Server.Store) return Game.Server.Store.Games.Any(g => g.UserId == "USER9400000005"); });
    }

    [Fact]
    public void RefusedCoinUpdateRetriedFromThePopupPaysTheWinOnce()
    {
        LogIn("9400000021");
        StartGame("vspc2", 1);
        Game.Server.Store.Players["USER9400000021"].Password = "changed elsewhere";   // update_coin2.php refuses
        parent_pot.hb = 4;
        Runner.Find<parent_pot>().clear_steps();
        Game.UntilScene("result");
        // Waits for the refusal popup; only then is the password put back, so the first update
        // really fails.
        Game.Until(() => Game.Active("pop") && Game.Text("pop_text") == "Failed: Try again ");
        Game.Server.Store.Players["USER9400000021"].Password = "1234";
        Game.Run("click result cross_pop");
        Game.Until(() => !Game.Active("loading"));
        // Exactly 10 shows the retry paid the free bonus once and did not add it a second time.
        Assert.Equal(10, Game.Server.Store.Players["USER9400000021"].Bonus);   // bot_df.php's free_bonus, once
    }

    [Fact]
    public void BackKeyTwiceAsksToExitNoClosesYesQuits()
    {
        Game.Start();
        Game.UntilScene("login");
        // A single Escape does not open the exit dialog; the dialog only appears on the second
        // press. A frame runs after each key so the scene can react before the check.
        Game.Run("key Escape"); Runner.Frame();
        Assert.False(Game.Active("exit"));
        Game.Run("key Escape"); Runner.Frame();
        Assert.True(Game.Active("exit"));
        Game.Run("click back_exit no");
        Assert.False(Game.Active("exit"));
        Game.Run("key Escape"); Runner.Frame();
        Game.Run("key Escape"); Runner.Frame();
        Game.Run("click back_exit yes");
        // The quit is recorded in Runner.Reports rather than closing the process.
        Assert.Contains("Quit", Runner.Reports);
    }

    // ---- the rules, on a pass-and-play board where nothing moves by itself; blue is seat 4 ----

    static void PassAndPlayBlueToRoll()
    {
        LogIn("9400000006");
        // Seed 1; the loop below then uses ones to pass seats until it is blue's turn.
        StartGame("vsplayer", 1);
        while (Turn != 4) Roll(1);   // nobody can leave start on a 1: the turn passes on
    }

    [Theory]
    [InlineData(5, false)]
    [InlineData(6, true)]
    public void PieceLeavesStartOnlyOnSixWhichGivesAnotherRoll(int roll, bool leaves)
    {
        PassAndPlayBlueToRoll();
        Roll(roll);
        Assert.Equal(leaves, Game.Active("b1_mark"));
        // A 5 leaves every piece at start, so the turn passes to seat 1.
        if (!leaves) { Assert.Equal(1, Turn); return; }
        Game.Run("click b1 move_step");
        Runner.RunSeconds(1f);
        Assert.Equal(0, parent_pot.b1);
        Assert.Equal(4, Turn);
        Assert.True(Runner.FindAny("d4").GetComponent<Button>().enabled);
    }

    [Theory]
    [InlineData(7, true)]
    [InlineData(8, false)]   // a safe square
    public void LandingOnAPieceSendsItBackAndRollsAgainButNotOnASafeSquare(int green, bool captured)
    {
        PassAndPlayBlueToRoll();
        // A six brings b1 out to 0; the 4 that follows moves it to 4 by itself, as it is the only
        // piece that can move, and the ones then bring the turn back to blue.
        Roll(6); Game.Run("click b1 move_step"); Runner.RunSeconds(1f);
        Roll(4);
        while (Turn != 4) Roll(1);
        parent_pot.g1 = green;
        // Moves b1 from 4 onto the green piece: 7 - 4 = 3 steps in the first case and 8 - 4 = 4 in
        // the second.
        Roll(green - 4);
        Runner.RunSeconds(2f);
        Assert.Equal(green, parent_pot.b1);
        Assert.Equal(captured ? -1 : green, parent_pot.g1);
        // A capture gives blue another roll; without one the turn passes on to seat 1.
        Assert.Equal(captured ? 4 : 1, Turn);
        Assert.Equal(parent_pot.pb.ToString(), Game.Text("Bscore"));
    }

    [Fact]
    public void HomeColumnTakesOnlyARollThatFitsAndHomeGivesAnotherRoll()
    {
        PassAndPlayBlueToRoll();
        Roll(6); Game.Run("click b1 move_step"); Runner.RunSeconds(1f);
        // Every six gives another roll, so blue keeps the turn: eight moves of 6 take b1 from 0 to
        // 48.
        for (int i = 0; i < 8; i++) { Roll(6); Game.Run("click b1 move_step"); Runner.RunSeconds(1f); }
        Assert.Equal(48, parent_pot.b1);
        Roll(4);   // b1 alone can move, so it moves by itself: 49, 50, then blue_path[0] (52) and [1] (53)
        Assert.Equal(53, parent_pot.b1);
        while (Turn != 4) Roll(1);
        // b1 on 53 cannot take a 6, so only b2 is offered; 53 + 4 = 57 later takes b1 home, and
        // home gives blue another roll.
        Roll(6);
        Assert.False(Game.Active("b1_mark"));
        Assert.True(Game.Active("b2_mark"));
        Game.Run("click b2 move_step"); Runner.RunSeconds(1f);
        Roll(4);
        Game.Run("click b1 move_step"); Runner.RunSeconds(1f);
        Assert.Equal(57, parent_pot.b1);
        Assert.Equal(1, parent_pot.hb);
        Assert.Equal(4, Turn);
    }

    [Fact]
    public void MissedTurnIsPlayedByTheTimerAndMoreThanThreeEndTheGame()
    {
        LogIn("9400000007");
        StartGame("vspc2", 2);
        // skip_count[3] is seat 4's count of turns the timer played; the first one must not end
        // the game.
        Game.Until(() => time.skip_count[3] == 1, 200f);
        Assert.False(Game.Active("game_over"));
        Game.Until(() => Game.Active("game_over"), 600f);
        Assert.Equal(4, time.skip_count[3]);
        int turn = Turn;
        // After game over, a further 60 seconds change neither the scene nor the turn.
        Runner.RunSeconds(60f);
        Assert.Equal("game_play", Runner.CurrentScene);
        Assert.Equal(turn, Turn);
    }

    // ---- the scripts the computer's play rests on: dice_controll's shaping, pot_control's choices, coin_set ----

    static void Board()
    {
        Game.Start();
        Runner.Frame();   // first_page's player_status makes the seat tables
        // The seat tables are filled after the first frame and before game_play loads, so the
        // scene is built with four human seats and no bots.
        player_status.num_of_player = 4;
        for (int i = 0; i < 4; i++) player_status.type[i] = "human";
        player_status.game_play_type = "vsplayer";
        Runner.LoadSceneNow("game_play");
        Runner.Frame();
    }

    static int Count(int tries, Func<bool> call)
    {
        // Reseeding with 7 makes every count repeat from run to run; Count returns how many of
        // `tries` calls answered true.
        UnityEngine.Random.InitState(7);
        return Enumerable.Range(0, tries).Count(_ => call());
    }

    [Theory]
    [InlineData(10, 12, 2)]
    [InlineData(10, 13, 0)]   // a safe square
    [InlineData(10, 17, 0)]   // out of reach
    [InlineData(50, 3, 5)]    // round the end of the track
    public void DiceShapingFindsTheRollThatCutsButNotOntoASafeSquare(int blue, int red, int roll)
    {
        Board();
        dice_controll dc = Runner.Find<dice_controll>();
        parent_pot.b1 = blue;
        parent_pot.r1 = red;
        // pot_cut(4) is asked for seat 4 a thousand times. The roll it must find is red's square
        // minus blue's, 12 - 10 = 2; for blue on 50 and red on 3 it is the 5 that goes past the
        // end of the track.
        int yes = Count(1000, () => dc.pot_cut(4));
        Assert.Equal(roll, dice_controll.final_number);
        // 150 to 250 out of 1000 allows for chance around one time in five.
        if (roll == 0) Assert.Equal(0, yes); else Assert.InRange(yes, 150, 250);   // offered one time in five
    }

    [Fact]
    public void DiceShapingOffersSixesToLeaveStartAndKeepsBackRollsThatFinish()
    {
        Board();
        dice_controll dc = Runner.Find<dice_controll>();
        // All four blue pieces are at start here; b1 on 5 below leaves three at start, and b2 to
        // b4 on 5 leave none, when neither call offers a six.
        Assert.InRange(Count(1000, () => dc.pot_startH(4) && dice_controll.final_number == 6), 350, 450);   // 4 at start: 40 %
        Assert.InRange(Count(1000, () => dc.pot_start(4) && dice_controll.final_number == 6), 150, 250);
        parent_pot.b1 = 5;
        Assert.InRange(Count(1000, () => dc.pot_startH(4) && dice_controll.final_number == 6), 50, 150);    // 3 at start: 10 %
        parent_pot.b2 = parent_pot.b3 = parent_pot.b4 = 5;
        Assert.Equal(0, Count(100, () => dc.pot_start(4) || dc.pot_startH(4)));

        parent_pot.b1 = 54;
        parent_pot.hb = 1;
        // With b1 on 54 and one blue piece home, the roll of 3 that would finish it is the first
        // entry of not_number; once green also has one home, home_check keeps nothing back.
        dc.home_check(4, 2);   // blue has more home than the special computer (green): its finishing roll is kept back
        Assert.Equal(new[] { 3, 0, 0, 0 }, dice_controll.not_number);
        parent_pot.hg = 1;
        dc.home_check(4, 2);
        Assert.Equal(new[] { 0, 0, 0, 0 }, dice_controll.not_number);
    }

    [Theory]
    [InlineData(5, 20, 3, "b2")]    // 1: a capture (r1 on 23) before a safe square (b1 to 8)
    [InlineData(47, 10, 4, "b1")]   // 2: into the home column
    [InlineData(53, 10, 4, "b1")]   // 3: home exactly
    [InlineData(-1, 10, 6, "b1")]   // 4: out of start on a six
    [InlineData(10, 4, 4, "b2")]    // 5: onto a safe square
    [InlineData(8, 10, 1, "b2")]    // 6: not off a safe square
    public void ComputerChoosesThePieceByPriority(int b1, int b2, int roll, string chosen)
    {
        Board();
        parent_pot.b1 = b1;
        parent_pot.b2 = b2;
        // Red's piece sits on 23 in every case; pot_list holds the two blue candidates, and
        // pot_number says how many entries are used. In the first case b2 on 20 with 3 lands on 23
        // and captures, so it is chosen over b1 going from 5 to 8.
        parent_pot.r1 = 23;
        parent_pot.nmber_of_step = roll;
        pot_control.pot_list[0] = "b1";
        pot_control.pot_list[1] = "b2";
        pot_control.pot_number = 2;
        Runner.Find<pot_control>().pot_choose4();
        Assert.Equal(chosen, pot_control.pot_final);
    }

    /// <summary>Lays the board round the world origin, 40 units a square: the home columns on the axes.</summary>
    static pathParent_controller CentredBoard()
    {
        var p = Runner.Find<pathParent_controller>();
        // Each turn rotates (x, y) by a quarter, to (-y, x), before scaling by 40; one turn takes
        // (1, -6) to (6, 1).
        Func<int, int, int, Vector3> at = (x, y, turns) => { for (; turns > 0; turns--) (x, y) = (-y, x); return new Vector3(x, y, 0) * 40f; };
        for (int i = 0; i < 52; i++)
        {
            int j = i % 13;   // a quarter: up an arm, along the next one, round its end
            // In each quarter, j 0 to 4 goes up an arm from (1, -6) to (1, -2), j 5 to 10 goes
            // along from (2, -1) to (7, -1), and j 11 and 12 round its end at (7, 0) and (7, 1);
            // the next quarter then starts at (6, 1).
            p.common_path[i].transform.position = at(j < 5 ? 1 : j < 11 ? j - 3 : 7, j < 5 ? j - 6 : j < 11 ? -1 : j - 11, i / 13);
        }
        for (int k = 0; k < 5; k++)
        {
            // Each home column runs (0, -6) to (0, -2) and is then turned one quarter more per
            // colour, so blue's lies on the negative y axis.
            p.blue_path[k].transform.position = at(0, k - 6, 0);
            p.red_path[k].transform.position = at(0, k - 6, 1);
            p.green_path[k].transform.position = at(0, k - 6, 2);
            p.yellow_path[k].transform.position = at(0, k - 6, 3);
        }
        return p;
    }

    /// <summary>Moves the piece by `steps`; where it stood each frame for two seconds after the click.</summary>
    static List<Vector3> Walk(string piece, int steps)
    {
        // pot_final and the step count are set directly, as if the piece had been chosen and
        // rolled; positions are then read on every frame for two seconds, so squares passed on the
        // way are also seen.
        pot_control.pot_final = piece;
        parent_pot.nmber_of_step = steps;
        Transform t = Runner.FindAny(piece).transform;
        var seen = new List<Vector3>();
        Game.Run("click " + piece + " move_step");
        Runner.RunUntil(() => { seen.Add(t.position); return false; }, 2f);
        return seen;
    }

    [Theory]
    [InlineData("b1")]
    [InlineData("g1")]
    [InlineData("r1")]
    [InlineData("y1")]
    public void PieceStepsOnEachHomeColumnSquareOfACentredBoard(string piece)
    {
        Board();
        pathParent_controller p = CentredBoard();
        Walk(piece, 1);   // out of start, then 48 squares on
        // Eight moves of 6 add 48 more squares.
        for (int i = 0; i < 8; i++) Walk(piece, 6);
        List<Vector3> seen = Walk(piece, 6);   // the end of the track, then four squares of its home column
        // The column belongs to the piece's colour, found from its first letter in "rgyb"; the
        // piece must pass over its first four squares and stop on the fourth.
        PathPoint[] column = new[] { p.red_path, p.green_path, p.yellow_path, p.blue_path }["rgyb".IndexOf(piece[0])];
        for (int k = 0; k < 4; k++) Assert.Contains(column[k].transform.position, seen);
        Assert.Equal(column[3].transform.position, seen.Last());
    }

    [Fact]
    public void StakeStepsBetween50And500()
    {
        LogIn("9400000008");
        Game.Run("click play_mode vsmp");
        Game.UntilScene("prize_color");
        Runner.Frame();
        var seen = new List<int>();
        // The stake goes up in 100s from the start value of 50 and stops at 500; going down it
        // stops at 50, which is also the value shown.
        for (int i = 0; i < 6; i++) { Game.Run("click coin_set plus"); seen.Add(player_status.coin); }
        for (int i = 0; i < 6; i++) { Game.Run("click coin_set minus"); seen.Add(player_status.coin); }
        Photon.Pun.PhotonNetwork.Disconnect();
        Assert.Equal(new[] { 100, 200, 300, 400, 500, 500, 400, 300, 200, 100, 50, 50 }, seen);
        Assert.Equal("50", Game.Text("coin"));
    }
}
