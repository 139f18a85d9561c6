/*
 * Builds the referral history list from two server requests made one after the other. The first
 * asks, by user_id, for the player's own referral. If one exists, it is written into prefabButton
 * with an amount of 100. The second asks for referrals made with the player's own code and shows
 * each with an amount of 50. The list field carries the first result into the second step. When
 * the template already holds the own entry, every other referral gets a clone; otherwise the first
 * other referral reuses the template. Replies are '*'-separated, and "2" at index 1 means no
 * entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;

public class reffer_his : MonoBehaviour
{
    private string url1 = btn_script.base_url + "application/rf_his_own.php";
    private string url2 = btn_script.base_url + "application/rf_his_other.php";
    string ret,ret1;
    /// <summary>
    /// 1 when the template row holds the player's own referral, 0 otherwise. It keeps its default 0
    /// if the first request fails.
    /// </summary>
    int list;

    public GameObject prefabButton;
    public RectTransform mRect;

    public GameObject loading;
    public GameObject pop;
    public Text pop_text;
    
    void Start()
    {
        pop.SetActive(false);
        loading.SetActive(false);

        StartCoroutine(chk());
    }

    public void back()
    {
        // This screen returns to the "refer&earn" scene rather than the prize scene.
        SceneManager.LoadScene("refer&earn");
    }

    public void cross_pop()
    {
        pop.SetActive(false);
        SceneManager.LoadScene("refer&earn");
    }

    IEnumerator chk()
    {

        loading.SetActive(true);

        WWWForm form = new WWWForm();

        form.AddField("user_id", player_data.player_id);

        using UnityWebRequest www = UnityWebRequest.Post(url1, form);

        yield return www.SendWebRequest();

        // A reply without '*' counts as failure. This also means words has at least two parts.
        if (www.isNetworkError || www.isHttpError || !www.downloadHandler.text.Contains("*"))
        {
            loading.SetActive(false);
            pop.SetActive(true);
            pop_text.text = "Check Your Internet Connection";
        }
        else
        {
            ret = www.downloadHandler.text;

            string[] words = ret.Split(new char[] { '*' });


            if (words[1] == "2")
            {
                list = 0;
            }
            else
            {
                list = 1;
                string status = words[1];
                // Child 2 of a row shows the amount and child 3 the status; other children are
                // left as they are.
                GameObject amount = prefabButton.transform.GetChild(2).gameObject;
                GameObject stats = prefabButton.transform.GetChild(3).gameObject;
                amount.GetComponent<Text>().text = "100";
                // A status other than "0" or "1" leaves the row's existing status text.
                if (status == "0")
                {
                    stats.GetComponent<Text>().text = "Pending";
                }

                if (status== "1")
                {
                    stats.GetComponent<Text>().text = "Successful";

                }
            }
        }

        // The second request runs whatever the first one returned, including after its failure
        // popup.
        WWWForm form1 = new WWWForm();


        form1.AddField("referral_code", player_data.reffer_id);

        using UnityWebRequest www1 = UnityWebRequest.Post(url2, form1);

        yield return www1.SendWebRequest();
        
        if (www1.isNetworkError || www1.isHttpError || !www1.downloadHandler.text.Contains("*"))
        {
            loading.SetActive(false);
            pop.SetActive(true);
            pop_text.text = "Check Your Internet Connection";

        }
        else
        {
            ret1 = www1.downloadHandler.text;
            
            string[] words1 = ret1.Split(new char[] { '*' });

            // With no other referrals, the screen stays quiet if the own entry is shown. It
            // reports no history only when both lists are empty.
            if (words1[1] == "2")
            {
                if (list == 1)
                {
                    loading.SetActive(false);
                    pop.SetActive(false);
                }
                else
                {
                    loading.SetActive(false);
                    pop.SetActive(true);
                    pop_text.text = "NO Referral History";
                }
            }
            else
            {
                loading.SetActive(false);
                if (list == 1)
                {
                    if (words1.Length >= 2)
                    {
                        // The template already shows the own entry, so clones start at index 1. A
                        // reply "x*0*1" yields two clones, Pending then Successful, and 600 extra
                        // units of height.
                        for (int i = 1; i <= words1.Length - 1; i++)
                        {
                            // Each clone adds 300 units to the scroll content height.
                            mRect.sizeDelta = new Vector2(mRect.sizeDelta.x, mRect.sizeDelta.y + 300);
                            GameObject newButton = Instantiate(prefabButton);
                            newButton.transform.SetParent(mRect, true);
                            newButton.transform.localScale = new Vector3(1f, 1f, 1f);
                            
                            GameObject amount = newButton.transform.GetChild(2).gameObject;

                            GameObject stats = newButton.transform.GetChild(3).gameObject;


                            // Clones copy the template's texts, so the amount is overwritten here.
                            // A status other than "0" or "1" keeps the copied status text.
                            amount.GetComponent<Text>().text = "50";

                            if (words1[i] == "0")
                            {
                                stats.GetComponent<Text>().text = "Pending";
                            }

                            if (words1[i] == "1")
                            {
                                stats.GetComponent<Text>().text = "Successful";

                            }

                        }
                    }
                }
                else
                {
                    if (words1.Length > 2)
                    {
                        // With no own entry the template is free, so clones start at index 2 and
                        // index 1 goes into the template below. For "x*0*1", one clone shows
                        // Successful and the template shows Pending.
                        for (int i = 2; i <= words1.Length - 1; i++)
                        {
                            mRect.sizeDelta = new Vector2(mRect.sizeDelta.x, mRect.sizeDelta.y + 300);
                            GameObject newButton = Instantiate(prefabButton);
                            newButton.transform.SetParent(mRect, true);
                            newButton.transform.localScale = new Vector3(1f, 1f, 1f);
                            
                            GameObject amount = newButton.transform.GetChild(2).gameObject;

                            GameObject stats = newButton.transform.GetChild(3).gameObject;


                            amount.GetComponent<Text>().text = "50";

                            if (words1[i] == "0")
                            {
                                stats.GetComponent<Text>().text = "Pending";
                            }

                            if (words1[i] == "1")
                            {
                                stats.GetComponent<Text>().text = "Successful";

                            }
                         
                        }
                    }

                    if (words1.Length >= 2)
                    {
                        // The template itself takes the first other referral, replacing its
                        // earlier texts.
                        GameObject amount = prefabButton.transform.GetChild(2).gameObject;

                        GameObject stats = prefabButton.transform.GetChild(3).gameObject;


                        amount.GetComponent<Text>().text = "50";

                        if (words1[1] == "0")
                        {
                            stats.GetComponent<Text>().text = "Pending";
                        }

                        if (words1[1] == "1")
                        {
                            stats.GetComponent<Text>().text = "Successful";

                        }
                    }

                }

            }
        }
    }
}
