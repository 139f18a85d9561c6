/*
 * Result screen logic that runs once a game has ended. Start reads the static state left by play
 * (parent_pot, player_status, free_chose_color) to pick a server endpoint, compute prize amounts,
 * fill the ranking rows and start the matching upload. Multiplayer results go through uploading,
 * which on success calls Update_c and then update_coin to credit coins. Tournament scores go
 * through chk2. Each failed request sets retry_request to a code that cross_pop uses to rerun the
 * same step from the popup, and back picks the next scene by game type.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Text;
using System.Security.Cryptography;

public class result : MonoBehaviour
{
    /// <summary>
    /// p1 to p4 and s1 to s4 are the name and score texts of the four result rows, which are shown
    /// or hidden through i1 to i4.
    /// </summary>
    public Text p1, p2, p3, p4, s1, s2, s3, s4;
    public GameObject win, resultimg, win_score, loose, i1, i2, i3, i4;
    string url;
    int prize;
    int winx;
    string ret;
    /// <summary>
    /// Retry code read by cross_pop: 1 reruns Update_c, 2 reruns uploading, 3 reruns chk2, and 0
    /// means nothing to retry.
    /// </summary>
    int retry_request;
    int winner_prize;
    int b_prize;
    int temp_pc;
    /// <summary>
    /// Bot type sent with the upload: "S" or "N" from free_chose_color.s_bot_status, or "private"
    /// for pvt games.
    /// </summary>
    string btype;
    public GameObject loading, pop;
    public Text pop_text, name_s;
    void Start()
    {
        retry_request = 0;
        temp_pc = 0;
        win_score.SetActive(false);
        winx = 0;
        if (free_chose_color.s_bot_status == true)
        {
            btype = "S";
        }
        else
        {
            btype = "N";
        }
        if (player_status.game_play_type == "tournament")
        {
            url = btn_script.base_url + "application/update_score.php";
        }
        else
        {
            // pvt and vspc are rewritten to the shared vsmp type, so the vsmp branches below also
            // run for them; temp_pc remembers the vspc case so the bonus prize path is used.
            if (player_status.game_play_type == "pvt")
            {
                btype = "private";
                player_status.game_play_type = "vsmp";
            }
            if (player_status.game_play_type == "vspc")
            {
                temp_pc = 1;
                player_status.game_play_type = "vsmp";
            }
            // The endpoint depends on player count, with two- and four-player games posting to
            // separate insert scripts.
            if (player_status.num_of_player == 2)
            {
                url = btn_script.base_url + "application/two_players_insert1.php";
            }
            if (player_status.num_of_player == 4)
            {
                url = btn_script.base_url + "application/four_players_insert1.php";
            }
        }
        pop.SetActive(false);
        loading.SetActive(false);
        loose.SetActive(false);
        // player_win 0 shows resultimg instead of win and, for a non-bot multiplayer game, sets
        // prize to player_status.coin; winx stays 0, so Update_c credits nothing later.
        if (parent_pot.player_win == 0)
        {
            if (player_status.game_play_type == "vsmp")
            {
                pop.SetActive(false);
                loading.SetActive(true);
                if (temp_pc == 0)
                {
                    prize = player_status.coin;
                }
                else
                {
                    b_prize = 0;
                }
            }
            win.SetActive(false);
            resultimg.SetActive(true);
        }
        if (parent_pot.player_win == 1)
        {
            if (player_status.game_play_type == "vsmp")
            {
                pop.SetActive(false);
                loading.SetActive(true);
                if (temp_pc == 0)
                {
                    // The winner gets 90% of the pot with integer division: total_coin 25 gives
                    // 225 / 10 = 22.
                    prize = game_play_mode.total_coin * 9 / 10;
                    b_prize = 0;
                }
                else
                {
                    // A win against the computer pays the free_bonus amount as bonus coin instead
                    // of win coin.
                    b_prize = player_data.free_bonus;
                    prize = 0;
                }
            }
            winx = 1;
            win.SetActive(true);
            resultimg.SetActive(false);
        }
        // win_safe 0 fills the ranking rows; any other value hides them and shows loose.
        if (parent_pot.win_safe == 0)
        {
            if (player_status.num_of_player == 2)
            {

                i1.SetActive(true);
                i2.SetActive(true);
                i3.SetActive(false);
                i4.SetActive(false);
                // Two-player rows come from t1/t2 and rt1/rt2 rather than from the rank and score
                // arrays.
                p1.text = parent_pot.t1;
                p2.text = parent_pot.t2;
                s1.text = parent_pot.rt1.ToString();
                s2.text = parent_pot.rt2.ToString();
            }
            if (player_status.num_of_player == 4)
            {

                i1.SetActive(true);
                i2.SetActive(true);
                i3.SetActive(true);
                i4.SetActive(true);
                // rank and score are read from the end, so index 3 fills the first row; the
                // three-player case below stops at index 1 and never reads index 0.
                p1.text = parent_pot.rank[3];
                p2.text = parent_pot.rank[2];
                p3.text = parent_pot.rank[1];
                p4.text = parent_pot.rank[0];
                s1.text = parent_pot.score[3].ToString();
                s2.text = parent_pot.score[2].ToString();
                s3.text = parent_pot.score[1].ToString();
                s4.text = parent_pot.score[0].ToString();
            }
            if (player_status.num_of_player == 3)
            {
                i1.SetActive(true);
                i2.SetActive(true);
                i3.SetActive(true);
                i4.SetActive(false);
                p1.text = parent_pot.rank[3];
                p2.text = parent_pot.rank[2];
                p3.text = parent_pot.rank[1];
                s1.text = parent_pot.score[3].ToString();
                s2.text = parent_pot.score[2].ToString();
                s3.text = parent_pot.score[1].ToString();
            }
            if (player_status.game_play_type == "vsmp")
            {
                winner_prize = game_play_mode.total_coin * 9 / 10;
                win_score.SetActive(true);
                // The banner names the first row as winner; for example, total_coin 40 shows 36
                // coins.
                name_s.text = p1.text + " WIN " + winner_prize + " COIN";
                StartCoroutine(uploading());
            }

        }
        else
        {
            i1.SetActive(false);
            i2.SetActive(false);
            i3.SetActive(false);
            i4.SetActive(false);
            loose.SetActive(true);
            // With no ranking shown, wid is set to p1id before the upload sends it.
            free_chose_color.wid = free_chose_color.p1id;
            if (player_status.game_play_type == "vsmp")
            {
                StartCoroutine(uploading());
            }
        }

        if (player_status.game_play_type == "tournament")
        {
            StartCoroutine(chk2());
        }
        if (player_status.game_play_type == "pvt")
        {
            Photon.Pun.PhotonNetwork.Disconnect();
        }

        if (player_status.game_play_type == "vspc")
        {
            Update_c();
        }

    }
    /// <summary>
    /// Closing the popup retries the step whose failure set retry_request; with code 0 it only
    /// shows the loading overlay.
    /// </summary>
    public void cross_pop()
    {
        pop.SetActive(false);
        loading.SetActive(true);
        if (retry_request == 2)
        {
            StartCoroutine(uploading());
        }
        if (retry_request == 1)
        {
            Update_c();
        }
        if (retry_request == 3)
        {
            StartCoroutine(chk2());
        }
    }
    /// <summary>
    /// vsmp, vspc and vsplayer all lead to prize_open, and tournament leads back to tournament; any
    /// other game type leaves the scene unchanged.
    /// </summary>
    public void back()
    {
        if (player_status.game_play_type == "vsmp")
        {
            SceneManager.LoadScene("prize_open");
        }
        if (player_status.game_play_type == "tournament")
        {
            SceneManager.LoadScene("tournament");
        }
        if (player_status.game_play_type == "vspc" || player_status.game_play_type == "vsplayer")
        {
            SceneManager.LoadScene("prize_open");
        }
    }
    /// <summary>
    /// Only a win credits coins; a loss just clears the loading and popup overlays.
    /// </summary>
    public void Update_c()
    {
        if (winx == 1)
        {
            url = btn_script.base_url + "application/update_coin2.php";
            StartCoroutine(update_coin());
        }
        else
        {
            loading.SetActive(false);
            pop.SetActive(false);
        }
    }
    /// <summary>
    /// Posts the match result. The reply must contain ':', and the part after the first ':' decides
    /// the outcome: "1" moves on to crediting coins through Update_c, and anything else shows
    /// Refresh with retry code 2.
    /// </summary>
    IEnumerator uploading()
    {
        retry_request = 0;
        loading.SetActive(true);
        WWWForm form = new WWWForm();
        form.AddField("player_1_id", player_data.player_id);
        form.AddField("player_st", parent_pot.player_win.ToString());
        form.AddField("p1id", free_chose_color.p1id);
        form.AddField("p2id", free_chose_color.p2id);
        form.AddField("p3id", free_chose_color.p3id);
        Debug.Log(free_chose_color.wid);
        form.AddField("wid", free_chose_color.wid);
        form.AddField("btype", btype);
        // winner_prize carries prize for normal games and b_prize for games against the computer.
        if (temp_pc == 0)
        {
            form.AddField("winner_prize", prize.ToString());
        }
        else
        {
            form.AddField("winner_prize", b_prize.ToString());
        }
        using UnityWebRequest www = UnityWebRequest.Post(url, form);
        yield return www.SendWebRequest();
        if (www.isNetworkError || www.isHttpError || !www.downloadHandler.text.Contains(":"))
        {
            loading.SetActive(false);
            pop.SetActive(true);
            pop_text.text = "Check Your Internet Connection : Refresh";
            retry_request = 2;
        }
        else
        {
            ret = www.downloadHandler.text;
            string[] res_nick = ret.Split(':');
            if (res_nick[1] == "0")
            {
                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text = "Refresh";
                retry_request = 2;
            }
            else if (res_nick[1] == "1")
            {
                Update_c();
            }
            else
            {
                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text = "Refresh";
                retry_request = 2;
            }
        }

    }
    IEnumerator update_coin()
    {
        bool again = retry_request == 1;   // a retry from the popup: the prize is credited already
        retry_request = 0;
        // On a first run, win coin gains prize minus used_bonusCoin and bonus coin gains b_prize
        // plus used_bonusCoin, so the total moves by prize + b_prize; for example, prize 36 and
        // used 5 give win +31 and bonus +5.
        if (!again) player_data.player_win_coin = player_data.player_win_coin + prize - free_chose_color.used_bonusCoin;
        if (!again)
        {
            player_data.player_bonus_coin = player_data.player_bonus_coin + b_prize + free_chose_color.used_bonusCoin;
        }
        // Prefs are written before the request, so the local balance changes even if the post then
        // fails.
        PlayerPrefs.SetString("player_special_coin", player_data.player_special_coin.ToString());
        PlayerPrefs.SetString("player_bonus_coin", player_data.player_bonus_coin.ToString());
        PlayerPrefs.SetString("player_win_coin", player_data.player_win_coin.ToString());
        // The token is an HMAC-SHA256 over phone, password and the three balances concatenated in
        // that order, then base64 encoded; the balances posted below are the same values that were
        // hashed, so any change must keep that order on both sides.
        string chksum = PlayerPrefs.GetString("mobile") + PlayerPrefs.GetString("password") + player_data.player_bonus_coin + player_data.player_special_coin + player_data.player_win_coin;
        var hash = new HMACSHA256(Encoding.UTF8.GetBytes("YOUR_HMAC_KEY"))
            .ComputeHash(Encoding.UTF8.GetBytes(chksum));
        string cs = System.Convert.ToBase64String(hash);
        WWWForm form = new WWWForm();
        form.AddField("bonus_coin", player_data.player_bonus_coin);
        form.AddField("special_coin", player_data.player_special_coin);
        form.AddField("win_coin", player_data.player_win_coin);
        form.AddField("phone", PlayerPrefs.GetString("mobile"));
        form.AddField("password", PlayerPrefs.GetString("password"));
        form.AddField("token", cs);
        using UnityWebRequest www = UnityWebRequest.Post(url, form);
        yield return www.SendWebRequest();
        if (www.isNetworkError || www.isHttpError)
        {
            loading.SetActive(false);
            pop.SetActive(true);
            pop_text.text = "Check Your Internet Connection";
            retry_request = 1;
        }
        else
        {
            ret = www.downloadHandler.text;
            string[] res_nick = ret.Split(':');
            // The reply is split on ':'; a leading "0" fails, a second part of "1" succeeds, and
            // anything else fails with retry code 1.
            if (res_nick[0] == "0")
            {
                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text = "Failed: Try again ";
                retry_request = 1;
            }
            else if (res_nick.Length > 1 && res_nick[1] == "1")
            {
                loading.SetActive(false);
                pop.SetActive(false);
            }
            else
            {
                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text = "Failed: Try again ";
                retry_request = 1;
            }
        }

    }
    /// <summary>
    /// The tournament total is the stored tournament score plus this match's parent_pot.pb, which
    /// is also sent alone as L_score.
    /// </summary>
    IEnumerator chk2()
    {
        retry_request = 0;
        loading.SetActive(true);
        int f_score = tournament_details.score + parent_pot.pb;
        WWWForm form = new WWWForm();
        form.AddField("user_id", player_data.player_id);
        form.AddField("tournament_id", tournament_details.p_id);
        form.AddField("score", f_score);
        form.AddField("L_score", parent_pot.pb);
        form.AddField("match_no", tournament_details.match_no.ToString());
        using UnityWebRequest www = UnityWebRequest.Post(url, form);
        yield return www.SendWebRequest();
        if (www.isNetworkError || www.isHttpError || !www.downloadHandler.text.Contains(":"))
        {
            loading.SetActive(false);
            pop.SetActive(true);
            pop_text.text = "Check Your Internet Connection";
            retry_request = 3;
        }
        else
        {
            ret = www.downloadHandler.text;
            Debug.Log(ret);
            string[] res_nick = ret.Split(':');
            // A second part of "0" fails with retry code 3; any other value counts as success.
            if (res_nick[1] == "0")
            {
                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text = "Failed Try Again ";
                retry_request = 3;
            }
            else
            {
                loading.SetActive(false);
                pop.SetActive(false);
            }
        }

    }

}
