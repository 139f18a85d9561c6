/*
 * Runs the help screen, where the user picks one of six issues and sends it with a mobile number
 * or email. Each issue button ticks its own entry in tik and fills msg with the matching stored
 * text, except issue6, which shows msgg instead. Submit validates and starts uploading, which
 * posts the message and uses croos_pop_st to record whether closing the popup should leave the
 * scene. Exits go to first_page when help_login is 1 and to prize_open otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class login_help : MonoBehaviour
{

    public GameObject loading;
    public GameObject pop;
    public GameObject msgg;
    public Text pop_text;
    public Text f1, f2, f3, f4, f5;

   string url =btn_script.base_url+"application/msg_feedback.php"; 
    
    public InputField mobile;
    public InputField email;
    public InputField msg;
    string ret;
    /// <summary>
    /// True only after a request has finished, so a validation popup closes in place while a result
    /// popup also leaves the scene.
    /// </summary>
    bool croos_pop_st;
    /// <summary>
    /// Tick marks for the six issues; issue1 to issue6 use entries 0 to 5, so the array needs at
    /// least six elements.
    /// </summary>
    public GameObject[] tik;
    private int issueNumber;
    // Start is called before the first frame update
    void Start()
    {
        pop.SetActive(false);

        loading.SetActive(false);
        croos_pop_st = false; 

        msgg.SetActive(false); 
        // The labels for issues 1 to 5 show the same player_data texts that the issue buttons
        // later copy into msg.
        f1.text = player_data.f1; f2.text = player_data.f2; f3.text = player_data.f3; f4.text = player_data.f4;
        f5.text = player_data.f5; 


    }

    public void back()
    {
        if (player_data.help_login == 1)
        {
            SceneManager.LoadScene("first_page");
        }
        else
        {
            SceneManager.LoadScene("prize_open");
        }
        
    }

    public void cross_pop()
    {
        pop.SetActive(false);

        if(croos_pop_st == true)
        {
            if (player_data.help_login == 1)
            {
                SceneManager.LoadScene("first_page");
            }
            else
            {
                SceneManager.LoadScene("prize_open");
            }
        }
        
    }

    /// <summary>
    /// Ticks entry 0, clears the other five, hides msgg and puts the first stored text into msg.
    /// issue2 to issue5 follow the same pattern with their own index and text.
    /// </summary>
    public void issue1()
    {

        issueNumber = 1;
       
                tik[0].SetActive(true);
                tik[1].SetActive(false);
                tik[2].SetActive(false);
                tik[3].SetActive(false);
                tik[4].SetActive(false);
                tik[5].SetActive(false);

        msgg.SetActive(false); 
        msg.text = player_data.f1 ;
   

    }

    public void issue2()
    {
        issueNumber = 2;

                tik[0].SetActive(false);
                tik[1].SetActive(true);
                tik[2].SetActive(false);
                tik[3].SetActive(false);
                tik[4].SetActive(false);
                tik[5].SetActive(false);

        msgg.SetActive(false); 

        msg.text = player_data.f2;

    }

    public void issue3()
    {
        issueNumber = 3;

                tik[0].SetActive(false);
                tik[1].SetActive(false);
                tik[2].SetActive(true);
                tik[3].SetActive(false);
                tik[4].SetActive(false);
                tik[5].SetActive(false);

        msgg.SetActive(false); 

        msg.text = player_data.f3;

    }

    public void issue4()
    {
        issueNumber = 4;

                tik[0].SetActive(false);
                tik[1].SetActive(false);
                tik[2].SetActive(false);
                tik[3].SetActive(true);
                tik[4].SetActive(false);
                tik[5].SetActive(false);

        msgg.SetActive(false); 

        msg.text = player_data.f4;

    }

    public void issue5()
    {
        issueNumber = 5;

                tik[0].SetActive(false);
                tik[1].SetActive(false);
                tik[2].SetActive(false);
                tik[3].SetActive(false);
                tik[4].SetActive(true);
                tik[5].SetActive(false);

        msgg.SetActive(false); 

        msg.text = player_data.f5;

    }

    /// <summary>
    /// Unlike the other issue buttons, this one leaves msg untouched and shows msgg, so the text
    /// sent is whatever msg already holds, such as the text of an issue picked earlier.
    /// </summary>
    public void issue6()
    {
        issueNumber = 6;

                tik[0].SetActive(false);
                tik[1].SetActive(false);
                tik[2].SetActive(false);
                tik[3].SetActive(false);
                tik[4].SetActive(false);
                tik[5].SetActive(true);

        msgg.SetActive(true); 

    }

    public void Submit()
    {

        // One contact field is enough; the request goes ahead if either mobile or email is filled.
        if (mobile.text == "" && email.text=="")
        {
            pop.SetActive(true);
            pop_text.text = "Enter Mobile or Email";
            croos_pop_st = false;
            return;

        }

        // An empty msg means no issue was picked and nothing was typed, so no request is sent.
        if(msg.text == "")
        {
            pop.SetActive(true);
            pop_text.text = "Select Your Message";
            croos_pop_st = false;
            return;
        }


        StartCoroutine(uploading());
        
    }

   
    IEnumerator uploading()
    {
        
        loading.SetActive(true);
        WWWForm form1 = new WWWForm();
        form1.AddField("phone", mobile.text);
        

        form1.AddField("email", email.text);
        form1.AddField("msg", msg.text);

        // The from field is "login" or "help" to match where back leads, based on the same
        // help_login flag.
        if (player_data.help_login == 1)
        {

            form1.AddField("from", "login");

        }
        else
        {
            form1.AddField("from", "help");
        }
        

        using UnityWebRequest www = UnityWebRequest.Post(url, form1);
        yield return www.SendWebRequest();

        if (www.isNetworkError || www.isHttpError || !www.downloadHandler.text.Contains("*"))
        {
            loading.SetActive(false);
            pop.SetActive(true);
            pop_text.text = "Check Your Internet Connection";
            croos_pop_st = true;
        }
        else 
        {
            ret = www.downloadHandler.text;
            string[] ret_array = ret.Split('*');
            // A reply of "0" at index 1 shows the same message as a network failure, and both set
            // croos_pop_st so closing the popup leaves the scene.
            if (ret_array[1] == "0")
            {

                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text = "Check Your Internet Connection";
                croos_pop_st = true;

            }

            else
            {
                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text = "Your Message Submit Successfully";
                croos_pop_st = true;


            }
            
        }

    }

    

}
