/*
 * Fetches settings from the server and stores them in player_data static fields, then sets up an
 * announcement popup that shows either a downloaded picture or a text. The fetch runs from Start
 * only while btn_script.chkall is true, and only a successful parse clears that flag. A failed
 * request or a "0" result therefore leaves fixed defaults in place and is tried again the next
 * time this component starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using Photon.Pun;
using Photon.Realtime;
using ExitGames.Client.Photon;

public class get_bot_df : MonoBehaviour
{

    public Text pop_text;
    public GameObject pop, pic, btn1, btn2, cross1, cross2;
    string url = btn_script.base_url + "application/bot_df.php";
    string ret;
    string url_website;
    public Image popbg;
    public GameObject loading;
    void Start()
    {
        if (btn_script.chkall)
        {
            loading.SetActive(true);
            StartCoroutine(chk());
        }
    }

    IEnumerator chk()
    {
        using UnityWebRequest www = UnityWebRequest.Get(url);
        yield return www.SendWebRequest();


        // On a network or HTTP failure the defaults are df_bot 1, free_bonus 0, with 500 and buy
        // 100, and chkall stays true.
        if (www.isNetworkError || www.isHttpError)
        {
            loading.SetActive(false);
            player_data.df_bot = 1;
            player_data.free_bonus = 0;
            player_data.with = 500;
            player_data.buy = 100;
        }
        else
        {
            ret = www.downloadHandler.text;
            // The useful part follows the first '*'. A reply without one, such as "ok", has length
            // 1; that case and a second part of "0" both take the same defaults as a failed
            // request.
            string[] texts = ret.Split('*');
            if (texts.Length < 2 || texts[1] == "0")
            {
                loading.SetActive(false);
                player_data.df_bot = 1;
                player_data.free_bonus = 0;
                player_data.with = 500;
                player_data.buy = 100;
            }
            else
            {
                // Fields are read by position up to index 15, so the '|' list needs at least 16
                // entries, and fields 0, 1, 7 and 8 must be integers or int.Parse throws.
                string[] data = texts[1].Split('|');
                player_data.df_bot = int.Parse(data[0]);
                player_data.free_bonus = int.Parse(data[1]);
                player_data.withdrawal_msg = data[3];
                player_data.with = int.Parse(data[7]);
                player_data.buy = int.Parse(data[8]);
                player_data.f1 = data[9];
                player_data.f2 = data[10];
                player_data.f3 = data[11];
                player_data.f4 = data[12];
                player_data.f5 = data[13];
                player_data.version = data[14];
                player_data.version_msg = data[15];
                url_website = data[6];
                // Field 5 picks the popup style: "1" downloads the image at field 4 and uses the
                // second button and close button, while any other value shows field 2 as text.
                if (data[5] == "1")
                {
                    using WWW www1 = new WWW(data[4]);
                    yield return www1;
                    pic.SetActive(true);
                    // The sprite covers the whole downloaded texture, with its pivot at the
                    // bottom-left corner.
                    pic.GetComponent<Image>().sprite = Sprite.Create(www1.texture, new Rect(0, 0, www1.texture.width, www1.texture.height), new Vector2(0, 0));
                    btn1.SetActive(false);
                    btn2.SetActive(true);
                    cross1.SetActive(false);
                    cross2.SetActive(true);
                    pop_text.enabled = false;
                    popbg.enabled = false;
                }
                else
                {
                    btn2.SetActive(false);
                    btn1.SetActive(true);
                    cross2.SetActive(false);
                    cross1.SetActive(true);
                    pic.SetActive(false);
                    pop_text.enabled = true;
                    pop_text.text = data[2];
                    popbg.enabled = true;
                }
                // The popup opens only when field 2 is non-empty and pop_not is still set;
                // clearing pop_not keeps it from opening again on later runs.
                if (data[2] != "" && btn_script.pop_not)
                {
                    pop.SetActive(true);
                    btn_script.pop_not = false;
                }
                loading.SetActive(false);
                btn_script.chkall = false;
                Debug.Log(float.Parse(Application.version));
                Debug.Log(float.Parse(player_data.version));
            }
            Debug.Log(player_data.df_bot);
            Debug.Log(player_data.free_bonus);
            Debug.Log(player_data.withdrawal_msg);
            Debug.Log(url_website);

        }
    }
    /// <summary>
    /// url_website is only set by a successful parse and is null before that.
    /// </summary>
    public void open_url()
    {
        Application.OpenURL(url_website);
    }
    public void ocross_btn()
    {
        pop.SetActive(false);
    }
}
