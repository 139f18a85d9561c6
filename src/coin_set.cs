/*
 * Lets the player step a coin amount through 50, 100, 200, 300, 400 and 500 with plus and minus
 * buttons, writing each new value to player_status.coin and to the coin label.
 */
using UnityEngine;
using UnityEngine.UI;

public class coin_set : MonoBehaviour
{
    /// <summary>
    /// Starts at 50, which Start also publishes; plus and minus only move it between the six listed
    /// steps.
    /// </summary>
    private int coin_number = 50;
    public Text coin;

    // Start is called before the first frame update
    void Start()
    {
        player_status.coin = coin_number;
        coin.text = coin_number.ToString();
    }

    public void plus()
    {
        // The tests run from the top step down, so one press moves exactly one step. At 50 only
        // the last test matches and gives 100; in rising order, 50 would cascade all the way to
        // 500. At 500 nothing matches and the value stays.
        if(coin_number == 400)
        {
            coin_number = 500;
        }
        if (coin_number == 300)
        {
            coin_number = 400;
        }
        if (coin_number == 200)
        {
            coin_number = 300;
        }
        if (coin_number == 100)
        {
            coin_number = 200;
        }
        if (coin_number == 50)
        {
            coin_number = 100;
        }

        player_status.coin = coin_number;
        coin.text = coin_number.ToString();
    }

    public void minus()
    {
        // At 50 nothing changes and nothing is rewritten. Here the tests run upward, so 200
        // becomes 100 and stops instead of falling on to 50.
        if (coin_number > 50)
        {
            if (coin_number == 100)
            {
                coin_number = 50;
            }
            if (coin_number == 200)
            {
                coin_number = 100;
            }
            if (coin_number == 300)
            {
                coin_number = 200;
            }
            if (coin_number == 400)
            {
                coin_number = 300;
            }
            if (coin_number == 500)
            {
                coin_number = 400;
            }

            player_status.coin = coin_number;
            coin.text = coin_number.ToString();
        }
    }
}
