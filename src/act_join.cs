/*
 * Runs the two-step flow for entering a tournament from a list row. join_open parses the row's
 * index and copies that tournament's entry cost into tournament_details.code and coin_temp. It
 * then prepares the confirm or buy prompt and starts chk, which asks the server whether the player
 * already joined and opens join_pop only if not. joined starts chk1, which reads code and
 * coin_temp back, so join_open must run first. chk1 works out the new balances, posts them, and on
 * success writes them to player_data and PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

public class act_join : MonoBehaviour
{
    public Text code_txt;
    public Text pop_txt;
    public GameObject join_pop;
    public GameObject buy;
    public GameObject join;
    private int code;
    private int coin;
    string url = btn_script.base_url + "application/join_chk.php";
    string url1 = btn_script.base_url + "application/joinned_insert1.php";
    public GameObject loading;
    public GameObject pop;
    public Text pop_text;
    private string ret;

    void Start()
    {
        // All three prompt objects start hidden; chk reveals join_pop once the server allows the
        // join.
        join_pop.SetActive(false);
        buy.SetActive(false);
        join.SetActive(false);

    }
    public void cross_pop()
    {
        pop.SetActive(false);
    }
    public void join_open()
    {
        // The text must be a whole number indexing the tournament_details arrays; anything else
        // makes int.Parse throw and nothing below runs.
        code = int.Parse(code_txt.text);        
        coin = tournament_details.coin[code];
        tournament_details.code = code;
        tournament_details.coin_temp = coin;
        // Affordability counts both balances together, e.g. cost 40 with 30 special and 15 win
        // coins passes because 45 >= 40.
        if (tournament_details.coin[code] <= player_data.player_special_coin + player_data.player_win_coin)
        {
            pop_txt.text = "WANT TO JOIN WITH "+ tournament_details.coin[code] + " Coin";
            buy.SetActive(false);
            join.SetActive(true);
        }
        else
        {
            pop_txt.text = "You don't have Enough Coin";
            buy.SetActive(true);
            join.SetActive(false);
        }

        // Runs whatever the balance check found, so the prompt text set above is only seen if the
        // server says the player has not joined yet.
        StartCoroutine(chk());

    }

    public void joined()
    {

        StartCoroutine(chk1());

    }
    public void buy_coin()
    {
        SceneManager.LoadScene("pkt");
    }
    /// <summary>
    /// Closes the join prompt and hides both its action buttons, returning to the state Start sets.
    /// </summary>
    public void cross()
    {
        join_pop.SetActive(false);
        buy.SetActive(false);
        join.SetActive(false);
    }

    IEnumerator chk()
    {
        loading.SetActive(true);
        WWWForm form = new WWWForm();
        form.AddField("user_id", player_data.player_id);
        form.AddField("tournament_id", tournament_details.id[code]);
        using UnityWebRequest www = UnityWebRequest.Post(url, form);
        yield return www.SendWebRequest();
        // Any reply without '*' is treated as a connection failure; with a '*' present, Split
        // yields at least two parts, so words[1] below always exists.
        if (www.isNetworkError || www.isHttpError || !www.downloadHandler.text.Contains("*"))
        {

            loading.SetActive(false);
            pop.SetActive(true);
            pop_text.text = "Check Your Internet Connection";
        }
        else
        {
            ret = www.downloadHandler.text;
            string[] words = ret.Split('*');

            // The second '*'-separated part is the server's answer: "0" means this user is already
            // in the tournament, anything else lets the join prompt open.
            if(words[1] == "0")
            {

                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text = "You Already Joined this Tournament";
                
            }
            else
            {
                loading.SetActive(false);
                join_pop.SetActive(true);

            }

        }

    }

    IEnumerator chk1()
    {
        loading.SetActive(true);
        int reamain_win_coin = player_data.player_win_coin;
        int remain_special_coin = player_data.player_special_coin;
        // Special coins are spent first and win coins cover the rest. With 60 special, 50 win and
        // cost 40, special becomes 20 and win stays 50. With 30 special, 50 win and cost 40, win
        // becomes 50 + 30 - 40 = 40 and special 0.
        if (player_data.player_special_coin > 0)
        {
            if (player_data.player_special_coin >= tournament_details.coin_temp)
            {
                remain_special_coin = remain_special_coin - tournament_details.coin_temp;
            }
            else
            {
                reamain_win_coin = reamain_win_coin + remain_special_coin - tournament_details.coin_temp;
                remain_special_coin = 0;
            }
        }
        else
        {
            // With no special coins the whole cost comes off win coins.
            reamain_win_coin = reamain_win_coin - tournament_details.coin_temp;
        }

        Debug.Log(tournament_details.coin_temp);
        WWWForm form = new WWWForm();
        form.AddField("user_id", player_data.player_id);
        form.AddField("user_name", player_data.player_name);
        form.AddField("tournament_id", tournament_details.id[tournament_details.code]);
        // The new balances are posted together with the balances they were computed from.
        form.AddField("s_coin", remain_special_coin);
        form.AddField("w_coin", reamain_win_coin);
        form.AddField("preS_coin", player_data.player_special_coin);
        form.AddField("preW_coin", player_data.player_win_coin);
        using UnityWebRequest www = UnityWebRequest.Post(url1, form);
        yield return www.SendWebRequest();
        // Here the reply must contain ':'; the part after the first ':' is the status, "0" for
        // failure and "1" for success, and only those two values are handled.
        if (www.isNetworkError || www.isHttpError || !www.downloadHandler.text.Contains(":"))
        {

            loading.SetActive(false);
            pop.SetActive(true);
            pop_text.text = "Check Your Internet Connection";
        }
        else
        {
            ret = www.downloadHandler.text;
            string[] words1 = ret.Split(':');

            if (words1[1] == "0")
            {
                loading.SetActive(false);
                pop.SetActive(true);
                join_pop.SetActive(false);
                buy.SetActive(false);
                join.SetActive(false);
                pop_text.text = "Joining Failed";

            }
            if (words1[1] == "1")
            {
                loading.SetActive(false);
                pop.SetActive(true);
                join_pop.SetActive(false);
                buy.SetActive(false);
                join.SetActive(false);
                // Local balances change only after the server confirms, and they are stored as
                // strings under the same PlayerPrefs keys register writes at sign-up.
                player_data.player_special_coin = remain_special_coin;
                player_data.player_win_coin = reamain_win_coin;
                Debug.Log(player_data.player_special_coin);
                PlayerPrefs.SetString("player_special_coin", remain_special_coin.ToString());
                PlayerPrefs.SetString("player_win_coin", reamain_win_coin.ToString());
                pop_text.text = "Successfully joined";

            }

        }

    }

}
