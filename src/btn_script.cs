/*
 * Splash-scene startup that logs a returning player in automatically. If the stored prefs mark a
 * login, check posts the saved phone and password and parses the reply into the static player_data
 * fields. It then refreshes the stored prefs and opens prize_open. With no saved login it goes
 * straight to the login scene. Network or credential failures show a popup, and its close button
 * returns to first_page. base_url is the shared server prefix that result and time build their
 * endpoint addresses from.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Text;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

public class btn_script : MonoBehaviour
{
    public GameObject loading, pop;
    public Text pop_text;
    public static string base_url = "https://www.ludo-server.example/new_ludo_game/";
    /// <summary>
    /// This field initializer can read base_url because static fields are set before any instance
    /// exists.
    /// </summary>
    string url = btn_script.base_url + "application/login.php";
    string ret, ret1;
    public static bool pop_not, chkall;
    /// <summary>
    /// Resets both static flags each time this object wakes, so values left from an earlier scene
    /// do not carry over.
    /// </summary>
    void Awake()
    {
        chkall = true;
        pop_not = true;
    }
    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.targetFrameRate = 60;
        // Sound and music default to "1" and keep that value only when no saved login exists;
        // check overwrites them from prefs otherwise.
        player_data.sound = "1";
        player_data.music = "1";
        pop.SetActive(false);
        StartCoroutine(check());
    }
    public void cross_pop()
    {
        pop.SetActive(false);
        SceneManager.LoadScene("first_page");
    }
    IEnumerator check()
    {
        loading.SetActive(true);
        if (PlayerPrefs.GetString("login") == "yes")
        {
            player_data.sound = PlayerPrefs.GetString("sound");
            player_data.music = PlayerPrefs.GetString("music");
            WWWForm form = new WWWForm();
            form.AddField("phone", PlayerPrefs.GetString("mobile"));
            form.AddField("password", PlayerPrefs.GetString("password"));
            using UnityWebRequest www = UnityWebRequest.Post(url, form);
            yield return www.SendWebRequest();
            // Requiring a '*' in the body means the Split below yields at least two parts, so
            // res_nick[1] exists.
            if (www.isNetworkError || www.isHttpError || !www.downloadHandler.text.Contains("*"))
            {
                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text = "Check Your Internet Connection";
            }
            else
            {
                ret = www.downloadHandler.text;
                // Text before the first '*' is ignored; the part after it is either "0" for a
                // rejected login or a '|'-separated record.
                string[] res_nick = ret.Split('*');
                if (res_nick[1] == "0")
                {
                    loading.SetActive(false);
                    pop.SetActive(true);
                    pop_text.text = "Login Failed";
                    // Clearing all prefs also drops the login flag, so the next launch goes to the
                    // login scene instead of posting again.
                    PlayerPrefs.DeleteAll();
                }
                else
                {
                    // Record fields by index: 0 id, 1 name, 2 mobile, 3 email, 4 reffer_id, 5
                    // bonus coin, 6 special coin, 7 password, 8 win coin.
                    string[] res1 = res_nick[1].Split('|');
                    player_data.player_name = res1[1];
                    player_data.player_id = res1[0];
                    player_data.mobile = res1[2];
                    player_data.reffer_id = res1[4];
                    player_data.password = res1[7];
                    player_data.player_special_coin = int.Parse(res1[6]);
                    player_data.player_bonus_coin = int.Parse(res1[5]);
                    player_data.player_win_coin = int.Parse(res1[8]);
                    player_data.email = res1[3];

                    // Win and match counters come from local prefs, not from the server reply.
                    player_data.win1 = int.Parse(PlayerPrefs.GetString("win1"));
                    player_data.win2 = int.Parse(PlayerPrefs.GetString("win2"));
                    player_data.win3 = int.Parse(PlayerPrefs.GetString("win3"));
                    player_data.win4 = int.Parse(PlayerPrefs.GetString("win4"));
                    player_data.win5 = int.Parse(PlayerPrefs.GetString("win5"));

                    player_data.match = int.Parse(PlayerPrefs.GetString("match"));

                    // Saved prefs are refreshed from the server copy, including the password that
                    // the next launch posts again.
                    PlayerPrefs.SetString("player_name", res1[1]);
                    PlayerPrefs.SetString("player_id", res1[0]);
                    PlayerPrefs.SetString("mobile", res1[2]);
                    PlayerPrefs.SetString("reffer_id", res1[4]);
                    PlayerPrefs.SetString("password", res1[7]);
                    PlayerPrefs.SetString("player_special_coin", res1[6]);
                    PlayerPrefs.SetString("player_bonus_coin", res1[5]);
                    PlayerPrefs.SetString("player_win_coin", res1[8]);
                    PlayerPrefs.SetString("email", res1[3]);
                    PlayerPrefs.SetString("login", "yes");

                    
                    Debug.Log(player_data.match);
                    Debug.Log(player_data.win1);
                    Debug.Log(player_data.win2);
                    Debug.Log(player_data.win3);
                    Debug.Log(player_data.win4);
                    Debug.Log(player_data.win5);

                    SceneManager.LoadScene("prize_open");
                }
            }
        }
        else
        {
            SceneManager.LoadScene("login");
        }
        yield return null;
    }
}

/// <summary>
/// Certificate check for UnityWebRequest: it accepts the server only when its public key, as the
/// hex string GetPublicKeyString returns, equals PUB_KEY exactly, and it rejects any other key.
/// </summary>
public class BypassCertificate : CertificateHandler
{
    private static string PUB_KEY = "30818902818100C4A06B7B52F8D17DC1CCB47362C64AB799AAE19E245A7559E9CEEC7D8AA4DF07CB0B21FDFD763C63A313A668FE9D764ED913C51A676788DB62AF624F422C2F112C1316922AA5D37823CD9F43D1FC54513D14B29E36991F08A042C42EAAEEE5FE8E2CB10167174A359CEBF6FACC2C9CA933AD403137EE2C3F4CBED9460129C72B0203010001";
    protected override bool ValidateCertificate(byte[] certificateData)
    {
        X509Certificate2 certificate = new X509Certificate2(certificateData);
        string pk = certificate.GetPublicKeyString();
        if (pk.Equals(PUB_KEY))
        {
            return true;
        }
        return false;
    }
}
