/*
 * Works out values from 0 to 6 for one of four groups from values held in static fields of
 * parent_pot. Each public method loads one group's four values into own_path and the other twelve
 * into path, or the four home counts into home, and then searches them. pot_cut looks for another
 * group's value 1 to 6 steps ahead, pot_start and pot_startH draw a value for a group that has
 * values at -1, and home_check and home_check_bot record the exact counts that reach 57. Results
 * go to static fields rather than return values, and Start must run first because it allocates the
 * arrays.
 */
using UnityEngine;

public class dice_controll : MonoBehaviour
{
    /// <summary>
    /// The other three groups' twelve values, in r, g, y, b order with the chosen group skipped;
    /// pot_cut scans them in that order.
    /// </summary>
    private int[] path;

    private int[] own_path;

    /// <summary>
    /// Indexed by group number minus one: hr, hg, hy, hb.
    /// </summary>
    private int[] home;
    /// <summary>
    /// 0 means nothing was found, otherwise 1 to 6. Every check call overwrites it, and pot_cut can
    /// return false yet leave it nonzero.
    /// </summary>
    public static int final_number;

    /// <summary>
    /// One slot per value of the last group filled: the exact count still needed to reach 57 when
    /// that count is below 6, otherwise 0. The array is null until some instance's Start has run.
    /// </summary>
    public static int[] not_number;
    public static int home_number;
    // Start is called before the first frame update
    void Start()
    {

        path = new int[12];
        own_path = new int[4];
        home = new int[4];
        not_number = new int[4];
    }

