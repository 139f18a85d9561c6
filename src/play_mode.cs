/*
 * Menu handlers that fill the static player_status tables (names, seat types, player count, seat
 * positions and game type) and then load the scene for the chosen mode. The free mode is rationed
 * per day. Start launches GetInternetTime, which reads today's date from an HTTP response header,
 * compares it with the day, month and year saved in PlayerPrefs and refills the allowance when it
 * sees a newer date. vspc2 spends from that allowance or shows a popup. Until the coroutine
 * finishes, free_match_avl and fresh stay 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using System;

public class play_mode : MonoBehaviour
{
    /// <summary>
    /// pop shows messages through pop_text; pop1 is a second popup that cross_pop closes.
    /// </summary>
    public GameObject pop, pop1;
    public InputField red, green, blue, yellow;
    public Text pop_text,coin;

    private bool gm, sg;
    private Button left_btn, right_btn;
    private bool isLoaded;
    private int total_coin;
    private bool didClose;
    private bool pvt_table;
    /// <summary>
    /// Date parsed from the server's response header; vspc2 saves its day when a free game is
    /// spent.
    /// </summary>
    private DateTime date;
    /// <summary>
    /// Free games left, copied from the "matchf" preference at the end of GetInternetTime.
    /// </summary>
    private int free_match_avl;
    /// <summary>
    /// Copy of the "fresh" preference; 0 blocks free games even when free_match_avl is positive.
    /// </summary>
    private int fresh;

    // Start is called before the first frame update
    void Start()
    {
        // Runs asynchronously, so the fields it sets are still at their defaults right after Start
        // returns.
        StartCoroutine(GetInternetTime());
        player_status.pvt_st = 0;
        // Both preference strings must hold integers, because int.Parse throws on anything else.
        total_coin = int.Parse(PlayerPrefs.GetString("player_bonus_coin")) + int.Parse(PlayerPrefs.GetString("player_special_coin"));
    }



    /// <summary>
    /// Free two-player game: the human at seat 4 against a bot at seat 2.
    /// </summary>
    public void vspc2()
    {
        player_status.name1[0] = "Computer 1";
        player_status.name1[1] = "Computer 2";
        player_status.name1[2] = "Computer 3";
        player_status.name1[3] = "You";

        player_status.num_of_player = 2;

        player_status.type[0] = "bot";
        player_status.type[1] = "bot";
        player_status.type[2] = "bot";
        player_status.type[3] = "human";
        player_status.game_play_type = "vspc";

        player_status.position_of_player[0] = 2;
        player_status.position_of_player[1] = 4;

        Debug.Log(fresh);

        // Allowed only when at least one free game is left and fresh is set. For example,
        // free_match_avl 2 lets two games through (2→1→0), and the third attempt shows the popup.
        if (free_match_avl > 0 && fresh != 0)
        {
            free_match_avl = free_match_avl - 1;
            PlayerPrefs.SetInt("matchf", free_match_avl);
            PlayerPrefs.SetInt("day", date.Day);
            SceneManager.LoadScene("free_color 1");
        }
        else
        {
            pop_text.text = "Free game not available.Try again tomorrow!!";
            pop.SetActive(true);
        }
    }

    /// <summary>
    /// Prize mode with four seats, all bots; the 4-player path in dice_activate draws the first
    /// seat at random and ignores position_of_player.
    /// </summary>
    public void vsmp()
    {
        player_status.name1[0] = "Computer 1";
        player_status.name1[1] = "Computer 2";
        player_status.name1[2] = "Computer 3";
        player_status.name1[3] = "You";

        player_status.num_of_player = 4;

        player_status.type[0] = "bot";
        player_status.type[1] = "bot";
        player_status.type[2] = "bot";
        player_status.type[3] = "bot";

        player_status.game_play_type = "vsmp";

        player_status.position_of_player[0] = 2;
        player_status.position_of_player[1] = 4;

        SceneManager.LoadScene("prize_color");
    }
    /// <summary>
    /// Prize mode with two players, at seats 2 and 4, all marked as bots.
    /// </summary>
    public void vsmp2()
    {
        player_status.name1[0] = "Computer 1";
        player_status.name1[1] = "Computer 2";
        player_status.name1[2] = "Computer 3";
        player_status.name1[3] = "You";

        player_status.num_of_player = 2;

        player_status.type[0] = "bot";
        player_status.type[1] = "bot";
        player_status.type[2] = "bot";
        player_status.type[3] = "bot";

        player_status.game_play_type = "vsmp";

        player_status.position_of_player[0] = 2;
        player_status.position_of_player[1] = 4;

        SceneManager.LoadScene("prize_color");
    }
    /// <summary>
    /// Private table with two players at seats 2 and 4; under game type "pvt", dice_activate starts
    /// the master at seat 4 and other clients at seat 2.
    /// </summary>
    public void pvt()
    {
        player_status.name1[0] = "Computer 1";
        player_status.name1[1] = "Computer 2";
        player_status.name1[2] = "Computer 3";
        player_status.name1[3] = "You";

        player_status.num_of_player = 2;

        player_status.type[0] = "bot";
        player_status.type[1] = "bot";
        player_status.type[2] = "bot";
        player_status.type[3] = "bot";

        player_status.game_play_type = "pvt";

        player_status.position_of_player[0] = 2;
        player_status.position_of_player[1] = 4;

        SceneManager.LoadScene("private table color choose");
    }
    public void tournament()
    {
        SceneManager.LoadScene("tournament");
    }

    public void cross_pop()
    {
        pop1.SetActive(false);
    }

    public void cross()
    {
        pop.SetActive(false);
    }
    /// <summary>
    /// Takes the current date from the Date header of an HTTP response, not from the device clock,
    /// and updates the daily free-game state in PlayerPrefs.
    /// </summary>
    public IEnumerator GetInternetTime()
    {
        using UnityWebRequest myHttpWebRequest = UnityWebRequest.Get("http://www.microsoft.com");
        yield return myHttpWebRequest.Send();

        // Convert.ToDateTime throws on header text it cannot parse, which ends the coroutine
        // before the fields below are set.
        date = Convert.ToDateTime(myHttpWebRequest.GetResponseHeader("date"));

        //free match case open
        int loday = PlayerPrefs.GetInt("day", date.Day);
        // Each stored value defaults to today's, so on a first run with nothing saved, no branch
        // below refills the allowance and fresh reads 0.
        Debug.Log(loday);
        Debug.Log(date.Day);

        int lomonth = PlayerPrefs.GetInt("month", date.Month);
        int loyear = PlayerPrefs.GetInt("year", date.Year);

        // Compares the day first, then the month, then the year, moving to the next one only when
        // the previous one did not increase, and refills two free games at the first that did.
        // Example: stored 31/1, today 1/2. The day test fails, but month 2 > 1, so the games are
        // refilled.
        if (date.Day > loday)
        {
            PlayerPrefs.SetInt("fresh", 1);
            PlayerPrefs.SetInt("matchf", 2);
            PlayerPrefs.SetInt("day", date.Day);
            PlayerPrefs.SetInt("month", date.Month);
            PlayerPrefs.SetInt("year", date.Year);
        }
        else
        {
            // Each level records today's value even when it did not trigger a refill, so the next
            // run compares against today.
            PlayerPrefs.SetInt("day", date.Day);
            if (date.Month > lomonth)
            {
                PlayerPrefs.SetInt("fresh", 1);
                PlayerPrefs.SetInt("matchf", 2);
                PlayerPrefs.SetInt("month", date.Month);
                PlayerPrefs.SetInt("year", date.Year);
            }
            else
            {
                PlayerPrefs.SetInt("month", date.Month);
                // Example: stored 31/12 of one year, today 1/1 of the next. Neither the day nor
                // the month is greater, but the year is, so the games are refilled.
                if (date.Year > loyear)
                {
                    PlayerPrefs.SetInt("fresh", 1);
                    PlayerPrefs.SetInt("matchf", 2);
                    PlayerPrefs.SetInt("year", date.Year);
                }
                else
                {
                    PlayerPrefs.SetInt("year", date.Year);
                }

            }
        }

        // Without a refill, these keep whatever earlier runs or vspc2 stored.
        free_match_avl = PlayerPrefs.GetInt("matchf", 2);
        fresh = PlayerPrefs.GetInt("fresh", 0);
    }
}
