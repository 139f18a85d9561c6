/*
 * Builds the active-tournament list from one GET request and fills the shared tournament_details
 * arrays that other screens index by slot. The reply is split on '*' into records and each record
 * on '|' into fields: 0 id, 1 name, 2 match count, 3 team size, 4 entry coin, 5 last join date, 6
 * total prize, 7 start date, 8 close date, 9 details, 10 type, 11 entry count. The first record
 * fills prefabButton itself as slot 0, while each later record gets a cloned row as slot i - 1.
 * Row texts are found by child index, so reordering the row's children breaks the mapping.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

public class btn_tournament : MonoBehaviour
{
    public GameObject prefabButton;
    public RectTransform mRect;

    string url = btn_script.base_url + "application/act_tournament.php";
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
    /// <summary>
    /// Dismissing any message reloads the tournament scene, so an error here always leaves this
    /// screen.
    /// </summary>
    public void cross_pop()
    {
        pop.SetActive(false);
        SceneManager.LoadScene("tournament");
    }
    public void back()
    {
        SceneManager.LoadScene("tournament");
    }

    IEnumerator chk()
    {
        loading.SetActive(true);
        using UnityWebRequest www = UnityWebRequest.Get(url);
        yield return www.SendWebRequest();
        // A reply without '*' counts as a connection failure; with one present, words[1] always
        // exists.
        if (www.isNetworkError || www.isHttpError || !www.downloadHandler.text.Contains("*"))
        {

            loading.SetActive(false);
            pop.SetActive(true);
            pop_text.text = "Check Your Internet Connection";
        }
        else
        {
            ret = www.downloadHandler.text;
            string[] words = ret.Split('*');
            // words[0] is whatever precedes the first '*' and is never read; a first record of "0"
            // means the list is empty.
            if (words[1] == "0")
            {

                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text = "NO Active Tournament";
            }
            else
            {
                loading.SetActive(false);
                Debug.Log(words.Length);
                // Only records from words[2] on need new rows; e.g. "x*A*B*C" splits into four
                // parts, so i runs 2 and 3, creating rows for B and C in slots 1 and 2.
                if (words.Length > 2)
                {

                    for (int i = 2; i <= words.Length - 1; i++)
                    {
                        // Each clone adds 600 units to the content height so the scroll area fits
                        // it; two extra records add 1200.
                        mRect.sizeDelta = new Vector2(mRect.sizeDelta.x, mRect.sizeDelta.y + 600);
                        // Clones are taken from prefabButton before it is filled with the first
                        // record below, and every field the loop uses is then overwritten per row.
                        GameObject newButton = Instantiate(prefabButton);
                        // With worldPositionStays true the clone keeps its world transform, so its
                        // scale is reset to 1 right after.
                        newButton.transform.SetParent(mRect, true);
                        newButton.transform.localScale = new Vector3(1, 1, 1);
                        string[] words1 = words[i].Split('|');


                        // These child indices must match the row prefab's hierarchy: 1 and 2 each
                        // hold the code text in their first child, and 10 holds the progress
                        // image.
                        GameObject det = newButton.transform.GetChild(7).gameObject;
                        GameObject last = newButton.transform.GetChild(5).gameObject;
                        GameObject na = newButton.transform.GetChild(3).gameObject;
                        GameObject prize = newButton.transform.GetChild(4).gameObject;
                        GameObject type = newButton.transform.GetChild(6).gameObject;
                        GameObject title = newButton.transform.GetChild(1).gameObject;

                        
                        GameObject text_code1 = title.transform.GetChild(0).gameObject;
                        GameObject text_code2 = newButton.transform.GetChild(2).gameObject;
                        text_code2 = text_code2.transform.GetChild(0).gameObject;
                        GameObject progress = newButton.transform.GetChild(10).gameObject;
                        

                        det.GetComponent<Text>().text = "Entry Coin : " + words1[4];
                        last.GetComponent<Text>().text = "Joining last date: " + words1[5];
                        prize.GetComponent<Text>().text = "Total Prize : " + words1[6];
                        type.GetComponent<Text>().text = words1[10];
                        na.GetComponent<Text>().text = words1[1];
                        // Dividing by 100.0f keeps a float result; an entry count of 37 fills 0.37
                        // of the bar, where integer division would give 0.
                        progress.GetComponent<Image>().fillAmount = int.Parse(words1[11])/100.0f;

                        // The row shows its slot number as code text, so a handler that parses it
                        // back gets the index of the matching tournament_details entry.
                        text_code1.GetComponent<Text>().text = (i - 1).ToString();
                        text_code2.GetComponent<Text>().text = (i - 1).ToString();
                        
                        // Slot i - 1 matches the code written above. int.Parse throws on a
                        // non-numeric field, which ends the coroutine and leaves later rows
                        // unbuilt.
                        tournament_details.id[i - 1] = words1[0];
                        tournament_details.name[i - 1] = words1[1];
                        tournament_details.no_of_match[i - 1] = int.Parse(words1[2]);
                        tournament_details.team_size[i - 1] = int.Parse(words1[3]);
                        tournament_details.coin[i - 1] = int.Parse(words1[4]);
                        tournament_details.last_date[i - 1] = words1[5];
                        tournament_details.total_prize[i - 1] = words1[6];
                        tournament_details.start_date[i - 1] = words1[7];
                        tournament_details.close_date[i - 1] = words1[8];
                        tournament_details.details[i - 1] = words1[9];
                        tournament_details.type[i - 1] = words1[10];
                        tournament_details.total_entry[i - 1] = int.Parse(words1[11]);
                    }

                }
                // Always true here, since the '*' check guarantees two parts; the first record
                // goes into the template row itself as slot 0.
                if (words.Length >= 2)
                {
                    string[] words1 = words[1].Split('|');

                    GameObject det = prefabButton.transform.GetChild(7).gameObject;
                    GameObject last = prefabButton.transform.GetChild(5).gameObject;
                    GameObject na = prefabButton.transform.GetChild(3).gameObject;
                    GameObject prize = prefabButton.transform.GetChild(4).gameObject;
                    GameObject type = prefabButton.transform.GetChild(6).gameObject;
                    GameObject title = prefabButton.transform.GetChild(1).gameObject;
                    GameObject progress = prefabButton.transform.GetChild(10).gameObject;
                    
                    

                    GameObject text_code1 = title.transform.GetChild(0).gameObject;
                    GameObject text_code2 = prefabButton.transform.GetChild(2).gameObject;
                    text_code2 = text_code2.transform.GetChild(0).gameObject;
                    
                    det.GetComponent<Text>().text = "Entry Coin : " + words1[4];
                    last.GetComponent<Text>().text = "Joining last date: " + words1[5];
                    prize.GetComponent<Text>().text = "Total Prize : " + words1[6];
                    type.GetComponent<Text>().text = words1[10];
                    na.GetComponent<Text>().text = words1[1];
                    progress.GetComponent<Image>().fillAmount = int.Parse(words1[11]) / 100.0f;

                    // The template row takes slot 0, matching tournament_details index 0 below.
                    text_code1.GetComponent<Text>().text = "0";
                    text_code2.GetComponent<Text>().text = "0";
                   



                    tournament_details.id[0] = words1[0];
                    tournament_details.name[0] = words1[1];
                    tournament_details.no_of_match[0] = int.Parse(words1[2]);
                    tournament_details.team_size[0] = int.Parse(words1[3]);
                    tournament_details.coin[0] = int.Parse(words1[4]);
                    tournament_details.last_date[0] = words1[5];
                    tournament_details.total_prize[0] = words1[6];
                    tournament_details.start_date[0] = words1[7];
                    tournament_details.close_date[0] = words1[8];
                    tournament_details.details[0] = words1[9];
                    tournament_details.type[0] = words1[10];
                    tournament_details.total_entry[0] = int.Parse(words1[11]);

                }
            }

        }

    }

}
