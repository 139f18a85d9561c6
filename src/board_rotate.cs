/*
 * Turns the board once at start to match player_status.board_status: 1, 2 and 3 rotate it 90, 180
 * and 270 degrees about Z, while 4 or any other value leaves it as placed.
 */
using UnityEngine;

public class board_rotate : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        if (player_status.board_status == 1)
        {
            gameObject.transform.Rotate(0, 0, 90);
        }
        if (player_status.board_status == 2)
        {
            gameObject.transform.Rotate(0, 0, 180);
        }
        if (player_status.board_status == 3)
        {
            gameObject.transform.Rotate(0, 0, 270);
        }
        if (player_status.board_status == 4)
        {
            gameObject.transform.Rotate(0, 0, 0);
        }
    }
}
