/*
 * Builds a tournament leaderboard. Start runs chk, which posts the user and tournament ids to the
 * score endpoint and splits the reply on '*'. The second part is the player's own row and each
 * later part is another row, all in the form name|rank|score. The other rows become clones of
 * prefabButton stacked in mRect, and the player's row is written into prefabButton itself and
 * tinted green.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class score : MonoBehaviour
{

    private string url = btn_script.base_url + "application/score_t.php";
    private string ret;

    /// <summary>
    /// Row template: children 2, 3 and 4 hold the rank, name and score Text, and child 0 holds the
    /// Image that gets tinted.
    /// </summary>
    public GameObject prefabButton;
    public RectTransform mRect;

    public GameObject loading, pop;

    public Text pop_text;
    void Start()
    {
        pop.SetActive(false);
        loading.SetActive(false);
        StartCoroutine(chk());
    }
    public void back()
    {
        SceneManager.LoadScene("tournament");
    }
    public void cross_pop()
    {
        pop.SetActive(false);
        SceneManager.LoadScene("tournament");
    }
    IEnumerator chk()
    {
        loading.SetActive(true);
        WWWForm form = new WWWForm();
        form.AddField("user_id", player_data.player_id);
        form.AddField("tournament_id", tournament_details.p_id);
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
            Debug.Log(ret);
            string[] data = ret.Split('*');
            // If the reply has no '*', the first test is already true and data[1] is never read,
            // since data then has only one element.
            if (!ret.Contains("*") || data[1] == "x")
            {
                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text = "Check Your Internet Connection";
            }
            else
            {
                loading.SetActive(false);
                Debug.Log(data.Length);
                if (data.Length > 2)
                {
                    // Each extra row adds 112 to the content height; a reply with five parts makes
                    // three rows and grows mRect by 336.
                    for (int i = 2; i <= data.Length - 1; i++)
                    {
                        mRect.sizeDelta = new Vector2(mRect.sizeDelta.x, mRect.sizeDelta.y + 112);
                        GameObject button = Instantiate(prefabButton);
                        // Keeping the world position can change local scale under a scaled parent,
                        // so the scale is reset to 1 to match the template.
                        button.transform.SetParent(mRect, true);
                        button.transform.localScale = new Vector3(1, 1, 1);

                        string[] data1 = data[i].Split('|');
                        GameObject rank = button.transform.GetChild(2).gameObject;
                        GameObject name = button.transform.GetChild(3).gameObject;
                        GameObject score = button.transform.GetChild(4).gameObject;

                        rank.GetComponent<Text>().text = data1[1];
                        name.GetComponent<Text>().text = data1[0];
                        score.GetComponent<Text>().text = data1[2];
                    }
                }

                // This runs after the loop, so the clones made above keep their own text and only
                // prefabButton shows the player's row.
                if (data.Length >= 2)
                {
                    string[] my_rank = data[1].Split('|');

                    GameObject rank2 = prefabButton.transform.GetChild(2).gameObject;
                    GameObject img = prefabButton.transform.GetChild(0).gameObject;
                    GameObject name2 = prefabButton.transform.GetChild(3).gameObject;
                    GameObject score2 = prefabButton.transform.GetChild(4).gameObject;
                    img.GetComponent<Image>().color = Color.green;
                    rank2.GetComponent<Text>().text = my_rank[1];
                    name2.GetComponent<Text>().text = my_rank[0];
                    score2.GetComponent<Text>().text = my_rank[2];
                }
            }
        }
    }
}
