/*
 * Coin box screen. On start it logs in again with the saved phone and password, copies the reply
 * into player_data and PlayerPrefs, and shows the coin balances. Only then does it fetch game
 * settings. The settings set status: when it is 0, buy plays a rewarded video instead of loading
 * the web scene, and each completed video adds one bonus coin. Replies are split on '*' and then
 * on '|' by position, and errors show pop with a message.
 */
using AudienceNetwork;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class pkt_btn : MonoBehaviour
{
    private string url = btn_script.base_url + ("application/login.php");
    private string url1 = btn_script.base_url + ("application/game_setting2.php");

    public GameObject loading;
    public GameObject pop;
    public Text pop_text;
    public Text coin;
    public Text bouns_coin;
    public Text btn_coin;
    public Text winCoin;

    string ret;//data
    string ret1;
    /// <summary>
    /// Stays 0 until game_setting parses it, so buy pressed earlier goes to ShowRewardedVideo and
    /// shows "No Ads".
    /// </summary>
    int status;

    // Ads var
    private RewardedVideoAd rewardedVideoAd;
    /// <summary>
    /// Set when a video loads and cleared when it is shown, so each loaded video plays at most
    /// once.
    /// </summary>
    private bool isLoaded;

    /// <summary>
    /// False after a load, true after the video is closed.
    /// </summary>
    private bool didClose;

    bool pvt_table; //private table

    void Start()
    {
        pop.SetActive(false);
        // Loading stays visible until a reply is handled or an error is shown.
        loading.SetActive(true);
        StartCoroutine(check());
    }

    void set_ads_status()
    {
        // Called only after a successful login parse, so settings are always the second request.
        StartCoroutine(game_setting());
    }

    public void back()
    {
        SceneManager.LoadScene("prize_open");
    }

    public void buy()
    {
        // Status 0 turns the buy button into a rewarded video; any other value loads the web
        // scene.
        if (status==0)//for buy coin
        {
            ShowRewardedVideo();
            return;
        }


        //start the web service
        //loading screen
        SceneManager.LoadScene("web");
    }

    public void snd()
    {
        SceneManager.LoadScene("coin_out_choose");
    }

    public void buy_coin_his()
    {
        SceneManager.LoadScene("m_history");
    }

    public void coin_out_his()
    {
        SceneManager.LoadScene("coin_out");
    }
    /// <summary>
    /// webservice cone
    /// </summary>
    /// <returns></returns>
    IEnumerator check()
    {
        // Without the saved login flag no request is made and the login scene loads.
        if (PlayerPrefs.GetString("login")=="yes")
        {
            WWWForm form = new WWWForm();
            form.AddField("phone", PlayerPrefs.GetString("mobile"));
            form.AddField("password", PlayerPrefs.GetString("password"));
            using UnityWebRequest www1 = UnityWebRequest.Post(url, form);
            yield return www1.SendWebRequest();
            // A reply without '*' counts as a network failure, so the split below always has an
            // element 1.
            if (www1.isNetworkError || www1.isHttpError || !www1.downloadHandler.text.Contains("*"))
            {
                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text = "Check Your Internet Connection";
            }
            else
            {
                ret = www1.downloadHandler.text;
                string[] substrings = ret.Split('*');
                //0=error message
                //1=data
                if (substrings[1]=="0")
                {
                    //account not excist
                    loading.SetActive(false);
                    // Data "0" means login was rejected: saved prefs are cleared and the login
                    // scene is loaded.
                    pop.SetActive(true);
                    pop_text.text = "Login Failed";
                    PlayerPrefs.DeleteAll();
                    SceneManager.LoadScene("login");

                }
                else
                {
                    // Fields 5, 6 and 8 must be integer strings, or Int32.Parse throws and the
                    // coroutine stops.
                    string[] s = substrings[1].Split('|');
                    //0=id
                    //1=name
                    //2=phone
                    //3=n email

                    //4=refer_id
                    //5=bonus
                    //6=special

                    //7=pass
                    //8=won

                    player_data.player_name = s[1];
                    player_data.player_id = s[0];
                    player_data.mobile = s[2];
                    player_data.reffer_id = s[4];
                    player_data.password = s[7];
                    player_data.player_special_coin = Int32.Parse(s[6]);
                    player_data.player_bonus_coin = Int32.Parse(s[5]);
                    player_data.player_win_coin = Int32.Parse(s[8]);
                    player_data.email = s[3]; 
                    // Win and match counts come from PlayerPrefs, not the reply, so each key must
                    // already hold an integer string.
                    player_data.win1=Int32.Parse(PlayerPrefs.GetString("win1"));
                    player_data.win2 = Int32.Parse(PlayerPrefs.GetString("win2"));
                    player_data.win3 = Int32.Parse(PlayerPrefs.GetString("win3"));
                    player_data.win4 = Int32.Parse(PlayerPrefs.GetString("win4"));
                    player_data.win5 = Int32.Parse(PlayerPrefs.GetString("win5"));
                    player_data.match = Int32.Parse(PlayerPrefs.GetString("match"));
                    //store data local
                    PlayerPrefs.SetString("player_name", s[1]);
                    // The password from the reply replaces the one sent, so the next check uses
                    // the server's value.
                    PlayerPrefs.SetString("player_id", s[0]);
                    PlayerPrefs.SetString("mobile", s[2]);
                    PlayerPrefs.SetString("reffer_id", s[4]);
                    PlayerPrefs.SetString("password", s[7]);
                    PlayerPrefs.SetString("player_special_coin", s[6]);
                    PlayerPrefs.SetString("player_bonus_coin", s[5]);
                    PlayerPrefs.SetString("player_win_coin", s[8]);
                    PlayerPrefs.SetString("email", s[3]);
                    // Setting login to yes again keeps later runs of check on the request path.
                    PlayerPrefs.SetString("login","yes");

                    Debug.Log(player_data.match);
                    Debug.Log(player_data.win1);
                    Debug.Log(player_data.win2);
                    
                    coin.text = player_data.player_special_coin.ToString();
                    bouns_coin.text = player_data.player_bonus_coin.ToString();
                    winCoin.text = player_data.player_win_coin.ToString();
                    // Loading stays visible until the settings reply.
                    set_ads_status();
                }

            }


        }
        else
        {
            SceneManager.LoadScene("login");
        }




        yield return null;
    }//function

    IEnumerator game_setting()
    {
        
        using UnityWebRequest www = UnityWebRequest.Get(url1);
        yield return www.SendWebRequest();
        // Same error rule as check: a missing '*' is reported as a connection problem.
        if (www.isNetworkError || www.isHttpError || !www.downloadHandler.text.Contains("*"))//error
        {
            loading.SetActive(false);
            pop.SetActive(true);
            pop_text.text = "Check Your Internet Connection";
        }
        else
        {
            ret1 = www.downloadHandler.text;
            string[] substrings = ret1.Split('*');
            //0=error message
            //1=data
            if (substrings[1]=="0")
            {
                // Data "0" shows the connection message and leaves status at 0.
                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text = "Check Your Internet Connection";
            }
            else
            {
                loading.SetActive(false);
                string[] s = substrings[1].Split('|');
                // Field 7 becomes status and field 8 the buy button label. For example, fields
                // "...|0|50" give status 0, show 50 and start loading an ad.
                status = Int32.Parse(s[7]);  //1 for on
                btn_coin.text = s[8];
                if (status==0)
                {
                    // The SDK is initialized and a video requested only when status is 0, so
                    // otherwise isLoaded never becomes true.
                    AudienceNetworkAds.Initialize();
                    LoadInterstitial();
                }


            }


        }
    }

    // ---- Ads Testing Functions --------------------
    public void LoadInterstitial()
    {
        // Create the rewarded video unit with a placement ID (generate your own on the Facebook app settings).
        // Use different ID for each ad placement in your game.
        rewardedVideoAd = new RewardedVideoAd(
               "VID_HD_16_9_46S_APP_INSTALL#YOUR_PLACEMENT_ID");
        // Registers the ad with this GameObject before the callbacks are assigned.
        rewardedVideoAd.Register(this.gameObject);

        // Set delegates to get notified on changes or when the user interacts with the ad.
        rewardedVideoAd.RewardedVideoAdDidLoad =
        delegate () {
            // Marks the video ready for ShowRewardedVideo.
            this.isLoaded = true;
            this.didClose = false;
        };
        // With these empty handlers, a failed load leaves isLoaded false and buy shows "No Ads".
        rewardedVideoAd.RewardedVideoAdDidFailWithError =
            delegate (string error) {
            };
        rewardedVideoAd.RewardedVideoAdWillLogImpression =
            delegate () {
            };
        rewardedVideoAd.RewardedVideoAdDidClick =
            delegate () {
            };

        rewardedVideoAd.RewardedVideoAdComplete = delegate ()
        {
            // The reward changes only the in-memory player_data and its label; nothing here saves
            // it to PlayerPrefs or the server.
            player_data.player_bonus_coin = player_data.player_bonus_coin + 1;
            bouns_coin.text = player_data.player_bonus_coin.ToString();
        };

        rewardedVideoAd.RewardedVideoAdDidFail = delegate ()
        {
        };

        rewardedVideoAd.RewardedVideoAdDidClose = delegate ()
        {
            // Closing disposes the shown ad and requests a new one at once, so another reward can
            // be offered.
            this.didClose = true;
            if (rewardedVideoAd != null)
            {
                rewardedVideoAd.Dispose();
            }
            LoadInterstitial();
        };

        rewardedVideoAd.RewardedVideoAdActivityDestroyed =
        delegate () {
        };

        // Initiate the request to load the ad.
        rewardedVideoAd.LoadAd();
    }

    public void ShowRewardedVideo()
    {
        // Clearing isLoaded before Show stops a second press from replaying the same ad; it
        // becomes true again only when the replacement loads.
        if (isLoaded)
        {
            isLoaded = false;
            rewardedVideoAd.Show();
        }
        else
        {
            // Also reached when settings have not arrived yet or ads were never initialized.
            pop.SetActive(true);
            pop_text.text = "No Ads";
        }
    }

}
