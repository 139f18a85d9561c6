/*
 * Handles sign-up: Start fetches a terms flag, registeradd validates the form and either shows the
 * terms panel or posts directly, and uploading sends the account to the server. On success the new
 * account is written to player_data and PlayerPrefs, five distinct numbers from 1 to 10 are drawn
 * for win1 to win5, and the reffer_entry scene loads. accept on the terms panel starts the same
 * upload, and reject quits the application.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;

public class register : MonoBehaviour
{
    public InputField nametxt;
    public InputField mobile;
    public InputField password;
    public InputField confirm_password;
    public GameObject loading;
    public GameObject pop;
    public GameObject tc;
    public Text pop_text;
    string url = btn_script.base_url + "application/user_insert.php";
    string url1 = btn_script.base_url + "application/tc.php";
    private string user_id;
    private string reffer_id;
    private string ret;
    private string ret1;
    string tc_text;

    void Start()
    {
        pop.SetActive(false);
        // Loading stays visible until chk ends, covering the form while the terms flag is fetched.
        loading.SetActive(true);
        StartCoroutine(chk());
    }
    public void back()
    {
        SceneManager.LoadScene("first_page");
    }
    public void login()
    {
        SceneManager.LoadScene("login");
    }
    public void cross_pop()
    {
        pop.SetActive(false);
    }
    public void registeradd()
    {
        
        // Only emptiness is checked; whitespace counts as filled.
        if (nametxt.text == "" || mobile.text == "" || password.text == "" || confirm_password.text == "")
        {
            pop.SetActive(true);
            pop_text.text = "All Fields are Required";
        }
        else
        {
            // Both ids derive from the mobile number, e.g. mobile 12345 gives USER12345 and
            // RF12345.
            user_id = "USER" + mobile.text;
            reffer_id = "RF" + mobile.text;
            if (password.text == confirm_password.text)
            {
                // tc_text is set by chk; until that request succeeds it is null and the upload
                // starts without showing the terms panel.
                if(tc_text == "1")
                {
                    tc.SetActive(true);
                }
                else
                {
                    StartCoroutine(uploading());
                }
                
            }
            else
            {
                pop.SetActive(true);
                pop_text.text = "Password not Match";
            }
        }

    }
    IEnumerator uploading()
    {
        loading.SetActive(true);
        WWWForm form = new WWWForm();
        form.AddField("user_id", user_id);
        form.AddField("username", nametxt.text);
        form.AddField("phone", mobile.text);
        form.AddField("password",password.text);
        form.AddField("referral_id", reffer_id);

        using UnityWebRequest www = UnityWebRequest.Post(url, form);
        yield return www.SendWebRequest();
        // A reply without ':' is treated as a connection failure; with one present, words1[1] is
        // the text after the first ':'.
        if (www.isNetworkError || www.isHttpError || !www.downloadHandler.text.Contains(":"))
        {
            
            loading.SetActive(false);
            tc.SetActive(false);
            pop.SetActive(true);
            pop_text.text = "Check Your Internet Connection";
        }
        else
        {
            ret = www.downloadHandler.text;
            string[] words1 = ret.Split(':');

            // Status "0" means the mobile number is taken, "1" a failure reported by the server,
            // "2" success; anything else is reported like "1".
            if (words1[1] == "0")
            {
                tc.SetActive(false);
                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text = "Mobile Number Already Exist";
            }
            else if (words1[1] == "1")
            {
                tc.SetActive(false);
                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text = "Failed: Try again later";
            }
            else if (words1[1] == "2")
            {
                player_data.player_name = nametxt.text;
                player_data.player_id = user_id;
                player_data.mobile = mobile.text;
                player_data.reffer_id = reffer_id;
                // A new account starts with zero coins of every kind and an empty email.
                player_data.player_special_coin = 0;
                player_data.player_bonus_coin = 0;
                player_data.player_win_coin = 0;
                player_data.email = "";
                player_data.password = password.text;

                // Random.Range with int arguments excludes the upper bound, so each draw is 1 to
                // 10.
                int win1 = UnityEngine.Random.Range(1, 11);
                player_data.win1 = win1;
                int win2 = UnityEngine.Random.Range(1, 11);
                // Each later draw repeats until it differs from all earlier ones, giving five
                // distinct values; e.g. draws 4, 4, 7 give win2 = 7 after one retry.
                while (win1 == win2)
                {
                    win2 = UnityEngine.Random.Range(1, 11);
                    player_data.win2 = win2;
                }
                player_data.win2 = win2;

                int win3 = UnityEngine.Random.Range(1, 11);
                while (win1 == win3 || win3 == win2)
                {
                    win3 = UnityEngine.Random.Range(1, 11);
                    player_data.win3 = win3;
                }
                player_data.win3 = win3;

                int win4 = UnityEngine.Random.Range(1, 11);
                while (win1 == win4 || win4 == win2 || win4 == win3)
                {
                    win4 = UnityEngine.Random.Range(1, 11);
                    player_data.win4 = win4;
                }
                player_data.win4 = win4;

                int win5 = UnityEngine.Random.Range(1, 11);
                while (win1 == win5 || win5 == win2 || win5 == win3 || win5 == win4)
                {
                    win5 = UnityEngine.Random.Range(1, 11);
                    player_data.win5 = win5;
                }
                player_data.win5 = win5;

                // match starts at 10 for a new account; player_data and PlayerPrefs get the same
                // values so the state persists across restarts.
                player_data.match = 10;

                PlayerPrefs.SetString("player_name", nametxt.text);
                PlayerPrefs.SetString("player_id", user_id);
                PlayerPrefs.SetString("mobile", mobile.text);
                PlayerPrefs.SetString("reffer_id", reffer_id);
                PlayerPrefs.SetString("password", password.text);
                PlayerPrefs.SetString("player_special_coin", "0");
                PlayerPrefs.SetString("player_bonus_coin", "0");
                PlayerPrefs.SetString("player_win_coin", "0");
                PlayerPrefs.SetString("win1", win1.ToString());
                PlayerPrefs.SetString("win2", win2.ToString());
                PlayerPrefs.SetString("win3", win3.ToString());
                PlayerPrefs.SetString("win4", win4.ToString());
                PlayerPrefs.SetString("win5", win5.ToString());
                PlayerPrefs.SetString("match", "10");
                PlayerPrefs.SetString("email", "");
                // login "yes" and tc "1" are persisted here; tc "1" makes tc_script skip its terms
                // request on later launches.
                PlayerPrefs.SetString("login", "yes");
                PlayerPrefs.SetString("sound", "1");
                PlayerPrefs.SetString("music", "1");
                player_data.sound = "1";
                player_data.music = "1";
                PlayerPrefs.SetString("tc", "1");
                SceneManager.LoadScene("reffer_entry");
            }
            else
            {
                tc.SetActive(false);
                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text = "Failed: Try again later";
            }
            
        }

    }

    IEnumerator chk()
    {
        using UnityWebRequest www = UnityWebRequest.Get(url1);

        yield return www.SendWebRequest();

        // Any reply without '*' is shown as a connection error.
        if (www.isNetworkError || www.isHttpError || !www.downloadHandler.text.Contains("*"))
        {
           
            loading.SetActive(false);
            pop.SetActive(true);
            pop_text.text = "Check Your Internet Connection";
        }
        else
        {
            ret1 = www.downloadHandler.text;
            Debug.Log(ret1);
            string[] words = ret1.Split('*');


            // A "0" answer is also reported as a connection error; otherwise the first '|' field
            // of words[1] becomes the terms flag, where "1" means the panel must be shown before
            // upload.
            if (words[1] == "0")
            {
                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text = "Check Your Internet Connection";
            }
            else
            {
                string[] words1 = words[1].Split('|');
                tc_text = words1[0];

                loading.SetActive(false);
            }


        }

    }
    /// <summary>
    /// Called from the terms panel; starts the same upload registeradd would, using the ids
    /// registeradd already set.
    /// </summary>
    public void accept()
    {
        StartCoroutine(uploading());
    }
    /// <summary>
    /// Declining the terms closes the application instead of returning to the form.
    /// </summary>
    public void reject()
    {
        Application.Quit();
    }

    public void open_pp()
    {
        Application.OpenURL("https://www.ludo-portal.example/new_ludo/policy.php");
    }
    public void open_tc()
    {
        Application.OpenURL("https://www.ludo-portal.example/new_ludo/termsandconditions.php");
    }
}
