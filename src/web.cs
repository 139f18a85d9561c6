/*
 * Coin purchase screen: done checks the entered amount against player_data.buy, then builds the
 * request URL in the static url field and calls done on the UniWebView found in the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class web : MonoBehaviour
{

    public static string url;
    public InputField coin;

    private UniWebView webview;
    public GameObject close, pop;
    public Text pop_text, hint;
    void Start()
    {
        pop.SetActive(false);
        webview = FindObjectOfType<UniWebView>();
        close.SetActive(false);
        hint.text = "Minimum buy Coin amount is " + player_data.buy;
    }
    public void back()
    {
        SceneManager.LoadScene("pkt");
    }
    public void cross_pop()
    {
        pop.SetActive(false);
    }
    public void done()
    {
        // The text has to be an integer for int.Parse; an amount below player_data.buy only shows
        // the popup.
        if (int.Parse(coin.text) < player_data.buy)
        {
            pop.SetActive(true);
            pop_text.text = "Minimum Buy Coin Amount is " + player_data.buy;
        }
        else
        {
            close.SetActive(true);
            // user_id joins the local time to the second, the mobile number and
            // player_special_coin with '|', and cc carries the entered amount.
            url = btn_script.base_url + "application/request_coin_test.php?user_id=" + System.DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss") +
                   "|" + player_data.mobile + "|" + player_data.player_special_coin + "&cc=" + coin.text + "&name=" + player_data.player_name + "&mobile=" + player_data.mobile;
            webview.done();
        }
    }
}
