/*
 * Chooses which of a group's labels, such as "r1", is moved, then calls that group's script after
 * one second. Each of the four pot_chooseN methods walks priority levels 1 to 7 over the first
 * pot_number labels in pot_list and tests the matching parent_pot value with the predicates below.
 * The levels are: landing on another group's value, crossing a per-group threshold, reaching
 * exactly 57, leaving -1 with a 6, landing on one of eight listed values, currently being off
 * those values, and finally a random pick. The chosen label is left in the static pot_final, and a
 * coroutine then calls move_bot on the red_pot, green_pot, yellow_pot or Blue_pot found in Start.
 * pvt_move skips the search and sets the label directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class pot_control : MonoBehaviour
{
    /// <summary>
    /// Only the first pot_number entries are read, so pot_number must not exceed 4 or the lookup
    /// throws.
    /// </summary>
    public static string[] pot_list = new string[4];
    /// <summary>
    /// Reset to "none" at the start of each search; any other value ends the priority loop.
    /// </summary>
    public static string pot_final = "none";
    /// <summary>
    /// When this is 0, no inner loop runs, pot_final stays "none", and the move coroutine still
    /// starts.
    /// </summary>
    public static int pot_number;
    /// <summary>
    /// Each of these is looked up once in Start with FindObjectOfType and stays null if no such
    /// object exists; the matching coroutine dereferences it when it calls move_bot.
    /// </summary>
    private Blue_pot blue_Pot;
    private red_pot red_Pot;
    private yellow_pot yellow_Pot;
    private green_pot green_Pot;
    // Start is called before the first frame update
    void Start()
    {
        red_Pot = FindObjectOfType<red_pot>();
        blue_Pot = FindObjectOfType<Blue_pot>();
        yellow_Pot = FindObjectOfType<yellow_pot>();
        green_Pot = FindObjectOfType<green_pot>();
    }

    /// <summary>
    /// Searches the r labels, r1 to r4, and ends in move_red. The outer i is the priority level and
    /// the inner j the candidate, so a candidate passing a lower level beats any candidate at a
    /// higher one. Example with nmber_of_step 6, pot_list {"r2", "r4"}, r2 = -1, r4 = 20 and no
    /// other group's value at 5 or 26: levels 1 to 3 fail, and at level 4 pot_start(-1) is true, so
    /// pot_final becomes "r2".
    /// </summary>
    public void pot_choose1()
    {
        pot_final = "none";
        // Levels: 1 pot_cut, 2 pot_safe_path_r, 3 pot_home, 4 pot_start, 5 pot_safe, 6 pot_unsafe,
        // 7 random pick.
        for (int i = 1; i <= 7; i++)
        {

            for (int j = 0; j < pot_number; j++)
            {
                // Each if block serves one label. An entry holding another group's label never
                // matches here and can be chosen only by the level 7 random pick.
                if (pot_list[j] == "r1")
                {
                    // Each predicate in the chain is evaluated before its i test, so on every
                    // level the earlier predicates run again. They only read parent_pot, and only
                    // the predicate paired with the current i can select a label.
                    if (pot_cut(parent_pot.r1, 1) && i == 1)
                    {
                        pot_final = pot_list[j];
                        break;
                    }
                    else if (pot_safe_path_r(parent_pot.r1) && i == 2)
                    {
                        pot_final = pot_list[j];
                        break;
                    }
                    else if (pot_home(parent_pot.r1) && i == 3)
                    {
                        pot_final = pot_list[j];
                        break;
                    }
                    else if (pot_start(parent_pot.r1) && i == 4)
                    {
                        pot_final = pot_list[j];
                        break;
                    }
                    else if (pot_safe(parent_pot.r1) && i == 5)
                    {
                        pot_final = pot_list[j];
                        break;
                    }
                    else if (pot_unsafe(parent_pot.r1) && i == 6)
                    {
                        pot_final = pot_list[j];
                        break;
                    }

                }
                if (pot_list[j] == "r2")
                {
                    if (pot_cut(parent_pot.r2, 1) && i == 1)
                    {
                        pot_final = pot_list[j];
                        break;
                    }
                    else if (pot_safe_path_r(parent_pot.r2) && i == 2)
                    {
                        pot_final = pot_list[j];
                        break;
                    }
                    else if (pot_home(parent_pot.r2) && i == 3)
                    {
                        pot_final = pot_list[j];
                        break;
                    }
                    else if (pot_start(parent_pot.r2) && i == 4)
                    {
                        pot_final = pot_list[j];
                        break;
                    }
                    else if (pot_safe(parent_pot.r2) && i == 5)
                    {
                        pot_final = pot_list[j];
                        break;
                    }
                    else if (pot_unsafe(parent_pot.r2) && i == 6)
                    {
                        pot_final = pot_list[j];
                        break;
                    }

                }
                if (pot_list[j] == "r3")
                {
                    if (pot_cut(parent_pot.r3, 1) && i == 1)
                    {
                        pot_final = pot_list[j];
                        break;
                    }
                    else if (pot_safe_path_r(parent_pot.r3) && i == 2)
                    {
                        pot_final = pot_list[j];
                        break;
                    }
                    else if (pot_home(parent_pot.r3) && i == 3)
                    {
                        pot_final = pot_list[j];
                        break;
                    }
                    else if (pot_start(parent_pot.r3) && i == 4)
                    {
                        pot_final = pot_list[j];
                        break;
                    }
                    else if (pot_safe(parent_pot.r3) && i == 5)
                    {
                        pot_final = pot_list[j];
                        break;
                    }
                    else if (pot_unsafe(parent_pot.r3) && i == 6)
                    {
                        pot_final = pot_list[j];
                        break;
                    }

                }
                if (pot_list[j] == "r4")
                {
                    if (pot_cut(parent_pot.r4, 1) && i == 1)
                    {
                        pot_final = pot_list[j];
                        break;
                    }
                    else if (pot_safe_path_r(parent_pot.r4) && i == 2)
                    {
                        pot_final = pot_list[j];
                        break;
                    }
                    else if (pot_home(parent_pot.r4) && i == 3)
                    {
                        pot_final = pot_list[j];
                        break;
                    }
                    else if (pot_start(parent_pot.r4) && i == 4)
                    {
                        pot_final = pot_list[j];
                        break;
                    }
                    else if (pot_safe(parent_pot.r4) && i == 5)
                    {
                        pot_final = pot_list[j];
                        break;
                    }
                    else if (pot_unsafe(parent_pot.r4) && i == 6)
                    {
                        pot_final = pot_list[j];
                        break;
                    }

                }
                // Level 7 reassigns pot_final once per candidate, so the last of pot_number draws
                // wins. Range(0, pot_number) returns 0 to pot_number - 1, so any entry can be
                // picked.
                if (i == 7)
                {
                    pot_final = pot_list[Random.Range(0, pot_number)];
                }

            }
            // The inner break leaves only the j loop; this check ends the level loop once a label
            // is set.
            if (pot_final != "none")
            {
                Debug.Log(i + "::" + pot_final);
                break;
            }


        }
      
        // Starts even when pot_final is still "none".
        StartCoroutine(move_red());
    }
    /// <summary>
    /// Sets the label directly, with no priority search, and always goes to the green group's
    /// move_bot after one second.
    /// </summary>
    public void pvt_move(string pot)
    {
        
        pot_final = pot;
        StartCoroutine(move_green());
    }

        /// <summary>
        /// The same search for labels g1 to g4, using group number 2 and ending in move_green;
        /// unlike pot_choose1 it writes no log line.
        /// </summary>
        public void pot_choose2()
        {
            pot_final = "none";
            // The levels match pot_choose1, with pot_safe_path_g at level 2.
            for (int i = 1; i <= 7; i++)
            {

                for (int j = 0; j < pot_number; j++)
                {
                    // Example at level 2: g1 = 22 with a step of 3 passes pot_safe_path_g, so if
                    // no candidate passed level 1 and no earlier entry passes level 2, pot_final
                    // becomes "g1".
                    if (pot_list[j] == "g1")
                    {
                        if (pot_cut(parent_pot.g1, 2) && i == 1)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_safe_path_g(parent_pot.g1) && i == 2)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_home(parent_pot.g1) && i == 3)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_start(parent_pot.g1) && i == 4)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_safe(parent_pot.g1) && i == 5)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_unsafe(parent_pot.g1) && i == 6)
                        {
                            pot_final = pot_list[j];
                            break;
                        }

                    }
                    if (pot_list[j] == "g2")
                    {
                        if (pot_cut(parent_pot.g2, 2) && i == 1)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_safe_path_g(parent_pot.g2) && i == 2)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_home(parent_pot.g2) && i == 3)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_start(parent_pot.g2) && i == 4)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_safe(parent_pot.g2) && i == 5)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_unsafe(parent_pot.g2) && i == 6)
                        {
                            pot_final = pot_list[j];
                            break;
                        }

                    }
                    if (pot_list[j] == "g3")
                    {
                        if (pot_cut(parent_pot.g3, 2) && i == 1)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_safe_path_g(parent_pot.g3) && i == 2)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_home(parent_pot.g3) && i == 3)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_start(parent_pot.g3) && i == 4)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_safe(parent_pot.g3) && i == 5)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_unsafe(parent_pot.g3) && i == 6)
                        {
                            pot_final = pot_list[j];
                            break;
                        }

                    }
                    if (pot_list[j] == "g4")
                    {
                        if (pot_cut(parent_pot.g4, 2) && i == 1)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_safe_path_g(parent_pot.g4) && i == 2)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_home(parent_pot.g4) && i == 3)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_start(parent_pot.g4) && i == 4)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_safe(parent_pot.g4) && i == 5)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_unsafe(parent_pot.g4) && i == 6)
                         {
                            pot_final = pot_list[j];
                            break;
                        }

                    }
                    if (i == 7)
                    {
                        pot_final = pot_list[Random.Range(0, pot_number)];
                    }

                }
                // Ends the level loop as in pot_choose1, without logging.
                if (pot_final != "none")
                {
                    break;
                }

            }
            // move_green is started even if no label was chosen.
            StartCoroutine(move_green());

        }

        /// <summary>
        /// The same search for labels y1 to y4, using group number 3 and pot_safe_path_y and ending
        /// in move_yellow, with no log line.
        /// </summary>
        public void pot_choose3()
        {
            pot_final = "none";
            for (int i =1; i <= 7; i++)
            {
                for (int j = 0; j < pot_number; j++)
                {
                    if (pot_list[j] == "y1")
                    {
                        if (pot_cut(parent_pot.y1, 3) && i == 1)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_safe_path_y(parent_pot.y1) && i == 2)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_home(parent_pot.y1) && i == 3)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_start(parent_pot.y1) && i == 4)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_safe(parent_pot.y1) && i == 5)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_unsafe(parent_pot.y1) && i == 6)
                        {
                            pot_final = pot_list[j];
                            break;
                        }

                    }
                    if (pot_list[j] == "y2")
                    {
                        if (pot_cut(parent_pot.y2, 3) && i == 1)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_safe_path_y(parent_pot.y2) && i == 2)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_home(parent_pot.y2) && i == 3)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_start(parent_pot.y2) && i == 4)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_safe(parent_pot.y2) && i == 5)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_unsafe(parent_pot.y2) && i == 6)
                        {
                            pot_final = pot_list[j];
                            break;
                        }

                    }
                    if (pot_list[j] == "y3")
                    {
                        // Example: y3 = 53 with a step of 4 reaches 57 and is chosen at level 3 if
                        // no candidate passed level 1 or 2 and no earlier entry passes level 3.
                        if (pot_cut(parent_pot.y3, 3) && i == 1)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_safe_path_y(parent_pot.y3) && i == 2)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_home(parent_pot.y3) && i == 3)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_start(parent_pot.y3) && i == 4)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_safe(parent_pot.y3) && i == 5)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_unsafe(parent_pot.y3) && i == 6)
                        {
                            pot_final = pot_list[j];
                            break;
                        }

                    }
                    if (pot_list[j] == "y4")
                    {
                        if (pot_cut(parent_pot.y4, 3) && i == 1)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_safe_path_y(parent_pot.y4) && i == 2)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_home(parent_pot.y4) && i == 3)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_start(parent_pot.y4) && i == 4)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_safe(parent_pot.y4) && i == 5)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_unsafe(parent_pot.y4) && i == 6)
                        {
                            pot_final = pot_list[j];
                            break;
                        }

                    }
                    if (i == 7)
                    {
                        pot_final = pot_list[Random.Range(0, pot_number)];
                    }
                }
                if (pot_final != "none")
                {
                    break;
                }

            }
            StartCoroutine(move_yellow());

        }

        /// <summary>
        /// The same search for labels b1 to b4, using group number 4 and pot_safe_path_b and ending
        /// in move_blue; like pot_choose1 it logs the winning level and label.
        /// </summary>
        public void pot_choose4()
        {
            pot_final = "none";
            for (int i = 1; i <= 7; i++)
            {

            for (int j = 0; j < pot_number; j++)
                {
                    // Example with pot_list {"b1"}, b1 = 30, a step of 2 and no other group's
                    // value at 32. Levels 2 to 5 fail because 32 is below 51, is not 57, is not
                    // from -1 and is not among the eight values. Level 6 then passes because 30 is
                    // not among the eight values either, so pot_final becomes "b1".
                    if (pot_list[j] == "b1")
                    {
                        if (pot_cut(parent_pot.b1, 4) && i == 1)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_safe_path_b(parent_pot.b1) && i == 2)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_home(parent_pot.b1) && i == 3)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_start(parent_pot.b1) && i == 4)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_safe(parent_pot.b1) && i == 5)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_unsafe(parent_pot.b1) && i == 6)
                        {
                            pot_final = pot_list[j];
                            break;
                        }

                    }
                    if (pot_list[j] == "b2")
                    {
                        if (pot_cut(parent_pot.b2, 4) && i == 1)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_safe_path_b(parent_pot.b2) && i == 2)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_home(parent_pot.b2) && i == 3)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_start(parent_pot.b2) && i == 4)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_safe(parent_pot.b2) && i == 5)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_unsafe(parent_pot.b2) && i == 6)
                        {
                            pot_final = pot_list[j];
                            break;
                        }

                    }
                    if (pot_list[j] == "b3")
                    {
                        if (pot_cut(parent_pot.b3, 4) && i == 1)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_safe_path_b(parent_pot.b3) && i == 2)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_home(parent_pot.b3) && i == 3)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_start(parent_pot.b3) && i == 4)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_safe(parent_pot.b3) && i == 5)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_unsafe(parent_pot.b3) && i == 6)
                        {
                            pot_final = pot_list[j];
                            break;
                        }

                    }
                    if (pot_list[j] == "b4")
                    {
                        if (pot_cut(parent_pot.b4, 4) && i == 1)
                        {
                            pot_final = pot_list[j];
                            break;
                        }
                        else if (pot_safe_path_b(parent_pot.b4) && i == 2)
                        {
                            pot_final = pot_list[j];
                             break;
                        }
                        else if (pot_home(parent_pot.b4) && i == 3)
                        {
                            pot_final = pot_list[j];
                             break;
                        }
                        else if (pot_start(parent_pot.b4) && i == 4)
                        {
                            pot_final = pot_list[j];
                             break;
                        }
                        else if (pot_safe(parent_pot.b4) && i == 5)
                        {
                            pot_final = pot_list[j];
                             break;
                        }
                        else if (pot_unsafe(parent_pot.b4) && i == 6)
                        {
                            pot_final = pot_list[j];
                             break;
                        }

                    }
                    if (i == 7)
                    {
                        pot_final = pot_list[Random.Range(0, pot_number)];
                    }

                }
                if (pot_final != "none")
                {
                    // Logged as level::label, for example 4::b2.
                    Debug.Log(i + "::" + pot_final);
                    break;
                }

            }
            StartCoroutine(move_blue());
        }

        /// <summary>
        /// Waits one second of scaled game time before calling move_bot. Coroutines stop if this
        /// GameObject is deactivated or destroyed, and move_bot is then not called.
        /// </summary>
        IEnumerator move_red()
        {
            yield return new WaitForSeconds(1);
            red_Pot.move_bot();
        }
        /// <summary>
        /// Paired with pot_choose4.
        /// </summary>
        IEnumerator move_blue()
        {
            yield return new WaitForSeconds(1);
            blue_Pot.move_bot();
        }
        /// <summary>
        /// Paired with pot_choose3.
        /// </summary>
        IEnumerator move_yellow()
        {
            yield return new WaitForSeconds(1);
            yellow_Pot.move_bot();
        }
        /// <summary>
        /// Used by pot_choose2 and pvt_move.
        /// </summary>
        IEnumerator move_green()
        {
            yield return new WaitForSeconds(1);
            green_Pot.move_bot();
        }

        /// <summary>
        /// Unlike the pot_cut of dice_controll, this has no random draw: it returns true when x
        /// plus nmber_of_step equals any value of the three other groups. Here pot_number is the
        /// parameter, which hides the static field of the same name. Example: x = 20, a step of 4
        /// and g3 = 24 give true for group 1.
        /// </summary>
        public bool pot_cut(int x, int pot_number)
        {
            // The sum is compared unwrapped, so 50 plus 4 is looked up as 54.
            x += parent_pot.nmber_of_step;   
            // Group 1 checks b, g and y; group 2 checks b, r and y; group 3 checks b, g and r;
            // group 4 checks r, g and y, so a group's own values are never compared.
            if (pot_number == 1)
            {
            if (x == parent_pot.b1) { return true; }
            else if (x == parent_pot.b2) { return true; }
            else if (x == parent_pot.b3) { return true; }
            else if (x == parent_pot.b4) { return true; }

            else if (x == parent_pot.g1) { return true; }
            else if (x == parent_pot.g2) { return true; }
            else if (x == parent_pot.g3) { return true; }
            else if (x == parent_pot.g4) { return true; }

            else if (x == parent_pot.y1) { return true; }
            else if (x == parent_pot.y2) { return true; }
            else if (x == parent_pot.y3) { return true; }
            else if (x == parent_pot.y4) { return true; }

        }
        else if (pot_number == 2)
        {
            if (x == parent_pot.b1) { return true; }
            else if (x == parent_pot.b2) { return true; }
            else if (x == parent_pot.b3) { return true; }
            else if (x == parent_pot.b4) { return true; }

            else if (x == parent_pot.r1) { return true; }
            else if (x == parent_pot.r2) { return true; }
            else if (x == parent_pot.r3) { return true; }
            else if (x == parent_pot.r4) { return true; }

            else if (x == parent_pot.y1) { return true; }
            else if (x == parent_pot.y2) { return true; }
            else if (x == parent_pot.y3) { return true; }
            else if (x == parent_pot.y4) { return true; }
        }
        else if (pot_number == 3)
        {
            if (x == parent_pot.b1) { return true; }
            else if (x == parent_pot.b2) { return true; }
            else if (x == parent_pot.b3) { return true; }
            else if (x == parent_pot.b4) { return true; }

            else if (x == parent_pot.g1) { return true; }
            else if (x == parent_pot.g2) { return true; }
            else if (x == parent_pot.g3) { return true; }
            else if (x == parent_pot.g4) { return true; }

            else if (x == parent_pot.r1) { return true; }
            else if (x == parent_pot.r2) { return true; }
            else if (x == parent_pot.r3) { return true; }
            else if (x == parent_pot.r4) { return true; }
        }
        else if (pot_number == 4)
        {
            if (x == parent_pot.r1) { return true; }
            else if (x == parent_pot.r2) { return true; }
            else if (x == parent_pot.r3) { return true; }
            else if (x == parent_pot.r4) { return true; }

            else if (x == parent_pot.g1) { return true; }
            else if (x == parent_pot.g2) { return true; }
            else if (x == parent_pot.g3) { return true; }
            else if (x == parent_pot.g4) { return true; }

            else if (x == parent_pot.y1) { return true; }
            else if (x == parent_pot.y2) { return true; }
            else if (x == parent_pot.y3) { return true; }
            else if (x == parent_pot.y4) { return true; }
        }
        // Reached when nothing matches or when pot_number is outside 1 to 4.
        return false;
    }

    /// <summary>
    /// True only for an exact landing: 53 with a step of 4 gives 57, while 55 with a step of 4
    /// gives 59 and false.
    /// </summary>
    public bool pot_home(int x)
    {
        x += parent_pot.nmber_of_step;
        if (x == 57)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Only a value of -1 with a step of exactly 6 qualifies; no step is added.
    /// </summary>
    public bool pot_start(int x)
    {
        if(x == -1 && parent_pot.nmber_of_step == 6)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Tests the value after the step against the eight listed values that check in dice_controll
    /// skips; 5 plus 3 gives 8, so true.
    /// </summary>
    public bool pot_safe(int x)
    {
        x += parent_pot.nmber_of_step;
    switch (x)
    {
        case 0:
        case 8:
        case 13:
        case 21:
        case 26:
        case 34:
        case 39:
        case 47:
            return true;
        default:
            return false;
    } 
    }
    /// <summary>
    /// True when x starts below 11 and the step carries it to 12 or more: 9 plus 3 gives 12, so
    /// true, while 11 fails the start test whatever the step. A start of -1 passes the first test
    /// but reaches at most 5.
    /// </summary>
    public bool pot_safe_path_r(int x)
    {
        if(x < 11)
        {
            x += parent_pot.nmber_of_step;
            if (x >= 12)
            {
                return true;

            }
            return false;
        }
        return false;
    }
    /// <summary>
    /// The same rule with 24 and 25: 22 plus 3 gives 25, so true, while 23 plus 1 gives 24, so
    /// false.
    /// </summary>
    public bool pot_safe_path_g(int x)
    {
        if (x < 24)
        {
            x+= parent_pot.nmber_of_step;
            if (x >= 25)
            {
                return true;

            }
            return false;
        }
        return false;
    }
    /// <summary>
    /// The same rule with 37 and 38: 35 plus 3 gives 38, so true.
    /// </summary>
    public bool pot_safe_path_y(int x)
    {
        if (x < 37)
        {
            x += parent_pot.nmber_of_step;
            if (x >= 38)
            {
                return true;
            }
            return false;
        }
        return false;
    }
    /// <summary>
    /// The same rule with 50 and 51: 47 plus 4 gives 51, so true, while 50 itself fails the start
    /// test.
    /// </summary>
    public bool pot_safe_path_b(int x)
    {
        if (x < 50)
        {
            x += parent_pot.nmber_of_step;
            if (x >= 51)
            {
                return true;

            }
            return false;
        }
        return false;
    }
    /// <summary>
    /// Unlike pot_safe, no step is added: this tests where x is now and returns true for any value
    /// not among the eight, including -1.
    /// </summary>
    public bool pot_unsafe(int x)
    {
        switch (x)
        {
            case 0:
            case 8:
            case 13:
            case 21:
            case 26:
            case 34:
            case 39:
            case 47:
            return false;
            default:
            return true;

        }
        }
}
