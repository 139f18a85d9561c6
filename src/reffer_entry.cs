/*
 * Lets the player submit someone else's referral code. An empty field shows a popup; otherwise the
 * code is posted with the player's id. The reply is split on ':' and its second part read as a
 * status: "1" returns to the prize scene, "2" reports an invalid code, and "0" or anything else
 * reports a failure.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

public class reffer_entry : MonoBehaviour
{
    private string url = btn_script.base_url + "application/referral_insert.php";
    string ret;

    public InputField code;

    public GameObject loading;
    public GameObject pop;
    public Text pop_text;

    // Start is called before the first frame update
    void Start()
    {
        pop.SetActive(false);
        loading.SetActive(false);
    }

    public void back()
    {
        SceneManager.LoadScene("prize_open");
    }

    public void cross_pop()
    {
        // Closing this popup keeps the player on the entry screen so they can try again.
        pop.SetActive(false);
    }

    public void done()
    {
        // Only an exactly empty field is rejected here, so a code of spaces is still sent.
        if (code.text == "")
        {
            pop.SetActive(true);
            pop_text.text = "Enter Referral Code";
        }
        else
        {
            StartCoroutine(uploading());
        }
    }

    IEnumerator uploading()
    {

        loading.SetActive(true);

        WWWForm form = new WWWForm();

        form.AddField("user_id", player_data.player_id);
        // referral_status is always posted as 0 from this screen.
        form.AddField("referral_status", 0);
        form.AddField("referral_code", code.text);

        using UnityWebRequest www = UnityWebRequest.Post(url, form);

        yield return www.SendWebRequest();

        if (www.isNetworkError || www.isHttpError)
        {
            loading.SetActive(false);
            pop.SetActive(true);
            pop_text.text = "Check Your Internet Connection";
        }

        else
        {
            ret = www.downloadHandler.text;

            // A reply such as "x:2" splits into two parts, so words[1] is "2" and the invalid-code
            // popup shows.
            string[] words = ret.Split(new char[] { ':' });

            if (words[1] == "0")
            {
                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text = "Failed Try Again";
            }
            else
            {
                if (words[1] == "2")
                {
                    loading.SetActive(false);
                    pop.SetActive(true);
                    pop_text.text = "Referral Code Invalid";
                }
                else
                {
                    if (words[1] == "1")
                    {
                        // On success the loading overlay is left on because the scene is replaced.
                        SceneManager.LoadScene("prize_open");
                    }
                    else
                    {
                        loading.SetActive(false);
                        pop.SetActive(true);
                        pop_text.text = "Failed Try Again";
                    }
                }

            }
        }
                
    }

}
