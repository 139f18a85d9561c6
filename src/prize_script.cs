/*
 * Shows the end-screen totals read from PlayerPrefs strings, with special and win coins summed,
 * plus bonus coins and the name, then disconnects from Photon; player loads the user scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Photon.Pun;

public class prize_script : MonoBehaviour
{
    public Text coin, bonus_coin, name_p;
  
    System.DateTime timenow;
    void Start()
    {
        int total_coin = int.Parse(PlayerPrefs.GetString("player_special_coin")) + int.Parse(PlayerPrefs.GetString("player_win_coin"));
        int bonus = int.Parse(PlayerPrefs.GetString("player_bonus_coin"));
        coin.text = total_coin.ToString();
        bonus_coin.text = bonus.ToString();
        name_p.text = PlayerPrefs.GetString("player_name");
        PhotonNetwork.Disconnect();
    }
    public void player()
    {
        SceneManager.LoadScene("user");
    }
}
