/*
 * Loads the user's game history from the server and lists it in a scroll area. Start hides the
 * popups and runs chk, which posts the player id, parses the '*'-separated reply and adds one
 * prefab row per record under mRect. On a failure or an empty history a popup is shown, and
 * closing it or pressing back returns to the game_history scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
public class gs_two : MonoBehaviour
{
    public GameObject prefabButton;
    public RectTransform mRect;
    public GameObject loading;
    public GameObject pop;
    public Text pop_text;
 

    /// <summary>
    /// Built when the component is created, so btn_script.base_url must already hold its value by
    /// then.
    /// </summary>
    string url = btn_script.base_url+"application/gs_2.php";
    string ret;
    void Start()
    {
        pop.SetActive(false);
        loading.SetActive(false);
        StartCoroutine(chk());
        
    }

    public void back()
    {
        SceneManager.LoadScene("game_history");
    }

    public void cross_pop()
    {
        pop.SetActive(false); 
        SceneManager.LoadScene("game_history");
    }

    IEnumerator chk()
    {
        
        loading.SetActive(true); 
        WWWForm form1 = new WWWForm();        
        form1.AddField("user_id", player_data.player_id);
        using UnityWebRequest www = UnityWebRequest.Post(url, form1);
        yield return www.SendWebRequest();

        // Requiring a '*' in the reply also guarantees that Split gives at least two parts, so
        // ret_array[1] below cannot go out of range.
        if (www.isNetworkError || www.isHttpError || !www.downloadHandler.text.Contains("*"))
        {
            loading.SetActive(false); 
            pop.SetActive(true);
            pop_text.text = "Check Your Internet Connection"; 
        }
        else
        {
           
            ret = www.downloadHandler.text;
            // Index 0 is whatever precedes the first '*'. Index 1 is either "0" for no history or
            // the first record, and each later index is one more record whose fields are split by
            // '|'.
            string[] ret_array = ret.Split('*');

            if( ret_array[1] == "0")
            {


                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text = "NO Game History"; 
            }

            else
            {
               
                loading.SetActive(false);

                Debug.Log(ret_array.Length);
                // Records from index 2 on become new rows; for a reply "x*r1*r2*r3" the loop runs
                // for j = 2 and 3, adding two rows and growing mRect by 600.
                if (ret_array.Length > 2)
                {
                    for (int j = 2; j <= ret_array.Length-1; j++)
                    {

                        // Growing the content height by 300 per row keeps the scroll area tall
                        // enough for the rows added so far.
                        mRect.sizeDelta = new Vector2(mRect.sizeDelta.x, mRect.sizeDelta.y + 300f);

                        GameObject btnObj = Instantiate(prefabButton);
                        // Keeping the world position on reparent can change the local scale, so it
                        // is reset to 1 straight after.
                        btnObj.transform.SetParent(mRect, true);
                        btnObj.transform.localScale = new Vector3(1, 1, 1);
                        string[] data1 = ret_array[j].Split('|');
                        // Children are read by position: child 2 gets field 1, child 0 gets field
                        // 2, and child 1 shows the result.
                        GameObject namecol = btnObj.transform.GetChild(2).gameObject; 
                        GameObject valuecol = btnObj.transform.GetChild(0).gameObject;

                        GameObject resultcol = btnObj.transform.GetChild(1).gameObject;

                        namecol.GetComponent<Text>().text = data1[1];
                        valuecol.GetComponent<Text>().text = data1[2];

                        // Field 0 "0" shows a loss and "1" a win; any other value leaves the
                        // prefab's result text as it was.
                        if ( data1[0]  == "0")
                        {
                            resultcol.GetComponent<Text>().text = "Loose";
                        }

                        if (data1[0] == "1")
                        {
                            resultcol.GetComponent<Text>().text = "Win";
                        }
                    }
                    
                }
                    

                // The record at index 1 is written into prefabButton's own children rather than
                // into a new instance.
                if (ret_array.Length >= 2)
                {
                    string[] data1 = ret_array[1].Split('|');
                    GameObject namecol = prefabButton.transform.GetChild(2).gameObject;
                    GameObject valuecol = prefabButton.transform.GetChild(0).gameObject;
                    GameObject resultcol = prefabButton.transform.GetChild(1).gameObject;

                    namecol.GetComponent<Text>().text = data1[1];
                    valuecol.GetComponent<Text>().text = data1[2];

                    if (data1[0] == "0")
                    {
                        resultcol.GetComponent<Text>().text = "Loose";
                    }

                    if (data1[0] == "1")
                    {
                        resultcol.GetComponent<Text>().text = "Win";
                    }
                }
                
            }
        }
    }

    
}
