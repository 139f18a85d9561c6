/*
 * Shows dice objects by player count at scene start: two players get b2 and b4 only, four players
 * get all four, and any other count leaves them unchanged.
 */
using UnityEngine;

public class Dice_show : MonoBehaviour
{
    public GameObject b1, b2, b3, b4;
    // Start is called before the first frame update
    void Start()
    {
        if (player_status.num_of_player == 2)
        {
            b1.SetActive(false);
            b2.SetActive(true);
            b3.SetActive(false);
            b4.SetActive(true);
        }
        if (player_status.num_of_player == 4)
        {
            b1.SetActive(true);
            b2.SetActive(true);
            b3.SetActive(true);
            b4.SetActive(true);
        }
    }
}
