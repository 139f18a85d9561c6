/*
 * Moves the red tokens for both the human and the computer. move_step animates the object this
 * script sits on, while move_bot stores the token named by pot_control.pot_final in the shared
 * static pot and animates that one. Both coroutines walk the route one square at a time, pausing
 * on each square. They then turn the last route index into a board position ct_pos (0..51 on the
 * ring, 52..56 in the red lane, 57 or more at home), pass it to pot_bit with colour 1 before
 * storing it in the matching r1..r4 field, and lay out the squares left and reached again through
 * same_Postition_Size. The score grows by the steps moved plus special_dice, which gains 50 per
 * home arrival, 5 when safe is set and, on a cut, 25 more in pr.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Moves a red token along its route: red enters the ring at common_path[13], so route index
/// 0..38 maps to common_path 13..51, 39..50 maps to common_path 0..11, 51..55 maps to red_path
/// 0..4, and 56 is home. Red is colour 1 (pot_bit, own_position_update), seat 1 (skip_count[0]),
/// and its score is pr, shown in Rscore.
/// </summary>
public class red_pot : parent_pot
{
    /// <summary>
    /// Board position of the last square walked: route index + 13 or - 39 on the ring (0..51),
    /// route index + 1 in the red lane (52..56), and 57 or more once the token is home.
    /// </summary>
    int ct_pos;
    /// <summary>
    /// Route index of the next square to walk onto, one past the square the token stands on.
    /// movestep adds nmber_of_step to it after each move, and movebot reloads it from t_pos_bot for
    /// the chosen token.
    /// </summary>
    int t_pos;
    /// <summary>
    /// The token's board position before the move, read from its r field, so that the square it
    /// left can be laid out again after the move.
    /// </summary>
    int p_pos;
    /// <summary>
    /// Next route index for each token moved by movebot, slots 0..3 for r1..r4. Unlike pot, it
    /// belongs to this instance.
    /// </summary>
    int[] t_pos_bot = new int[4];

    public Animator Ar1, Ar2, Ar3, Ar4;
    public GameObject r10, r20, r30, r40;

    /// <summary>
    /// Static, so every red_pot shares it. move_bot overwrites it only when pot_final names one of
    /// r1..r4; otherwise it keeps the token chosen last.
    /// </summary>
    public static GameObject pot;

    /// <summary>
    /// Particle effect played on each arrival home. Start stops it so it is not running when the
    /// scene opens.
    /// </summary>
    public ParticleSystem home;
    void Start()
    {
        home.Stop();
    }
    /// <summary>
    /// Human move of this object. Seat 1's skip count is cleared and pot_dact_call runs first. With
    /// nmber_of_step at 0 or below nothing moves and clear_steps is not called.
    /// </summary>
    public void move_step()
    {
        time.skip_count[0] = 0;
        this.time.pot_dact_call();
        if (nmber_of_step > 0)
        {
            dice1.clear_pot();
            StartCoroutine(movestep());
        }
    }

    /// <summary>
    /// Computer move: it makes the same checks as move_step, then stores the token named by
    /// pot_control.pot_final ("r1".."r4") in pot before movebot starts, so the object moved need
    /// not be the one this script is on.
    /// </summary>
    public void move_bot()
    {
        time.skip_count[0] = 0;
        this.time.pot_dact_call();
        if (nmber_of_step > 0)
        {
            dice1.clear_pot();
            if (pot_control.pot_final == "r1") { pot = r10; }
            if (pot_control.pot_final == "r2") { pot = r20; }
            if (pot_control.pot_final == "r3") { pot = r30; }
            if (pot_control.pot_final == "r4") { pot = r40; }
            StartCoroutine(movebot());
        }
    }

    private IEnumerator movestep()
    {
        // The scale goes back to 1 before the walk, whatever size the token had on its square.
        transform.localScale = new Vector3(1, 1, 1);
        // A token whose r field is -1 can only come out onto route index 0, whatever the roll. For
        // example, a roll of 6 becomes one step to common_path[13], and the score below then adds
        // 1, not 6.
        if (gameObject.name == "r1")
        {
            if (r1 == -1)
            { nmber_of_step = 1; t_pos = 0; }
        }

        if (gameObject.name == "r2")
        {
            if (r2 == -1)
            { nmber_of_step = 1; t_pos = 0; }

        }
        if (gameObject.name == "r3")
        {
            if (r3 == -1)
            { nmber_of_step = 1; t_pos = 0; }

        }
        if (gameObject.name == "r4")
        {
            if (r4 == -1)
            { nmber_of_step = 1; t_pos = 0; }

        }

        // Example: t_pos 1 and a roll of 3 walk i = 1, 2, 3, so the token ends on common_path[16]
        // and t_pos is 4 afterwards.
        for (int i = t_pos; i < t_pos + nmber_of_step; i++)
        {
            Sound.bmove();
            // Each square fires the move trigger of the animator whose name matches this object.
            if (gameObject.name == "r1") { Ar1.SetTrigger("r1_move"); }
            if (gameObject.name == "r2") { Ar2.SetTrigger("r2_move"); }
            if (gameObject.name == "r3") { Ar3.SetTrigger("r3_move"); }
            if (gameObject.name == "r4") { Ar4.SetTrigger("r4_move"); }
            if (i <= 38)
            {

                // Stepping by 8.5 units per tick until the positions match; a target
                // that is never reached exactly would keep this loop running.
                while (transform.position != path_controller1.common_path[i + 13].transform.position)
                {
                    // MoveTowards moves at most 8.5 units per wait, so a far square takes several
                    // waits before the positions match.
                    transform.position = Vector3.MoveTowards(transform.position, path_controller1.common_path[i + 13].transform.position, 8.5f);
                    yield return new WaitForSeconds(0.001f);
                }
                // Pause on each ring square, then copy the square's sorting order so the token
                // draws at that square's layer.
                yield return new WaitForSeconds(0.08f);
                // Example: route index 5 lands on common_path[18], so ct_pos becomes 18.
                ct_pos = i + 13;
                gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.common_path[ct_pos].GetComponent<Canvas>().sortingOrder;
            }

            else if (i >= 39 && i <= 50)
            {
                while (transform.position != path_controller1.common_path[i - 39].transform.position)
                {
                    transform.position = Vector3.MoveTowards(transform.position, path_controller1.common_path[i - 39].transform.position, 8.5f);
                    yield return new WaitForSeconds(0.001f);
                }
                yield return new WaitForSeconds(0.08f);
                // Example: route index 45 lands on common_path[6], so ct_pos becomes 6.
                ct_pos = i - 39;
                gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.common_path[ct_pos].GetComponent<Canvas>().sortingOrder;
            }

            else
            {
                // Route index 51..55 walks red_path[0..4]; ct_pos is then set to i + 1, for
                // example i = 53 gives 54.
                if (i <= 55)
                {
                    while (transform.position != path_controller1.red_path[i - 51].transform.position)
                    {
                        transform.position = Vector3.MoveTowards(transform.position, path_controller1.red_path[i - 51].transform.position, 8.5f);
                        yield return new WaitForSeconds(0.001f);
                    }
                    gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.red_path[i - 51].GetComponent<Canvas>().sortingOrder;
                }
                else
                {
                    // Route index 56 or above puts the token in its home slot; each home adds 50
                    // to special_dice, one to hr and one to chance.
                    Sound.bhome();

                    if (gameObject.name == "r1")
                    {
                        special_dice += 50;
                        // Reaching home sets the token to 25.71 wide by 46.59 high and puts it
                        // straight into the home slot that matches its number (r1 slot 0 to r4
                        // slot 3), with no MoveTowards walk.
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        transform.position = path_controller1.red_home[0].transform.position;
                        gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.red_home[0].GetComponent<Canvas>().sortingOrder;
                        hr++;
                        home.Play();

                    }
                    if (gameObject.name == "r2")
                    {
                        special_dice += 50;
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        transform.position = path_controller1.red_home[1].transform.position;
                        gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.red_home[1].GetComponent<Canvas>().sortingOrder;
                        hr++;
                        home.Play();

                    }
                    if (gameObject.name == "r3")
                    {
                        special_dice += 50;
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        transform.position = path_controller1.red_home[2].transform.position;
                        gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.red_home[2].GetComponent<Canvas>().sortingOrder;
                        hr++;
                        home.Play();

                    }
                    if (gameObject.name == "r4")
                    {
                        special_dice += 50;
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        transform.position = path_controller1.red_home[3].transform.position;
                        gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.red_home[3].GetComponent<Canvas>().sortingOrder;
                        hr++;
                        home.Play();

                    }
                    // chance goes up once for each token that reaches home, whichever of the four
                    // branches matched.
                    chance++;
                }

                yield return new WaitForSeconds(0.08f);
                ct_pos = i + 1;

            }

        }
        // A ct_pos of 52..56 uses red_path[ct_pos - 52]; above 56 the sorting order set at home
        // stays.
        if (ct_pos <= 51)
        {
            gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.common_path[ct_pos].GetComponent<Canvas>().sortingOrder;
        }
        else if (ct_pos <= 56)
        { gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.red_path[ct_pos - 52].GetComponent<Canvas>().sortingOrder; }

        // movestep keeps its route index only in t_pos. After a token leaves the yard, t_pos
        // becomes 1, since nmber_of_step was forced to 1.
        t_pos += nmber_of_step;

        if (gameObject.name == "r1") {
            p_pos = r1;
            // pot_bit runs before the red field is overwritten, so p_pos keeps the square the
            // token left.
            pot_bit(ct_pos, 1);
            r1 = ct_pos;


        }
        if (gameObject.name == "r2")
        {
            p_pos = r2;
            pot_bit(ct_pos, 1);
            r2 = ct_pos;

        }
        if (gameObject.name == "r3")
        {
            p_pos = r3;
            pot_bit(ct_pos, 1);
            r3 = ct_pos;

        }
        if (gameObject.name == "r4")
        {
            p_pos = r4;
            pot_bit(ct_pos, 1);
            r4 = ct_pos;

        }

        // safe is read right after pot_bit and cleared here, so its extra 5 is in special_dice
        // before the score below is added.
        if (safe == 1)
        {
            Sound.bsix();
            special_dice += 5;
            safe = 0;
            
        }
        // On a cut, only the square left is laid out again; the square reached gets no
        // position_update here, and the score gains 25 on top.
        if (move_back.cut == 1)
        {
            if (p_pos <= 51)
            {
                same_Postition_Size.position_update(p_pos);
            }
            // Example: special_dice 5, nmber_of_step 4, plus 25 for the cut, adds 34 to pr.
            pr = pr + special_dice + nmber_of_step + 25;
            Rscore.text = pr.ToString();
            move_back.cut = 0;

        }
        else
        {
            // Without a cut, both the square reached and the square left are laid out again: ring
            // squares 0..51 through position_update and lane squares 52..56 through
            // own_position_update with colour 1. A home position above 56 gets neither call.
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
                same_Postition_Size.own_position_update(ct_pos, 1);
            }
            if (p_pos >= 52 && p_pos <= 56)
            {
                same_Postition_Size.own_position_update(p_pos, 1);
            }

            // Example: with special_dice holding 50 after a home arrival and nmber_of_step 2, pr
            // grows by 52.
            pr = pr + special_dice + nmber_of_step;
            Rscore.text = pr.ToString();
            move_back.cut = 0;

        }
        // clear_steps runs after the score on both branches, as the last step of a move.
        clear_steps();
    }
    /// <summary>
    /// The bot version moves whichever object move_bot stored in pot and keeps each token's route
    /// index in t_pos_bot, indexed r1..r4 to 0..3.
    /// </summary>
    private IEnumerator movebot()
    {
        if (pot.name == "r1")
        {
            pot.transform.localScale = new Vector3(1, 1, 1);
            // As in movestep, a token at -1 takes one step to index 0. t_pos is then loaded from
            // this token's slot, so the loop below can serve any of the four tokens.
            if (r1 == -1)
            { nmber_of_step = 1; t_pos_bot[0] = 0; }
            t_pos = t_pos_bot[0];
        }
        if (pot.name == "r2")
        {
            pot.transform.localScale = new Vector3(1, 1, 1);
            if (r2 == -1)
            { nmber_of_step = 1; t_pos_bot[1] = 0; }
            t_pos = t_pos_bot[1];

        }
        if (pot.name == "r3")
        {
            pot.transform.localScale = new Vector3(1, 1, 1);
            if (r3 == -1)
            { nmber_of_step = 1; t_pos_bot[2] = 0; }
            t_pos = t_pos_bot[2];

        }
        if (pot.name == "r4")
        {
            pot.transform.localScale = new Vector3(1, 1, 1);
            if (r4 == -1)
            { nmber_of_step = 1; t_pos_bot[3] = 0; }
            t_pos = t_pos_bot[3];

        }
        for (int i = t_pos; i < t_pos + nmber_of_step; i++)
        {
            Sound.bmove();
            // The animators are looked up by the stored token's name but belong to this instance.
            if (pot.gameObject.name == "r1") { Ar1.SetTrigger("r1_move"); }
            if (pot.gameObject.name == "r2") { Ar2.SetTrigger("r2_move"); }
            if (pot.gameObject.name == "r3") { Ar3.SetTrigger("r3_move"); }
            if (pot.gameObject.name == "r4") { Ar4.SetTrigger("r4_move"); }
            if (i <= 38)
            {

                while (pot.transform.position != path_controller1.common_path[i + 13].transform.position)
                {
                    // Same walk as movestep, applied to the stored pot and not to this object.
                    pot.transform.position = Vector3.MoveTowards(pot.transform.position, path_controller1.common_path[i + 13].transform.position, 8.5f);
                    yield return new WaitForSeconds(0.001f);
                }
                yield return new WaitForSeconds(0.08f);
                ct_pos = i + 13;
                pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.common_path[ct_pos].GetComponent<Canvas>().sortingOrder;
            }

            else if (i >= 39 && i <= 50)
            {
                while (pot.transform.position != path_controller1.common_path[i - 39].transform.position)
                {
                    pot.transform.position = Vector3.MoveTowards(pot.transform.position, path_controller1.common_path[i - 39].transform.position, 8.5f);
                    yield return new WaitForSeconds(0.001f);
                }
                yield return new WaitForSeconds(0.08f);
                ct_pos = i - 39;
                pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.common_path[ct_pos].GetComponent<Canvas>().sortingOrder;
            }

            else
            {
                if (i <= 55)
                {
                    while (pot.transform.position != path_controller1.red_path[i - 51].transform.position)
                    {
                        pot.transform.position = Vector3.MoveTowards(pot.transform.position, path_controller1.red_path[i - 51].transform.position, 8.5f);
                        yield return new WaitForSeconds(0.001f);
                    }
                    pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.red_path[i - 51].GetComponent<Canvas>().sortingOrder;
                }
                else
                {
                    Sound.bhome();

                    if (pot.name == "r1")
                    {
                        special_dice += 50;
                        // Home handling matches movestep's: a new size, the token's home slot, hr,
                        // the particle effect, and 50 to special_dice.
                        pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        pot.transform.position = path_controller1.red_home[0].transform.position;
                        pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.red_home[0].GetComponent<Canvas>().sortingOrder;
                        hr++;
                        home.Play();

                    }
                    if (pot.name == "r2")
                    {
                        special_dice += 50;
                        pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        pot.transform.position = path_controller1.red_home[1].transform.position;
                        pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.red_home[1].GetComponent<Canvas>().sortingOrder;
                        hr++;
                        home.Play();

                    }
                    if (pot.name == "r3")
                    {
                        special_dice += 50;
                        pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        pot.transform.position = path_controller1.red_home[2].transform.position;
                        pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.red_home[2].GetComponent<Canvas>().sortingOrder;
                        hr++;
                        home.Play();
                    }
                    if (pot.name == "r4")
                    {
                        special_dice += 50;
                        pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        pot.transform.position = path_controller1.red_home[3].transform.position;
                        pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.red_home[3].GetComponent<Canvas>().sortingOrder;
                        hr++;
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
        { pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.red_path[ct_pos - 52].GetComponent<Canvas>().sortingOrder; }

        if (pot.name == "r1")
        {
            p_pos = r1;
            // The slot is saved before pot_bit and before the r field changes. For example, slot 4
            // and a roll of 2 walk indexes 4 and 5 and store 6, the next route index.
            t_pos_bot[0] = t_pos + nmber_of_step;
            pot_bit(ct_pos, 1);
            r1 = ct_pos;


        }
        if (pot.name == "r2")
        {
            p_pos = r2;
            t_pos_bot[1] = t_pos + nmber_of_step;
            pot_bit(ct_pos, 1);
            r2 = ct_pos;

        }
        if (pot.name == "r3")
        {
            p_pos = r3;
            t_pos_bot[2] = t_pos + nmber_of_step;
            pot_bit(ct_pos, 1);
            r3 = ct_pos;

        }
        if (pot.name == "r4")
        {
            p_pos = r4;
            t_pos_bot[3] = t_pos + nmber_of_step;
            pot_bit(ct_pos, 1);
            r4 = ct_pos;

        }
        // From here on, the safe bonus, the cut check, the layout calls and the score match
        // movestep.
        if (safe == 1)
        {
            Sound.bsix();
            special_dice += 5;
            safe = 0;
           
        }
        if (move_back.cut == 1)
        {
            if (p_pos <= 51)
            {
                same_Postition_Size.position_update(p_pos);
            }
            pr = pr + special_dice + nmber_of_step + 25;
            Rscore.text = pr.ToString();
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
                same_Postition_Size.own_position_update(ct_pos, 1);
            }
            if (p_pos >= 52 && p_pos <= 56)
            {
                same_Postition_Size.own_position_update(p_pos, 1);
            }
            pr = pr + special_dice + nmber_of_step;
            Rscore.text = pr.ToString();
            move_back.cut = 0;

        }
        clear_steps();
    }

}
