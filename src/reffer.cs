/*
 * Shows the player's referral code from player_data and links back to the prize scene or to the
 * referral history.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class reffer : MonoBehaviour
{
    public Text code;
    void Start()
    {
        code.text = player_data.reffer_id;
    }

    public void back()
    {
        SceneManager.LoadScene("prize_open");
    }

    public void reffer_his()
    {
        SceneManager.LoadScene("referhistory");

    }
    
}
