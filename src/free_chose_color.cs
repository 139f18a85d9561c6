using System.Collections;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Script of the colour-choice scenes ("free_color 1", "prize_color", "private table color
/// choose", "tournament color"). The colour buttons call chose_color with 1 red, 2 green, 3
/// yellow or 4 blue; the local player always sits in seat 4 and the chosen colour only turns and
/// tints the board (board_rotate, pot_1..4_color). The statics carry the match's ids and bot
/// state into game_play and result.
/// </summary>
public class free_chose_color : MonoBehaviour
{
    /// <summary>
    /// True when seat position_of_sbot is the special computer ("sbot").
    /// </summary>
    public static bool s_bot_status;
    /// <summary>
    /// Ids of the players in seats 1, 2 and 3 (red, green, yellow). A computer seat gets "0".
    /// </summary>
    public static string p1id, p2id, p3id;
    /// <summary>
    /// Winner's id, set by parent_pot and result.
    /// </summary>
    public static string wid;
    /// <summary>
    /// Part of the stake paid with bonus coins. result gives it back as bonus coins on a win.
    /// </summary>
    public static int used_bonusCoin;
    /// <summary>
    /// The popup that tells a refused stake.
    /// </summary>
    public GameObject pop;
    public Text pop_text;

    /// <summary>
    /// The colour buttons' handler. "vsmp" starts photon_mp's matchmaking (its Update then joins
    /// once the master server is reached), "pvt" waits for photon_conn's start to call play(), and
    /// the games against the computer ("vspc", "tournament") start here.
    /// </summary>
    public void chose_color(int color)
    {
        player_status.board_status = color;
        if (player_status.game_play_type == "vsmp")
        {
            p1id = "0";
            p2id = "0";
            p3id = "0";
            photon_mp.callfrom = true;
        }
        else if (player_status.game_play_type == "pvt")
        {
            // The private table starts from photon_conn.game_start or game_controller event 6.
        }
        else
        {
            seat_bots();
            used_bonusCoin = 0;
            SceneManager.LoadScene("game_play");
        }
    }

    /// <summary>
    /// Private table: both sides start here. The opponent's name and id came with
    /// game_controller's events 2 and 3; the stake was checked against special and win coins.
    /// </summary>
    public void play()
    {
        seat_online();
        StartCoroutine(pay_stake(false));
    }

    /// <summary>
    /// Prize match: a real opponent was found (game_con_mp event 6). game_con_mp has already set
    /// game_play_type to "pvt" and the opponent's name.
    /// </summary>
    public void real_ass()
    {
        seat_online();
        StartCoroutine(pay_stake(true));
    }

    /// <summary>
    /// Prize match: no opponent came, so the computer plays seat 2 (and seats 1 and 3 in a
    /// 4-player match). The game is played locally, so the type goes back to "vsmp".
    /// </summary>
    public void bot_assign()
    {
        player_status.game_play_type = "vsmp";
        seat_bots();
        StartCoroutine(pay_stake(true));
    }

    /// <summary>
    /// Two players over Photon: this side is seat 4 (blue), the other side is seat 2, played from
    /// its events, so it is typed "bot" (a "bot" seat does not roll by itself in "pvt").
    /// </summary>
    void seat_online()
    {
        player_status.num_of_player = 2;
        player_status.type[0] = "bot";
        player_status.type[1] = "bot";
        player_status.type[2] = "bot";
        player_status.type[3] = "human";
        player_status.position_of_player[0] = 2;
        player_status.position_of_player[1] = 4;
        s_bot_status = false;
        player_status.position_of_sbot = 0;
    }

    /// <summary>
    /// Against the computer: seat 4 is the human, the others are "Computer N". player_data.df_bot
    /// (bot_df.php) 1 makes seat 2 the special computer, anything else the plain one.
    /// </summary>
    void seat_bots()
    {
        player_status.name1[0] = "Computer 1";
        player_status.name1[1] = "Computer 2";
        player_status.name1[2] = "Computer 3";
        player_status.name1[3] = "You";
        player_status.type[0] = "bot";
        player_status.type[2] = "bot";
        player_status.type[3] = "human";
        if (player_data.df_bot == 1)
        {
            player_status.type[1] = "sbot";
            s_bot_status = true;
            player_status.position_of_sbot = 2;
        }
        else
        {
            player_status.type[1] = "bot";
            s_bot_status = false;
            player_status.position_of_sbot = 0;
        }
        player_status.position_of_player[0] = 2;
        player_status.position_of_player[1] = 4;
        p1id = "0";
        p2id = "0";
        p3id = "0";
    }

    /// <summary>
    /// Takes the stake (player_status.coin) when the match starts: bonus coins first when allowed,
    /// then special coins, then win coins. As act_join does for a tournament entry, the lowered
    /// coins go to the server first (update_coin2.php, with result.update_coin's fields and token);
    /// the device's coins change and game_play loads only once the server has taken them. result
    /// adds the prize to these values and uploads them the same way.
    /// </summary>
    IEnumerator pay_stake(bool bonus)
    {
        int stake = player_status.coin;
        int used = 0;
        int bonus_coin = player_data.player_bonus_coin;
        int special_coin = player_data.player_special_coin;
        int win_coin = player_data.player_win_coin;
        if (bonus && bonus_coin > 0)
        {
            if (bonus_coin >= stake)
            {
                used = stake;
            }
            else
            {
                used = bonus_coin;
            }
            bonus_coin = bonus_coin - used;
            stake = stake - used;
        }
        if (special_coin >= stake)
        {
            special_coin = special_coin - stake;
        }
        else
        {
            win_coin = win_coin + special_coin - stake;
            special_coin = 0;
        }
        string chksum = PlayerPrefs.GetString("mobile") + PlayerPrefs.GetString("password") + bonus_coin + special_coin + win_coin;
        var hash = new HMACSHA256(Encoding.UTF8.GetBytes("YOUR_HMAC_KEY"))
            .ComputeHash(Encoding.UTF8.GetBytes(chksum));
        WWWForm form = new WWWForm();
        form.AddField("bonus_coin", bonus_coin);
        form.AddField("special_coin", special_coin);
        form.AddField("win_coin", win_coin);
        form.AddField("phone", PlayerPrefs.GetString("mobile"));
        form.AddField("password", PlayerPrefs.GetString("password"));
        form.AddField("token", System.Convert.ToBase64String(hash));
        UnityWebRequest www = UnityWebRequest.Post(btn_script.base_url + "application/update_coin2.php", form);
        yield return www.SendWebRequest();
        if (www.isNetworkError || www.isHttpError)
        {
            pop.SetActive(true);
            pop_text.text = "Check Your Internet Connection";
        }
        else if (www.downloadHandler.text.Split(':')[1] != "1")
        {
            pop.SetActive(true);
            pop_text.text = "Failed: Try again ";
        }
        else
        {
            used_bonusCoin = used;
            player_data.player_bonus_coin = bonus_coin;
            player_data.player_special_coin = special_coin;
            player_data.player_win_coin = win_coin;
            PlayerPrefs.SetString("player_bonus_coin", bonus_coin.ToString());
            PlayerPrefs.SetString("player_special_coin", special_coin.ToString());
            PlayerPrefs.SetString("player_win_coin", win_coin.ToString());
            SceneManager.LoadScene("game_play");
        }
    }
}