    /// <summary>
    /// Example: an own value of 10 and another group's value at 14 give final_number 4, and then
    /// true only with chance 2 in 10.
    /// </summary>
    public bool pot_cut(int pot_number)
    {
        path_update(pot_number);
        // If nothing is in reach, the last check call has already reset final_number to 0.
        for (int i = 0; i <= 11; i++)
        {
            check(path[i]);
            if (final_number > 0 && final_number <=6)
            {
                break;
            }
        }
        if (final_number == 0)
        {
            return false;
        }
        else
        {
            // The int overload returns 1 to 10, so only draws of 1 or 2 keep the result.
            int rand = Random.Range(1,11);
            if (rand >= 3)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Only the first value at -1 gets a draw: 6 with chance 2 in 10, otherwise 0. With no value at
    /// -1 there is no draw, and the result is false.
    /// </summary>
    public bool pot_start(int pot_number)
    {
        final_number = 0;
        path_update(pot_number);
        for (int i = 0; i <= 3; i++)
        {
            if (own_path[i] == -1)
            {
                if (Random.Range(1,11) >=3)
                {
                    final_number = 0;
                    break;
                }
                else
                {
                    final_number = 6;
                    break;
                }

            }
        }
        if (final_number == 0)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// The odds depend on how many of the four values are -1. Four give a 6 with chance 4 in 10,
    /// three with chance 1 in 10, and two or one always give a value from 1 to 6. None leaves 0 and
    /// returns false.
    /// </summary>
    public bool pot_startH(int pot_number)
    {
        final_number = 0;
        path_update(pot_number);
        int count = 0;
        for (int i = 0; i <= 3; i++)
        {
            if (own_path[i] == -1)
            {
                count++;
            }
        }
        Debug.Log(count);

        if(count == 4)
        {
            int rand = Random.Range(1, 11);
            if (rand >= 5)
            {
                final_number = 0;
            }
            else
            {
                final_number = 6;       
            }
        }
        else if(count == 3)
        {
            // Only a draw of 1 escapes the zero here.
            int rand = Random.Range(1, 11);
            if (rand >= 2)
            {
                final_number = 0;
                
            }
            else
            {
                final_number = 6;
            }
        }
        else if (count == 2)
        {
             // Range(1, 7) returns 1 to 6 and never 0, so counts of 2 and 1 always return true.
             final_number = Random.Range(1, 7);

        }
        else if (count == 1)
        {
            final_number = Random.Range(1, 7);
        }
        if (final_number == 0)
        {
            return false;
        }
        return true;
    }


    /// <summary>
    /// Numbers 1 to 4 pick the r, g, y or b group for own_path; any other number leaves both arrays
    /// unchanged.
    /// </summary>
    private void path_update(int a)
    {
        if (a == 1)
        {
            own_path[0] = parent_pot.r1;
            own_path[1] = parent_pot.r2;
            own_path[2] = parent_pot.r3;
            own_path[3] = parent_pot.r4;

            path[0] = parent_pot.g1;
            path[1] = parent_pot.g2;
            path[2] = parent_pot.g3;
            path[3] = parent_pot.g4;
            path[4] = parent_pot.y1;
            path[5] = parent_pot.y2;
            path[6] = parent_pot.y3;
            path[7] = parent_pot.y4;
            path[8] = parent_pot.b1;
            path[9] = parent_pot.b2;
            path[10] = parent_pot.b3;
            path[11] = parent_pot.b4;
        }
        if (a == 2)
        {
            own_path[0] = parent_pot.g1;
            own_path[1] = parent_pot.g2;
            own_path[2] = parent_pot.g3;
            own_path[3] = parent_pot.g4;

            path[0] = parent_pot.r1;
            path[1] = parent_pot.r2;
            path[2] = parent_pot.r3;
            path[3] = parent_pot.r4;
            path[4] = parent_pot.y1;
            path[5] = parent_pot.y2;
            path[6] = parent_pot.y3;
            path[7] = parent_pot.y4;
            path[8] = parent_pot.b1;
            path[9] = parent_pot.b2;
            path[10] = parent_pot.b3;
            path[11] = parent_pot.b4;
        }
        if (a == 3)
        {
            own_path[0] = parent_pot.y1;
            own_path[1] = parent_pot.y2;
            own_path[2] = parent_pot.y3;
            own_path[3] = parent_pot.y4;

            path[0] = parent_pot.r1;
            path[1] = parent_pot.r2;
            path[2] = parent_pot.r3;
            path[3] = parent_pot.r4;
            path[4] = parent_pot.g1;
            path[5] = parent_pot.g2;
            path[6] = parent_pot.g3;
            path[7] = parent_pot.g4;
            path[8] = parent_pot.b1;
            path[9] = parent_pot.b2;
            path[10] = parent_pot.b3;
            path[11] = parent_pot.b4;
        }
        if (a == 4)
        {
            own_path[0] = parent_pot.b1;
            own_path[1] = parent_pot.b2;
            own_path[2] = parent_pot.b3;
            own_path[3] = parent_pot.b4;

            path[0] = parent_pot.r1;
            path[1] = parent_pot.r2;
            path[2] = parent_pot.r3;
            path[3] = parent_pot.r4;
            path[4] = parent_pot.g1;
            path[5] = parent_pot.g2;
            path[6] = parent_pot.g3;
            path[7] = parent_pot.g4;
            path[8] = parent_pot.y1;
            path[9] = parent_pot.y2;
            path[10] = parent_pot.y3;
            path[11] = parent_pot.y4;
        }
    }

    /// <summary>
    /// Both i and the own value must lie in 0 to 51. Own values are tried in order, and the first
    /// one that is 1 to 6 behind i wins.
    /// </summary>
    private void check(int i)
    {
        final_number = 0;
        if (i >= 0 && i <= 51)
        {
            // These eight values are skipped; pot_safe and pot_unsafe in pot_control list the same
            // eight.
            if (i != 0 && i != 8 && i != 13 && i != 21 && i != 26 && i != 34 && i != 39 && i != 47)
            {
                for (int j = 0; j <= 3; j++)
                {
                    if (own_path[j] >= 0 && own_path[j] <= 51)
                    {
                        int distance = i - own_path[j];
                        // Wraps a ring of 52 values: own 50 and i = 2 give -48, then 51 - 48 + 1 =
                        // 4.
                        if (distance < 0)
                        {
                            distance = 51 + distance;
                            distance++;
                        }
                        if (distance > 0 && distance <= 6)
                        {
                            final_number = distance;
                            break;
                        }

                    }
                }
            }
        }
    }

    public void home_check(int pot_number,int special_bot_pot_number)
    {
        home_update();
        // At 2 or less a tie clears not_number (2 against 2); above 2 a tie still fills it (3
        // against 3).
        if (home[pot_number-1] <= 2 )
        {
            if(home[pot_number - 1] <= home[special_bot_pot_number - 1])
            {
                not_number[0] = 0;
                not_number[1] = 0;
                not_number[2] = 0;
                not_number[3] = 0;
            }
            else
            {
                path_update(pot_number);
                not_number_store();
            }
        }
        else
        {
            if(home[pot_number - 1] < home[special_bot_pot_number - 1])
            {
                not_number[0] = 0;
                not_number[1] = 0;
                not_number[2] = 0;
                not_number[3] = 0;
            }
            else
            {
                path_update(pot_number);
                not_number_store();
            }
        }
    }

    /// <summary>
    /// Compares hb (home[3]) with the special group's count. With special_bot_pot_number 4 both
    /// sides are equal, so the result is false.
    /// </summary>
    public bool home_check_bot(int special_bot_pot_number)
    {
        home_update();
        if(home[3] > home[special_bot_pot_number-1])
        {
            path_update(special_bot_pot_number);
            number_bot();
            return true;
        }
        return false;
    }

    private void home_update()
    {
        home[0] = parent_pot.hr;
        home[1] = parent_pot.hg;
        home[2] = parent_pot.hy;
        home[3] = parent_pot.hb;
    }
    /// <summary>
    /// Examples: 53 gives 4, 57 gives 0, and -1 gives 58, so 0.
    /// </summary>
    private void not_number_store()
    {
        for(int i =0; i<=3; i++)
        {
            if((57-own_path[i]) < 6)
            {
                not_number[i] = 57 - own_path[i];
            }
            else
            {
                not_number[i] = 0;
            }

        }
    }
    /// <summary>
    /// The first value within 5 of 57 wins. If none qualifies, home_number ends at 0 and one log
    /// line is written per value checked.
    /// </summary>
    private void number_bot()
    {
        for(int i =0; i<=3; i++)
        {
            if ((57 - own_path[i]) < 6)
            {
                home_number = 57 - own_path[i];
                break;
            }
            else
            {
                home_number = 0;
                Debug.Log("home number "+home_number);
            }
        }
    }
}
