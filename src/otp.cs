/*
 * Resets a forgotten password by mobile number. Start draws a six-digit code into the static opt,
 * and send_otp builds an SMS request carrying it, then starts chk, which first checks the number
 * with the server and only then sends the SMS and shows the code field. done_btn compares the
 * typed code with opt and reveals the new-password fields, and chng_pass starts chk1 to post the
 * new password.
 */
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
public class otp : MonoBehaviour
{

    /// <summary>
    /// Static, so the code outlives scene loads and is replaced whenever a Start of this component
    /// runs.
    /// </summary>
    public static int opt;
    /// <summary>
    /// Set by send_otp; chk requests it only after url1 confirms the number, so it must be filled
    /// before chk starts.
    /// </summary>
    string url;
    string url1 = btn_script.base_url + "application/mobile_number.php";
    string url2 = btn_script.base_url + "application/mobile_number_update.php";  
    

    public GameObject loading;
    public GameObject done;
    public GameObject mobile_g;
    public GameObject pop;
    public GameObject invalid_otp;
    public GameObject otp_in;
    public GameObject new_p;
    public GameObject con;
    public GameObject confirm;
    public GameObject submit;
    public GameObject chng_btn;

    public Text pop_text;
    string ret;
    string ret1;

    public InputField mobile;
    public InputField otp_input;
    public InputField new_password;
    public InputField confirm_password;
    // Start is called before the first frame update
    void Start()
    {
        opt = SecureRange(111111, 999999);
        
    }

    /// <summary>
    /// Reads four random bytes as an unsigned value and maps it into min up to max - 1 with a
    /// remainder. For example, 1000000 % 888888 = 111112, giving 111111 + 111112 = 222223; the
    /// result never reaches 999999.
    /// </summary>
    static int SecureRange(int min, int max)
    {
        byte[] bytes = new byte[4];
        using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
        {
            rng.GetBytes(bytes);
        }
        uint value = System.BitConverter.ToUInt32(bytes, 0);
        return min + (int)(value % (uint)(max - min));
    }

    public void send_otp()
    {
      
        if(mobile.text == "")
        {
            pop.SetActive(true);
            pop_text.text = "Enter Mobile Number";

            return;
        }
        
        else
        {

            // The typed number and opt are concatenated into the query here, and chk sends this
            // string unchanged as a GET.
            url = "sms.smsmenow.in/sendsms.jsp?user=YOUR_SMS_USER&password=YOUR_SMS_PASSWORD&senderid=ZELVOR&mobiles="+mobile.text+"&sms=Your+ZELVOR+One+Time+Password(OTP)+is-"+opt+ "+Dont%27t+share+it+with+anyone.";
            Debug.Log("Sending OTP");
            StartCoroutine(chk());

        }
        
    }

    public void back()
    {
        SceneManager.LoadScene("login");
    }

    public void cross_pop()
    {
        pop.SetActive(false);
    }

    IEnumerator chk()
    {
        
        loading.SetActive(true);
        WWWForm form1 = new WWWForm();
        form1.AddField("phone", mobile.text);

        using UnityWebRequest www1 = UnityWebRequest.Post(url1, form1);
        yield return www1.SendWebRequest();

        // Any failure of the number lookup stops here before the SMS is sent; a '*' in the reply
        // also ensures that ret_array[1] exists.
        if (www1.isNetworkError || www1.isHttpError || !www1.downloadHandler.text.Contains("*"))
        {
            loading.SetActive(false);
            pop.SetActive(true);
            pop_text.text = "Check Your Internet Connection";
        }
        else
        {

            ret = www1.downloadHandler.text;
            string[] ret_array = ret.Split('*');

            if (ret_array[1] == "0")
            {


                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text = "Mobile Number not Found";
            }

            else
            {
                using UnityWebRequest www = UnityWebRequest.Get(url);
                // Only network and HTTP errors are tested for the SMS request; on success the code
                // field and done button replace the send button.
                yield return www.SendWebRequest();

                if (www.isNetworkError || www.isHttpError)
                {
                    loading.SetActive(false);
                    pop.SetActive(true);
                    pop_text.text = "Check Your Internet Connection1";
                }
                else
                {
                    loading.SetActive(false);
                    otp_in.SetActive(true);
                    submit.SetActive(false);
                    done.SetActive(true);

                }
            }
        }
    }

    public void done_btn()
    {
        // Compares the decimal text of opt with the input exactly, so any space or extra character
        // around the digits fails.
        if(opt.ToString() == otp_input.text)
        {
            mobile_g.SetActive(false);
            otp_in.SetActive(false);
            new_p.SetActive(true);
            con.SetActive(true);
            done.SetActive(false);
            chng_btn.SetActive(true);
            invalid_otp.SetActive(false);

        }
        else
        {
            invalid_otp.SetActive(true);
        }
    }

    public void chng_pass()
    {
        
        // Both fields must be filled and equal before the update request starts.
        if(new_password.text == "" || confirm_password.text == "")
        {
            pop.SetActive(true);
            pop_text.text = "Enter new Password";
        }
        else if(new_password.text == confirm_password.text)
        {
            StartCoroutine(chk1());
        }
        else
        {
            pop.SetActive(true);
            pop_text.text = "Password not Match";
        }


    }

    public void close()
    {
        SceneManager.LoadScene("login"); 
    }

    IEnumerator chk1()
    {

        loading.SetActive(true);
        WWWForm form1 = new WWWForm();
        // Reuses the mobile field from the lookup step, so whatever it holds now is the number
        // sent with the new password.
        form1.AddField("phone", mobile.text);
        form1.AddField("password", new_password.text);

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
            loading.SetActive(false);

            ret1 = www1.downloadHandler.text;
            string[] ret_array = ret1.Split('*');

            // A "0" reply asks the user to try again; any other reply shows the confirm panel.
            if (ret_array[1] == "0")
            {


                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text = "Try Again";
            }

            else
            {
                
                confirm.SetActive(true);
            }
        }
    }
}
