/*
 * Lists the player's coin purchases, fetched by posting player_data.mobile to buy_coin_his.php. It
 * follows the same pattern as the coin-out history. The reply is split on '*', and a second part
 * of "0" means nothing to show. Part 1 fills prefabButton itself, and each later part gets a new
 * copy under mRect. The three '|' fields of a record are shown as received, with no status
 * mapping.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
public class history_pkt : MonoBehaviour
{
    private string url = btn_script.base_url + "application/buy_coin_his.php";
    public GameObject prefabButton;
    public RectTransform mRect;
    public GameObject loading;
    public GameObject pop;
    public Text pop_text;
    private string ret;
    void Start()
    {
        pop.SetActive(false);
        loading.SetActive(false);
        StartCoroutine(chk());
    }
  
    public void back()
    {
        SceneManager.LoadScene("pkt");
    }
    public void cross_pop()
    {
        pop.SetActive(false);
        SceneManager.LoadScene("pkt");
    }
    IEnumerator chk()
    {
        loading.SetActive(true);
        WWWForm form = new WWWForm();
        form.AddField("phone", player_data.mobile);

        using UnityWebRequest www = UnityWebRequest.Post(url, form);
        yield return www.SendWebRequest();
        // A reply without '*' is treated as a failure, so data[1] always exists below.
        if (www.isNetworkError || www.isHttpError || !www.downloadHandler.text.Contains("*"))
        {
            loading.SetActive(false);

            pop.SetActive(true);
            pop_text.text = "Check Your Internet Connection";
        }
        else
        {
            ret = www.downloadHandler.text;
            string[] data = ret.Split('*');
            if (data[1] == "0")
            {
                loading.SetActive(false);

                pop.SetActive(true);
                pop_text.text = "NO History Found";
            }
            else
            {
                loading.SetActive(false);
                Debug.Log(data.Length);
                if (data.Length > 2)
                {
                    // For example, "x*A*B" adds one row for B and grows mRect by 300.
                    for (int i = 2; i <= data.Length-1; i++)
                    {
                        mRect.sizeDelta = new Vector2(mRect.sizeDelta.x, mRect.sizeDelta.y + 300f);
                        GameObject myButton = Instantiate(prefabButton);
                        myButton.transform.SetParent(mRect, true);
                        myButton.transform.localScale = new Vector3(1f, 1f, 1f);
                        string[] xy = data[i].Split('|');
                        // Children 4, 3 and 2 receive fields 2, 0 and 1; a record with fewer than
                        // three fields throws IndexOutOfRangeException.
                        GameObject go1 = myButton.transform.GetChild(4).gameObject;
                        GameObject go2 = myButton.transform.GetChild(3).gameObject;
                        GameObject go3 = myButton.transform.GetChild(2).gameObject;
                        go1.GetComponent<Text>().text =  xy[2];
                        go2.GetComponent<Text>().text =  xy[0];
                        go3.GetComponent<Text>().text =  xy[1];

                    }
                }
                // This runs after the copies are made, so record 1 goes only into the template
                // object.
                if(data.Length >= 2)
                {
                    string[] xy = data[1].Split('|');
                    GameObject go1 = prefabButton.transform.GetChild(4).gameObject;
                    GameObject go2 = prefabButton.transform.GetChild(3).gameObject;
                    GameObject go3 = prefabButton.transform.GetChild(2).gameObject;
                    go1.GetComponent<Text>().text = xy[2];
                    go2.GetComponent<Text>().text = xy[0];
                    go3.GetComponent<Text>().text = xy[1];
                }
            }
        }


    }


}
