/*
 * Shows the stored profile and saves edits to it. Start fills the fields from PlayerPrefs; save
 * checks for empty fields and then runs uploading, which posts name, email, phone and password to
 * the update endpoint. A reply whose part after ':' is "1" stores the new name and email in
 * player_data and PlayerPrefs and loads prize_open. Any other reply shows a failure popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class user : MonoBehaviour
{

    private string url = btn_script.base_url + "application/update_user.php";
    private string ret;
    public Text id, number, code;

    public InputField nameim, email;

    public GameObject loading, pop;

    public Text pop_text;

    void Start()
    {
        pop.SetActive(false);
        loading.SetActive(false);
        nameim.text = PlayerPrefs.GetString("player_name");
        // GetString returns an empty string when the key is missing, so a profile with no stored
        // email also shows the placeholder.
        if (PlayerPrefs.GetString("email") == "")
        {
            email.text = "Email (None)";
        }
        else
        {
            email.text = PlayerPrefs.GetString("email");
        }

        id.text = PlayerPrefs.GetString("player_id");
        number.text = PlayerPrefs.GetString("mobile");
        code.text = PlayerPrefs.GetString("reffer_id");
    }
    public void cross_pop()
    {
        pop.SetActive(false);

    }
    public void back()
    {
        SceneManager.LoadScene("prize_open");
    }
    public void edit()
    {
        // Only the name field is unlocked; this method leaves the email field's readOnly state
        // unchanged.
        nameim.readOnly = false;
    }
    public void save()
    {
        // The placeholder text counts as non-empty, so a profile without an email still passes
        // this check.
        if (nameim.text == "" || email.text == "")
        {
            pop.SetActive(true);
            pop_text.text = "All Fields are Required";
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
        form.AddField("username", nameim.text);
        string mail = email.text == "Email (None)" ? "" : email.text;   // the placeholder Start shows is no email
        form.AddField("email", mail);
        form.AddField("phone", PlayerPrefs.GetString("mobile"));
        form.AddField("password", PlayerPrefs.GetString("password"));
        UnityWebRequest www = UnityWebRequest.Post(url, form);

        yield return www.SendWebRequest();

        // Requiring a ':' in the body means Split returns a second part to test below.
        if (www.isNetworkError || www.isHttpError || !www.downloadHandler.text.Contains(":"))
        {
            loading.SetActive(false);
            pop.SetActive(true);
            pop_text.text = "Check Your Internet Connection";
        }
        else
        {
            ret = www.downloadHandler.text;
            string[] data = ret.Split(':');
            Debug.Log(data[0]);

            // Only the text after the first ':' decides the outcome; "0" and any value other than
            // "1" show the same failure message.
            if (data[1] == "0")
            {
                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text = "Failed: Try again later";
            }
            else if (data[1] == "1")
            {
                player_data.player_name = nameim.text;
                player_data.email = mail;


                PlayerPrefs.SetString("player_name", nameim.text);
                PlayerPrefs.SetString("email", mail);

                // Loading is not turned off on this path because the scene is replaced.
                SceneManager.LoadScene("prize_open");

            }
            else
            {
                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text = "Failed: Try again later";
            }
        }
    }
}
