/*
 * Moves a yellow pot step by step along common_path, then yellow_path, and finally onto its
 * yellow_home slot, with each walk run as a coroutine. move_step animates the GameObject this
 * component sits on. move_bot first picks one of y10–y40 into the static pot field from
 * pot_control.pot_final and animates that object instead, keeping its progress in t_pos_bot. Both
 * coroutines turn a step count i into a path index in the same way and leave the landing index in
 * ct_pos. Each then writes ct_pos into the matching y1–y4 field, calls pot_bit, applies the safe
 * and move_back.cut bonuses to py, refreshes the layout through same_Postition_Size and ends with
 * clear_steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every branch keyed on gameObject.name or pot.name expects exactly "y1" to "y4", and the 0–3
/// index used for yellow_home and t_pos_bot follows that same order.
/// </summary>
public class yellow_pot : parent_pot
{
    /// <summary>
    /// Path index of the latest step: 0–51 are common_path indices, 52–56 stand for
    /// yellow_path[ct_pos - 52], and values above 56 come only from the home branch.
    /// </summary>
    int ct_pos;
    /// <summary>
    /// Steps taken from the pot's start, which the loops turn into path indices; movestep keeps it
    /// across moves, while movebot overwrites it from t_pos_bot each time.
    /// </summary>
    int t_pos;
    /// <summary>
    /// The y1–y4 value from before the move, kept so the square that was left can be refreshed
    /// after the new one is written.
    /// </summary>
    int p_pos;
    /// <summary>
    /// Per-pot step counts for movebot, indexed 0–3 for y1–y4, because that coroutine moves
    /// whichever object pot points to rather than this component's own GameObject.
    /// </summary>
    int[] t_pos_bot = new int[4];

    public Animator Ay1, Ay2, Ay3, Ay4;
    public GameObject y10, y20, y30, y40;

    /// <summary>
    /// Static, so every yellow_pot instance shares one target; move_bot sets it just before
    /// starting movebot, and a pot_final value other than y1–y4 leaves the previous object in
    /// place.
    /// </summary>
    public static GameObject pot;

    public ParticleSystem home;
    public Text score;
    void Start()
    {
        // Keeps the home particle effect silent until the home branch calls Play.
        home.Stop();
    }
    /// <summary>
    /// time.skip_count[2] and pot_dact_call run even when nmber_of_step is zero; in that case
    /// nothing moves and clear_steps is not called.
    /// </summary>
    public void move_step()
    {
        time.skip_count[2] = 0;
        this.time.pot_dact_call();
        if (nmber_of_step > 0)
        {
            dice1.clear_pot();
            StartCoroutine(movestep());
        }
    }

    /// <summary>
    /// Same entry checks as move_step, but the object to move comes from pot_control.pot_final
    /// instead of this GameObject.
    /// </summary>
    public void move_bot()
    {
        time.skip_count[2] = 0;
        this.time.pot_dact_call();
        if (nmber_of_step > 0)
        {
            dice1.clear_pot();
            if (pot_control.pot_final == "y1") { pot = y10; }
            if (pot_control.pot_final == "y2") { pot = y20; }
            if (pot_control.pot_final == "y3") { pot = y30; }
            if (pot_control.pot_final == "y4") { pot = y40; }
            StartCoroutine(movebot());
        }
    }

    private IEnumerator movestep()
    {
        transform.localScale = new Vector3(1, 1, 1);
        // A pot whose field holds -1 can only step out: the roll becomes 1 and t_pos 0, so the
        // loop runs once, for i = 0, and lands on common_path[39].
        if (gameObject.name == "y1")
        {
            if (y1 == -1)
            { nmber_of_step = 1; t_pos = 0; }
        }

        if (gameObject.name == "y2")
        {
            if (y2 == -1)
            { nmber_of_step = 1; t_pos = 0; }

        }
        if (gameObject.name == "y3")
        {
            if (y3 == -1)
            { nmber_of_step = 1; t_pos = 0; }

        }
        if (gameObject.name == "y4")
        {
            if (y4 == -1)
            { nmber_of_step = 1; t_pos = 0; }

        }

        // i counts steps from the start: 0–12 map to common_path[39–51], 13–50 wrap to
        // common_path[0–37], 51–55 go to yellow_path[0–4], and 56 reaches the home branch. For
        // t_pos 10 and a roll of 4, i runs 10–13 and the pot visits common_path 49, 50, 51 and
        // then 0.
        for (int i = t_pos; i < t_pos + nmber_of_step; i++)
        {
            Sound.bmove();
            // Each pot has its own animator and trigger name, and only the one matching this
            // GameObject fires.
            if (gameObject.name == "y1") { Ay1.SetTrigger("y1_move"); }
            if (gameObject.name == "y2") { Ay2.SetTrigger("y2_move"); }
            if (gameObject.name == "y3") { Ay3.SetTrigger("y3_move"); }
            if (gameObject.name == "y4") { Ay4.SetTrigger("y4_move"); }
            if (i <= 12)
            {

                // Stepping by 8.5 units per tick until the positions match; a target
                // that is never reached exactly would keep this loop running.
                while (transform.position != path_controller1.common_path[i + 39].transform.position)
                {
                    // MoveTowards returns the target itself once it is within 8.5 units, which is
                    // what lets the != test above end.
                    transform.position = Vector3.MoveTowards(transform.position, path_controller1.common_path[i + 39].transform.position, 8.5f);
                    yield return new WaitForSeconds(0.001f);
                }
                yield return new WaitForSeconds(0.08f);
                ct_pos = i + 39;
                // Copying the square's Canvas sortingOrder after each step draws the pot in the
                // layer of the square it stands on.
                gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.common_path[ct_pos].GetComponent<Canvas>().sortingOrder;
            }

            else if (i >= 13 && i <= 50)
            {
                // Past i = 12 the walk wraps to the start of common_path, so i = 13 lands on index
                // 0.
                while (transform.position != path_controller1.common_path[i - 13].transform.position)
                {
                    transform.position = Vector3.MoveTowards(transform.position, path_controller1.common_path[i - 13].transform.position, 8.5f);
                    yield return new WaitForSeconds(0.001f);
                }
                yield return new WaitForSeconds(0.08f);
                ct_pos = i - 13;
                gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.common_path[ct_pos].GetComponent<Canvas>().sortingOrder;
            }

            else
            {
                if (i <= 55)
                {
                    // Indices 51–55 walk the five yellow_path squares, and this branch has no
                    // pause of its own, only the shared one after the if/else.
                    while (transform.position != path_controller1.yellow_path[i - 51].transform.position)
                    {
                        transform.position = Vector3.MoveTowards(transform.position, path_controller1.yellow_path[i - 51].transform.position, 8.5f);
                        yield return new WaitForSeconds(0.001f);
                    }
                    gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.yellow_path[i - 51].GetComponent<Canvas>().sortingOrder;
                }
                else
                {
                    // From i = 56 the pot is resized and snapped straight to its own yellow_home
                    // slot without a stepwise walk; it takes that slot's sorting order,
                    // special_dice gains 50, hy is incremented and the home particles play.
                    Sound.bhome();

                    if (gameObject.name == "y1")
                    {
                        special_dice += 50;
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        transform.position = path_controller1.yellow_home[0].transform.position;
                        gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.yellow_home[0].GetComponent<Canvas>().sortingOrder;
                        hy++;
                        home.Play();

                    }
                    if (gameObject.name == "y2")
                    {
                        special_dice += 50;
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        transform.position = path_controller1.yellow_home[1].transform.position;
                        gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.yellow_home[1].GetComponent<Canvas>().sortingOrder;
                        hy++;
                        home.Play();

                    }
                    if (gameObject.name == "y3")
                    {
                        special_dice += 50;
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        transform.position = path_controller1.yellow_home[2].transform.position;
                        gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.yellow_home[2].GetComponent<Canvas>().sortingOrder;
                        hy++;
                        home.Play();

                    }
                    if (gameObject.name == "y4")
                    {
                        special_dice += 50;
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        transform.position = path_controller1.yellow_home[3].transform.position;
                        gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.yellow_home[3].GetComponent<Canvas>().sortingOrder;
                        hy++;
                        home.Play();

                    }
                    // chance is incremented once per home arrival, after whichever name branch
                    // ran.
                    chance++;
                }

                yield return new WaitForSeconds(0.08f);
                // Setting ct_pos to i + 1 records yellow_path[i - 51] as 52–56 and a home arrival
                // as 57, keeping these values clear of common_path's 0–51.
                ct_pos = i + 1;

            }

        }
        // Reapplies the sorting order of the final square; after a home arrival ct_pos is above
        // 56, neither test matches, and the yellow_home order set earlier stays.
        if (ct_pos <= 51)
        {
            gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.common_path[ct_pos].GetComponent<Canvas>().sortingOrder;
        }
        else if (ct_pos <= 56)
        { gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.yellow_path[ct_pos - 52].GetComponent<Canvas>().sortingOrder; }

        // Adds the whole roll, so the next move continues from the step count reached here; a pot
        // leaving -1 ends with t_pos 1.
        t_pos += nmber_of_step;

        // p_pos must be read before the field is overwritten, and pot_bit receives the new
        // position while the field still holds the old one.
        if (gameObject.name == "y1") {
            p_pos = y1;
            pot_bit(ct_pos, 3);
            y1 = ct_pos;


        }
        if (gameObject.name == "y2")
        {
            p_pos = y2;
            pot_bit(ct_pos, 3);
            y2 = ct_pos;

        }
        if (gameObject.name == "y3")
        {
            p_pos = y3;
            pot_bit(ct_pos, 3);
            y3 = ct_pos;

        }
        if (gameObject.name == "y4")
        {
            p_pos = y4;
            pot_bit(ct_pos, 3);
            y4 = ct_pos;

        }

        // When safe is 1, special_dice gains 5 and safe is cleared, so the bonus counts for this
        // move only.
        if (safe == 1)
        {
            Sound.bsix();
            special_dice += 5;
            safe = 0;
            
        }
        // With move_back.cut at 1, only the square that was left is refreshed, and py gets an
        // extra 25 on top of special_dice plus the roll; cut is then reset.
        if (move_back.cut == 1)
        {
            if (p_pos <= 51)
            {
                same_Postition_Size.position_update(p_pos);
            }
            // With special_dice at 5 and a roll of 3, py grows by 5 + 3 + 25 = 33.
            py = py + special_dice + nmber_of_step + 25;
            this.score.text = py.ToString();
            move_back.cut = 0;

        }
        else
        {
            // Without a cut, both the new and the old square are refreshed: position_update for
            // indices 0–51 and own_position_update(…, 3) for 52–56. A home arrival at 57 refreshes
            // nothing for the new position.
            if (ct_pos <= 51)
            {
                same_Postition_Size.position_update(ct_pos);
            }
            if (p_pos <= 51)
            {
                same_Postition_Size.position_update(p_pos);
            }
            if (ct_pos >= 52 && ct_pos <= 56)
            {
                same_Postition_Size.own_position_update(ct_pos, 3);
            }
            if (p_pos >= 52 && p_pos <= 56)
            {
                same_Postition_Size.own_position_update(p_pos, 3);
            }

            // If special_dice was 0 before a move that reaches home with a roll of 2, py grows by
            // 50 + 2 = 52.
            py = py + special_dice + nmber_of_step;
            this.score.text = py.ToString();
            move_back.cut = 0;

        }
        // clear_steps runs last, after every use of nmber_of_step above.
        clear_steps();
    }
    /// <summary>
    /// Same walk as movestep, but every transform, animator check and home test uses the static
    /// pot, and the starting step count is read from and written back to t_pos_bot.
    /// </summary>
    private IEnumerator movebot()
    {
        // Loads this pot's saved step count into t_pos; a pot at -1 first has its slot reset to 0
        // and the roll set to 1, as in movestep.
        if (pot.name == "y1")
        {
            pot.transform.localScale = new Vector3(1, 1, 1);
            if (y1 == -1)
            { nmber_of_step = 1; t_pos_bot[0] = 0; }
            t_pos = t_pos_bot[0];
        }
        if (pot.name == "y2")
        {
            pot.transform.localScale = new Vector3(1, 1, 1);
            if (y2 == -1)
            { nmber_of_step = 1; t_pos_bot[1] = 0; }
            t_pos = t_pos_bot[1];

        }
        if (pot.name == "y3")
        {
            pot.transform.localScale = new Vector3(1, 1, 1);
            if (y3 == -1)
            { nmber_of_step = 1; t_pos_bot[2] = 0; }
            t_pos = t_pos_bot[2];

        }
        if (pot.name == "y4")
        {
            pot.transform.localScale = new Vector3(1, 1, 1);
            if (y4 == -1)
            { nmber_of_step = 1; t_pos_bot[3] = 0; }
            t_pos = t_pos_bot[3];

        }
        // Same index mapping as movestep: 0–12 to common_path[39–51], 13–50 to common_path[0–37],
        // 51–55 to yellow_path, and 56 to home.
        for (int i = t_pos; i < t_pos + nmber_of_step; i++)
        {
            Sound.bmove();
            if (pot.gameObject.name == "y1") { Ay1.SetTrigger("y1_move"); }
            if (pot.gameObject.name == "y2") { Ay2.SetTrigger("y2_move"); }
            if (pot.gameObject.name == "y3") { Ay3.SetTrigger("y3_move"); }
            if (pot.gameObject.name == "y4") { Ay4.SetTrigger("y4_move"); }
            if (i <= 12)
            {

                while (pot.transform.position != path_controller1.common_path[i + 39].transform.position)
                {
                    pot.transform.position = Vector3.MoveTowards(pot.transform.position, path_controller1.common_path[i + 39].transform.position, 8.5f);
                    yield return new WaitForSeconds(0.001f);
                }
                yield return new WaitForSeconds(0.08f);
                ct_pos = i + 39;
                pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.common_path[ct_pos].GetComponent<Canvas>().sortingOrder;
            }

            else if (i >= 13 && i <= 50)
            {
                while (pot.transform.position != path_controller1.common_path[i - 13].transform.position)
                {
                    pot.transform.position = Vector3.MoveTowards(pot.transform.position, path_controller1.common_path[i - 13].transform.position, 8.5f);
                    yield return new WaitForSeconds(0.001f);
                }
                yield return new WaitForSeconds(0.08f);
                ct_pos = i - 13;
                pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.common_path[ct_pos].GetComponent<Canvas>().sortingOrder;
            }

            else
            {
                if (i <= 55)
                {
                    while (pot.transform.position != path_controller1.yellow_path[i - 51].transform.position)
                    {
                        pot.transform.position = Vector3.MoveTowards(pot.transform.position, path_controller1.yellow_path[i - 51].transform.position, 8.5f);
                        yield return new WaitForSeconds(0.001f);
                    }
                    pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.yellow_path[i - 51].GetComponent<Canvas>().sortingOrder;
                }
                else
                {
                    // Home handling matches movestep, applied to pot and keyed by pot.name.
                    Sound.bhome();

                    if (pot.name == "y1")
                    {
                        special_dice += 50;
                        pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        pot.transform.position = path_controller1.yellow_home[0].transform.position;
                        pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.yellow_home[0].GetComponent<Canvas>().sortingOrder;
                        hy++;
                        home.Play();

                    }
                    if (pot.name == "y2")
                    {
                        special_dice += 50;
                        pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        pot.transform.position = path_controller1.yellow_home[1].transform.position;
                        pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.yellow_home[1].GetComponent<Canvas>().sortingOrder;
                        hy++;
                        home.Play();

                    }
                    if (pot.name == "y3")
                    {
                        special_dice += 50;
                        pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        pot.transform.position = path_controller1.yellow_home[2].transform.position;
                        pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.yellow_home[2].GetComponent<Canvas>().sortingOrder;
                        hy++;
                        home.Play();
                    }
                    if (pot.name == "y4")
                    {
                        special_dice += 50;
                        pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        pot.transform.position = path_controller1.yellow_home[3].transform.position;
                        pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.yellow_home[3].GetComponent<Canvas>().sortingOrder;
                        hy++;
                        home.Play();

                    }
                    chance++;
                }

                yield return new WaitForSeconds(0.08f);
                ct_pos = i + 1;

            }

        }
        if (ct_pos <= 51)
        {
            pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.common_path[ct_pos].GetComponent<Canvas>().sortingOrder;
        }
        else if (ct_pos <= 56)
        { pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.yellow_path[ct_pos - 52].GetComponent<Canvas>().sortingOrder; }

        if (pot.name == "y1")
        {
            p_pos = y1;
            // A pot at step 20 that rolls 6 saves 26 here, so its next movebot call starts at i =
            // 26.
            t_pos_bot[0] = t_pos + nmber_of_step;
            pot_bit(ct_pos, 3);
            y1 = ct_pos;


        }
        if (pot.name == "y2")
        {
            p_pos = y2;
            t_pos_bot[1] = t_pos + nmber_of_step;
            pot_bit(ct_pos, 3);
            y2 = ct_pos;

        }
        if (pot.name == "y3")
        {
            p_pos = y3;
            t_pos_bot[2] = t_pos + nmber_of_step;
            pot_bit(ct_pos, 3);
            y3 = ct_pos;

        }
        if (pot.name == "y4")
        {
            p_pos = y4;
            t_pos_bot[3] = t_pos + nmber_of_step;
            pot_bit(ct_pos, 3);
            y4 = ct_pos;

        }
        if (safe == 1)
        {
            Sound.bsix();
            special_dice += 5;
            safe = 0;
           
        }
        // The bonus, layout refresh and py update below mirror movestep.
        if (move_back.cut == 1)
        {
            if (p_pos <= 51)
            {
                same_Postition_Size.position_update(p_pos);
            }
            py = py + special_dice + nmber_of_step + 25;
            this.score.text = py.ToString();
            move_back.cut = 0;

        }
        else
        {
            if (ct_pos <= 51)
            {
                same_Postition_Size.position_update(ct_pos);
            }
            if (p_pos <= 51)
            {
                same_Postition_Size.position_update(p_pos);
            }
            if (ct_pos >= 52 && ct_pos <= 56)
            {
                same_Postition_Size.own_position_update(ct_pos, 3);
            }
            if (p_pos >= 52 && p_pos <= 56)
            {
                same_Postition_Size.own_position_update(p_pos, 3);
            }
            py = py + special_dice + nmber_of_step;
            this.score.text = py.ToString();
            move_back.cut = 0;

        }
        clear_steps();
    }

}
