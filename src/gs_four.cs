/*
 * Loads the current player's four-player game history from a server script when the scene starts
 * and fills a list with one row per game. Start hides the popup and loading indicator and then
 * runs the chk coroutine. chk posts the player id, splits the reply on '*' into records and splits
 * each record on '|' into a result flag, a name and a value. A failed request or a reply without
 * '*' shows a connection popup. The popup's close button and back both reload game_history.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class gs_four : MonoBehaviour
{
	public GameObject prefabButton;
	public RectTransform mRect;
	public GameObject loading, pop;
	public Text pop_text;
	private string ret;
	/// <summary>
	/// Built once per instance from the shared base url, so the address is fixed when the component
	/// is created.
	/// </summary>
	private string url = btn_script.base_url + "application/gs_4.php";
    // Use this for initialization
    void Start()
    {
		pop.SetActive (false);
		loading.SetActive (false);
		StartCoroutine (chk ());
    }
	IEnumerator chk()
	{
		loading.SetActive (true);
		WWWForm form=new WWWForm();
		form.AddField("user_id",player_data.player_id);
		using UnityWebRequest www = UnityWebRequest.Post(url, form);
		yield return www.SendWebRequest();
		// The reply must contain at least one '*', so words[1] exists for the checks that follow.
		if(www.isNetworkError || www.isHttpError || !www.downloadHandler.text.Contains("*")) {
			loading.SetActive (false);
			pop.SetActive (true);
			pop_text.text = "Check Your Internet Connection";
		}
		else
		{
			ret=www.downloadHandler.text;
			string[] words = ret.Split('*');
			// A second field of "0" means the server has no records to show.
			if (words [1] == "0")
			{
				loading.SetActive (false);
				pop.SetActive (true);
				pop_text.text = "NO Game History";
			}
			else
			{
				loading.SetActive (false);
				Debug.Log (words.Length);
				if (words.Length > 2)
				{

					// Every field from index 2 on gets its own cloned row, and the list grows 300
					// units per row so the content still fits. For example, "x*r1*r2*r3" has 4
					// fields, so rows are cloned for r2 and r3 and the height grows by 600.
					for (int i = 2; i <= words.Length - 1; i++)
					{
						
						mRect.sizeDelta = new Vector2 (mRect.sizeDelta.x, mRect.sizeDelta.y + 300);
						GameObject btnObj = Instantiate (prefabButton);
						btnObj.transform.SetParent (mRect, true);
						btnObj.transform.localScale = new Vector3 (1f,1f,1f);
						string[] record = words [i].Split ('|');
						// The prefab's children are used by position: 0 is the value, 1 is the
						// result and 2 is the name.
						GameObject namecol = btnObj.transform.GetChild (2).gameObject;
						GameObject valuecol = btnObj.transform.GetChild (0).gameObject;
						GameObject resultcol = btnObj.transform.GetChild (1).gameObject;
						namecol.GetComponent<Text> ().text = record [1];
						valuecol.GetComponent<Text> ().text = record [2];
						// Any flag other than "0" or "1" leaves the result text as the prefab had
						// it.
						if (record [0] == "0") {
							resultcol.GetComponent<Text> ().text = "Loose";
						}
						if (record [0] == "1") {
							resultcol.GetComponent<Text> ().text = "Win";
						}
					}
				}
				if (words.Length >= 2)
				{
					// The first record is written onto the prefab object itself, and only after
					// the clones above were made, so none of those clones carry it.
					string[] record = words [1].Split ('|');
					GameObject namecol = prefabButton.transform.GetChild (2).gameObject;
					GameObject valuecol = prefabButton.transform.GetChild (0).gameObject;
					GameObject resultcol = prefabButton.transform.GetChild (1).gameObject;
					namecol.GetComponent<Text> ().text = record [1];
					valuecol.GetComponent<Text> ().text = record [2];
					if(record[0]=="0")
					{
						resultcol.GetComponent<Text> ().text = "Loose";
					}
					if (record [0] == "1") {
						resultcol.GetComponent<Text> ().text = "Win";
					}
				}
			}
		}
	}
	public void back()
	{
		SceneManager.LoadScene ("game_history");
	}
	public void cross_pop()
	{
		pop.SetActive (false);
		SceneManager.LoadScene ("game_history");
	}
}
