/*
 * Lists the tournaments this player has joined, posting player_data.player_id and building rows
 * from the reply. The reply holds '*'-separated records of '|'-separated fields in the same order
 * btn_tournament parses for fields 0 to 11. Field 12 chooses which of three row children is
 * visible. The first record fills prefabButton itself as slot 0 and each later record gets a
 * cloned row as slot i - 1. Every record is copied into the shared tournament_details arrays at
 * that slot, overwriting whatever was stored there before.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class joinned_t : MonoBehaviour
{
    public GameObject prefabButton;
    public RectTransform mRect;

    string url = btn_script.base_url + "application/joined_tounament.php";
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
    /// Any dismissed message sends the player back to the tournament scene.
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

        WWWForm form = new WWWForm();
        form.AddField("user_id", player_data.player_id);
        using UnityWebRequest www = UnityWebRequest.Post(url, form);
        yield return www.SendWebRequest();
        // No '*' in the reply is reported as a connection problem; once one is present, words[1]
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
            // A first record of "0" means the player has joined nothing.
            if (words[1] == "0")
            {

                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text = "NO Joined Tournament";
            }
            else
            {
                loading.SetActive(false);
                Debug.Log(words.Length);
                // Records after the first each need a clone; with four parts after splitting, i
                // takes 2 and 3.
                if (words.Length > 2)
                {

                    for (int i = 2; i <= words.Length - 1; i++)
                    {
                        // Each clone grows the scroll content by 450 units, so three clones add
                        // 1350.
                        mRect.sizeDelta = new Vector2(mRect.sizeDelta.x, mRect.sizeDelta.y + 450);
                        // Cloning happens before the template is filled with the first record, and
                        // each clone's used texts are then overwritten with its own record.
                        GameObject newButton = Instantiate(prefabButton);
                        newButton.transform.SetParent(mRect, true);
                        newButton.transform.localScale = new Vector3(1, 1, 1);
                        string[] words1 = words[i].Split('|');

                        // Child indices follow the joined-row prefab: 2 name, 3 rank-progress
                        // group, 4 prize, 5 rank group; the two groups hold the code text in their
                        // first child.
                        GameObject na = newButton.transform.GetChild(2).gameObject;
                        GameObject rank = newButton.transform.GetChild(5).gameObject;
                        GameObject prize = newButton.transform.GetChild(4).gameObject;
                        GameObject rankprog = newButton.transform.GetChild(3).gameObject;
                      
                        GameObject textControllerObject1 = rank.transform.GetChild(0).gameObject;
                        GameObject textControllerObject2 = rankprog.transform.GetChild(0).gameObject;
                        
                        
                        na.GetComponent<Text>().text = words1[1];
                        prize.GetComponent<Text>().text = words1[6];
                        // Both code texts carry the slot number i - 1, the index this record takes
                        // in tournament_details.
                        textControllerObject2.GetComponent<Text>().text = (i - 1).ToString();
                        textControllerObject1.GetComponent<Text>().text = (i - 1).ToString();

                        // Field 12 chooses one visible child: "0" shows the prize, "1" the
                        // rank-progress group, "2" the rank group. Any other value leaves all
                        // three children as they were cloned, so their visibility then follows the
                        // template's state at clone time.
                        if(words1[12] == "0")
                        {
                            
                            rankprog.SetActive(false);
                            prize.SetActive(true);
                            rank.SetActive(false);
                        }
                        if (words1[12] == "1")
                        {
                            
                            rankprog.SetActive(true);
                            prize.SetActive(false);
                            rank.SetActive(false);
                        }
                        if (words1[12] == "2")
                        {
                            
                            rankprog.SetActive(false);
                            prize.SetActive(false);
                            rank.SetActive(true);
                        }

                        // int.Parse on fields 2, 3, 4 and 11 throws on non-numeric text, stopping
                        // the coroutine and leaving later rows unbuilt.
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
                // Always reached once a record exists; the first record is written into
                // prefabButton itself as slot 0, after the clones were made.
                if (words.Length >= 2)
                {
                    string[] words1 = words[1].Split('|');

                    GameObject na = prefabButton.transform.GetChild(2).gameObject;
                    GameObject rank = prefabButton.transform.GetChild(5).gameObject;
                    GameObject prize = prefabButton.transform.GetChild(4).gameObject;
                    GameObject rankprog = prefabButton.transform.GetChild(3).gameObject;
                    
                    GameObject textControllerObject1 = rank.transform.GetChild(0).gameObject;
                    GameObject textControllerObject2 = rankprog.transform.GetChild(0).gameObject;
                    
                    

                    na.GetComponent<Text>().text = words1[1];
                    prize.GetComponent<Text>().text = words1[6];
                    textControllerObject1.GetComponent<Text>().text = "0";
                    textControllerObject2.GetComponent<Text>().text = "0";
                    Debug.Log(words1[12]);

                    // Same three-way status switch as for cloned rows, applied to the template.
                    if (words1[12] == "0")
                    {
                        rankprog.SetActive(false);
                        prize.SetActive(true);
                        rank.SetActive(false);
                    }
                    if (words1[12] == "1")
                    {

                        rankprog.SetActive(true);
                        prize.SetActive(false);
                        rank.SetActive(false);
                    }
                    if (words1[12] == "2")
                    {

                        rankprog.SetActive(false);
                        prize.SetActive(false);
                        rank.SetActive(true);
                    }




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
