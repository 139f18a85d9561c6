/*
 * Shows the terms panel on launch until the player has accepted it once. Start reads PlayerPrefs
 * "tc", which defaults to "0" when missing, and fetches the flag only in that case; accept stores
 * "1" so later launches skip the request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class tc_script : MonoBehaviour
{
    public GameObject tc;
    public String tc_text;
    string url1 = btn_script.base_url + "application/tc.php";
    private String ret1;

    // Start is called before the first frame update
    void Start()
    {
        if(PlayerPrefs.GetString("tc", "0") == "0")
        {
            StartCoroutine(chk());
        }
        
    }
    IEnumerator chk()
    {
        using UnityWebRequest www = UnityWebRequest.Get(url1);

        yield return www.SendWebRequest();

        // Failed or malformed replies do nothing, leaving the panel in its scene state.
        if (www.isNetworkError || www.isHttpError || !www.downloadHandler.text.Contains("*"))
        {
           
        }
        else
        {
            ret1 = www.downloadHandler.text;
            string[] words = ret1.Split('*');


            if (words[1] == "0")
            {

            }
            else
            {
                string[] words1 = words[1].Split('|');
                tc_text = words1[0];

                // The first '|' field of the second '*' part is the flag; only "1" shows the
                // panel.
                if(tc_text == "1")
                {
                    tc.SetActive(true);
                }
                else
                {
                    tc.SetActive(false);
                }

            }


        }
    }

    public void accept()
    {
        tc.SetActive(false);
        PlayerPrefs.SetString("tc", "1");
    }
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
