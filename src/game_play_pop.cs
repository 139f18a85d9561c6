/*
 * Fills a popup from player_status with the player count, entry fee, payout and a mode label, then
 * shows it; Start hides it and close_pop hides it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class game_play_pop : MonoBehaviour
{
    public GameObject pop;
    public Text player; 
    public Text fee;
    public Text win;
    public Text mode;

    void Start()
    {
        pop.SetActive(false); 
    }

    public void on_pop()
    {
        player.text = player_status.num_of_player.ToString();
        fee.text = player_status.coin.ToString();
        // Payout is fee times players times 0.9: 10 coins with 4 players gives 36.
        win.text = ((((player_status.coin) * (player_status.num_of_player)) * 0.9f)).ToString();
        // Each check stands alone, so any other game_play_type keeps the mode label's previous
        // text.
        if (player_status.game_play_type=="vspc")
        {
            mode.text = "Free";
        }
        if (player_status.game_play_type == "vsmp")
        {
            mode.text = "Prize";
        }
        if (player_status.game_play_type == "tournament")
        {
            mode.text = "Tournament";
        }
        if (player_status.game_play_type == "pvt")
        {
            mode.text = "Prize";
        }

        pop.SetActive(true); 
    }

    public void close_pop()
    {
        pop.SetActive(false);
    }
}
