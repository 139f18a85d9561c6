/*
 * Menu button handlers that switch scenes: three open the two-player, four-player and tournament
 * history scenes, and one returns to the prize_open scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class game_history_sc : MonoBehaviour {

    public void two_player_his()
    {
        SceneManager.LoadScene("game_hist_2player");
    }
    public void four_player_his()
    {
        SceneManager.LoadScene("game_hist_4players");
    }
    public void tournament_his()
    {
        SceneManager.LoadScene("game_hist_tournament");
    }
    public void back()
    {
        SceneManager.LoadScene("prize_open");
    }
}
