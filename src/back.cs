/*
 * Button handlers for navigation: each one loads a scene by name with SceneManager.LoadScene,
 * which replaces the current scene, so the names must match scenes included in the build.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class back : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void back_2_main()
    {
        SceneManager.LoadScene("first_page");
    }
    public void back_2_free_open()
    {
        SceneManager.LoadScene("prize_open");
    }
    public void back_2_prize_open()
    {
        SceneManager.LoadScene("prize_open");
    }
    public void back_2_tournament()
    {
        SceneManager.LoadScene("tournament");
    }
    public void pkt_open()
    {
        SceneManager.LoadScene("pkt");
    }
    public void help_btn()
    {
        // Clears player_data.help_login before the help scene loads, so that scene reads 0 from
        // it.
        player_data.help_login = 0;
        SceneManager.LoadScene("help_login");
    }
    

    
}
