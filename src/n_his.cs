/*
 * Fetches notification texts from the server when the scene starts and builds one scroll row per
 * entry. A popup appears instead on failure or when there are none. The reply is a '*'-separated
 * string. Index 1 is either "0" for no notifications or the first entry, which is written into
 * prefabButton itself. Each later index gets a cloned row.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

public class n_his : MonoBehaviour
{
    private string url = btn_script.base_url + "application/n_his.php";
    private string ret;

    public GameObject prefabButton;
    public RectTransform mRect;

    public GameObject loading;
    public GameObject pop;
    public Text pop_text;

    // Start is called before the first frame update
    void Start()
    {
        pop.SetActive(false);
        loading.SetActive(false);

        StartCoroutine(chk());
    }

    public void back()
    {
        SceneManager.LoadScene("prize_open");
    }

    /// <summary>
    /// Closing the popup also leaves the scene, since the popup appears only when there is nothing
    /// to list.
    /// </summary>
    public void cross_pop()
    {
        pop.SetActive(false);
        SceneManager.LoadScene("prize_open");
    }

    IEnumerator chk()
    {
        loading.SetActive(true);

        using UnityWebRequest www = UnityWebRequest.Get(url);

        yield return www.SendWebRequest();

        // A reply without '*' is treated like a network failure. This also means the Split below
        // always yields at least two parts, so words[1] exists.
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

            if (words[1] == "0")
            {
                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text = "NO Notification Found";
            }
            else
            {
                loading.SetActive(false);

                Debug.Log(words.Length);

                if (words.Length > 2)
                {
                    // For a reply "x*A*B*C" the split has length 4, so i runs from 2 to 3. Two
                    // clones are added, the content grows by 600 units, and prefabButton later
                    // shows "A".
                    for (int i = 2; i <= words.Length - 1; i++)
                    {
                        // Each row adds 300 units to the content height so the scroll area reaches
                        // the new row.
                        mRect.sizeDelta = new Vector2(mRect.sizeDelta.x, mRect.sizeDelta.y + 300);
                        GameObject newButton = Instantiate(prefabButton);
                        // With worldPositionStays true the clone's local scale can change under
                        // the parent, so the next line resets it to 1.
                        newButton.transform.SetParent(mRect, true);
                        newButton.transform.localScale = new Vector3(1f, 1f, 1f);
                        newButton.transform.GetChild(0).gameObject.GetComponent<Text>().text = words[i];
                    }
                }

                if (words.Length >= 2)
                {
                    // The first entry goes into prefabButton rather than a clone. The clones were
                    // copied from it earlier, but each had its own text overwritten in the loop.
                    prefabButton.transform.GetChild(0).gameObject.GetComponent<Text>().text = words[1];
                }

            }
        }

    }
}
