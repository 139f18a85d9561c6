/*
 * Handles sign-in by mobile number or email, plus the buttons that move between the account
 * scenes. loginadd and loginemail check the inputs, set url and pop_msg for their endpoint, then
 * start uploading, which posts the two fields and parses the reply. On success it copies the
 * account record into player_data and PlayerPrefs, draws five distinct numbers from 1 to 10, turns
 * sound and music on and loads prize_open; otherwise it shows a popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class login : MonoBehaviour
{
    public GameObject loading;
    public GameObject pop;
    public Text pop_text;
    /// <summary>
    /// Default endpoint; both login methods overwrite url and pop_msg before each request, so
    /// uploading uses whichever was set last.
    /// </summary>
    string url = btn_script.base_url + "application/login.php";
    string pop_msg = "Check Mobile Number And Password";

    public InputField mobile;
    public InputField password;

    string ret;
    void Start()
    {
        pop.SetActive(false);
        loading.SetActive(false);
    }
    public void sign_up()
    {
        SceneManager.LoadScene("resgister");
    }

    public void login_with_email()
    {
        SceneManager.LoadScene("email_login");
    }

    public void login_with_mobile()
    {
        SceneManager.LoadScene("login");
    }

    /// <summary>
    /// help_login = 1 marks the help scene as opened from login, and login_help uses it to choose
    /// where back and closing lead.
    /// </summary>
    public void login_help()
    {
        player_data.help_login = 1;
        SceneManager.LoadScene("help_login");
    }

    public void back()
    {
        SceneManager.LoadScene("first_page");
    }

    public void cross_pop()
    {
        pop.SetActive(false);
    }

    public void otp()
    {
        SceneManager.LoadScene("reset_password");
    }

    /// <summary>
    /// Resets url and pop_msg first because loginemail may have changed them earlier on this same
    /// component.
    /// </summary>
    public void loginadd()
    {
        url = btn_script.base_url + "application/login.php";
        pop_msg = "Check Mobile Number And Password";
        if (mobile.text == "" || password.text == "")
        {
            pop.SetActive(true);
            pop_text.text = "All Fields are Required";
            return;

        }

        StartCoroutine(uploading());
        
    }

    public void loginemail()
    {
        url = btn_script.base_url + "application/login_with_email.php";
        pop_msg = "Check Email And Password";
        // A field whose text is exactly "email" is rejected in the same way as a blank one.
        if (mobile.text == "email" ||  mobile.text == "" || password.text == "")
        {
            pop.SetActive(true);
            pop_text.text = "All Fields are Required";
            return;

        }

        StartCoroutine(uploading());
        
    }

    IEnumerator uploading()
    {
        loading.SetActive(true);
        WWWForm form1 = new WWWForm();
        // The mobile field is sent under the key phone for both endpoints, so for email login it
        // carries the email address.
        form1.AddField("phone", mobile.text); 
        form1.AddField("password", password.text);
        using UnityWebRequest www = UnityWebRequest.Post(url, form1);
        yield return www.SendWebRequest();
        // A reply without '*' counts as a failed connection; with one, Split yields at least two
        // parts, so ret_array[1] exists.
        if (www.isNetworkError || www.isHttpError || !www.downloadHandler.text.Contains("*"))
        {
            loading.SetActive(false);
            pop.SetActive(true);
            pop_text.text = "Check Your Internet Connection";
        }
        else
        {
            ret = www.downloadHandler.text;

            string[] ret_array = ret.Split('*');
            if (ret_array[1] == "0")
            {

                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text = pop_msg;

            }

            else
            {
                // Record field order: 0 id, 1 name, 2 mobile, 3 email, 4 reffer_id, 5 bonus coins,
                // 6 special coins, 7 password, 8 win coins. A record with fewer than nine fields,
                // or a coin field that int.Parse rejects, throws and stops the coroutine with the
                // loading panel still shown.
                string[] data1 = ret_array[1].Split('|');
           
                player_data.player_name = data1[1];
                player_data.player_id = data1[0];
                player_data.mobile = data1[2];
                player_data.reffer_id = data1[4];
                player_data.password = data1[7];
                player_data.player_special_coin = int.Parse(data1[6]);
                player_data.player_bonus_coin = int.Parse(data1[5]);
                player_data.player_win_coin = int.Parse(data1[8]);
                player_data.email = data1[3];
                // The int overload of Random.Range excludes the upper bound, so each pick is 1 to
                // 10. Each later pick is redrawn until it differs from the earlier ones; for
                // example draws 4, 7, 4 then 2, 9, 7 then 1 give 4, 7, 2, 9, 1.
                int p1 = Random.Range(1, 11);
                player_data.win1 = p1;
                int p2 = Random.Range(1, 11);
                while(p1 == p2)
                {
                    p2 = Random.Range(1, 11);
                }
                player_data.win2 = p2;
                int p3 = Random.Range(1, 11);
                while (p1 == p3 || p3 == p2)
                {
                    p3 = Random.Range(1, 11);
                }
                player_data.win3 = p3;

                int p4 = Random.Range(1, 11);
                while (p1 == p4 || p4 == p2 || p4==p3)
                {
                    p4 = Random.Range(1, 11);
                }
                player_data.win4 = p4;

                int p5 = Random.Range(1, 11);
                while (p1 == p5 || p5 == p2 || p5 == p3 || p5 == p4)
                {
                    p5 = Random.Range(1, 11);
                }
                player_data.win5 = p5;

                player_data.match = 10;



                // The same values are stored in PlayerPrefs as strings, coins and picks included,
                // together with match "10" and login "yes".
                PlayerPrefs.SetString("player_name", data1[1]);
                PlayerPrefs.SetString("player_id", data1[0]);
                PlayerPrefs.SetString("mobile", data1[2]);
                PlayerPrefs.SetString("reffer_id", data1[4]);
                PlayerPrefs.SetString("password", data1[7]);
                PlayerPrefs.SetString("player_special_coin", data1[6]);
                PlayerPrefs.SetString("player_bonus_coin", data1[5]);
                PlayerPrefs.SetString("player_win_coin", data1[8]);
                PlayerPrefs.SetString("email", data1[3]);
                PlayerPrefs.SetString("win1", p1.ToString());
                PlayerPrefs.SetString("win2", p2.ToString());
                PlayerPrefs.SetString("win3", p3.ToString());
                PlayerPrefs.SetString("win4", p4.ToString());
                PlayerPrefs.SetString("win5", p5.ToString());

                PlayerPrefs.SetString("match", "10");
                PlayerPrefs.SetString("login", "yes");

               
                // Every successful login resets sound and music to on, both in PlayerPrefs and in
                // memory.
                PlayerPrefs.SetString("sound", "1");
                PlayerPrefs.SetString("music", "1");
                player_data.sound = "1";
                player_data.music = "1";
                SceneManager.LoadScene("prize_open");

            }
            
            
        }
    }
}
