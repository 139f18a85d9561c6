/*
 * Moves green pieces square by square along their track, then updates board bookkeeping and the
 * score. move_step animates the object this script is attached to. move_bot picks one of g10 to
 * g40 by the string in pot_control.pot_final, stores it in the static pot and animates that piece
 * instead. Both coroutines map a green track index onto common_path, green_path or green_home, and
 * copy each square's Canvas sorting order. They then record the new square in the matching g1..g4
 * field, call pot_bit and add to pg. The player path keeps its progress in t_pos, and the bot path
 * keeps it per piece in t_pos_bot.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Uses the step count, the piece fields g1..g4, the score fields and helpers such as pot_bit and
/// clear_steps without declaring them, so they come from parent_pot or its bases.
/// </summary>
public class green_pot : parent_pot
{

    /// <summary>
    /// Square reached by the latest step. 0..51 is a common_path index, 52..56 means
    /// green_path[ct_pos - 52], and 57 or more means the piece went home.
    /// </summary>
    int ct_pos;
    /// <summary>
    /// Bot-path progress along the green track, one slot per piece in the order g1, g2, g3, g4.
    /// movebot reads a slot into t_pos at the start and writes t_pos + nmber_of_step back at the
    /// end.
    /// </summary>
    int[] t_pos_bot = new int[4];
    /// <summary>
    /// Green track index where the next move starts. movestep keeps it across calls for this object
    /// and resets it to 0 when the piece's field is -1; movebot overwrites it from t_pos_bot.
    /// </summary>
    int t_pos;
    /// <summary>
    /// Value of the moved piece's g1..g4 field before this move, used afterwards to refresh the
    /// square it left.
    /// </summary>
    int p_pos;
    /// <summary>
    /// Animators for the four pieces; each step fires the trigger named after the piece, for
    /// example g2_move on Ag2.
    /// </summary>
    public Animator Ag1;
    public Animator Ag2;
    public Animator Ag3;
    public Animator Ag4;
    /// <summary>
    /// Candidates for move_bot; the one matching pot_control.pot_final becomes pot.
    /// </summary>
    public GameObject g10;
    public GameObject g20;
    public GameObject g30;
    public GameObject g40;
    /// <summary>
    /// Static, so every green_pot shares the piece move_bot chose last, and movebot moves that
    /// object rather than the script's own.
    /// </summary>
    public static GameObject pot;
    /// <summary>
    /// Shows pg after each finished move.
    /// </summary>
    public Text score;
    /// <summary>
    /// Stopped in Start and played whenever a piece is placed on a green_home slot.
    /// </summary>
    public ParticleSystem home;

    void Start()
    {
        // The move coroutines call Play on this effect when a piece reaches home.
        home.Stop();

    }

    /// <summary>
    /// Clears skip_count[1] and calls time.pot_dact_call on every call. Only when nmber_of_step is
    /// positive does it clear the dice's pots and start movestep; with zero steps nothing moves.
    /// </summary>
    public void move_step()
    {
        time.skip_count[1] = 0;
        time.pot_dact_call();
        if (nmber_of_step > 0)
        {
            dice1.clear_pot();
            StartCoroutine(movestep());
        }
    }

    /// <summary>
    /// Same sequence as move_step, but the piece to move is looked up by name. If pot_final matches
    /// none of g1..g4, pot keeps whatever piece an earlier call set.
    /// </summary>
    public void move_bot()
    {
        time.skip_count[1] = 0;
        time.pot_dact_call();
        if (nmber_of_step > 0)
        {
            dice1.clear_pot();
            if (pot_control.pot_final == "g1")
            {
                pot = g10;
            }
            if (pot_control.pot_final == "g2")
            {
                pot = g20;
            }
            if (pot_control.pot_final == "g3")
            {
                pot = g30;
            }
            if (pot_control.pot_final == "g4")
            {
                pot = g40;
            }
            // pot has to be assigned before this starts, because movebot reads it on its first
            // line.
            StartCoroutine(movebot());
          

        }
    
    }

    IEnumerator movestep()
    {

        // Restores full scale before the walk starts.
        transform.localScale = new Vector3(1f, 1f, 1f);
        // A piece whose field is -1 moves exactly one step from track index 0, whatever was
        // rolled. Because nmber_of_step is overwritten, the score below adds 1 rather than the
        // roll.
        if (gameObject.name == "g1" && g1 == -1)
        {
            nmber_of_step = 1;
            t_pos = 0;
        }
        if (gameObject.name == "g2" && g2 == -1)
        {
            nmber_of_step = 1;
            t_pos = 0;
        }
        if (gameObject.name == "g3" && g3 == -1)
        {
            nmber_of_step = 1;
            t_pos = 0;
        }
        if (gameObject.name == "g4" && g4 == -1)
        {
            nmber_of_step = 1;
            t_pos = 0;
        }


        // One iteration per square. Example: t_pos 10 and nmber_of_step 3 visit track indexes 10,
        // 11 and 12, ending on common_path[38].
        for (int i = t_pos; i < t_pos + nmber_of_step; i++)
        {
            Sound.bmove();

            if (gameObject.name == "g1")
            {

                Ag1.SetTrigger("g1_move");
            }

            if (gameObject.name == "g2")
            {
                Ag2.SetTrigger("g2_move");
              
            }
            if (gameObject.name == "g3")
            {
                Ag3.SetTrigger("g3_move");
           

            }
            if (gameObject.name == "g4")
            {
                Ag4.SetTrigger("g4_move");
  

            }

            // Track indexes 0..25 map to common_path[26..51]: index 0 lands on common_path[26] and
            // index 25 on common_path[51].
            if (i <= 25)
            {
                // The loop runs until the piece is on the square. The 8.5 units per frame step
                // caps how far it moves each frame.
                while (transform.position != 
                    path_controller1.common_path[i+26].transform.position)
                {
                    transform.position = Vector3.MoveTowards(transform.position, 
                        path_controller1.common_path[i+26].transform.position, 8.5f);
                    yield return new WaitForSeconds(0.001f);
                    

                }
                // Short pause on each landed square. ct_pos stores the board index here, not the
                // track index.
                yield return new WaitForSeconds(0.08f);
                ct_pos = i+26;
                // Takes the square's sorting order so the piece draws in the same layer as the
                // square it stands on.
                gameObject.GetComponent<Canvas>().sortingOrder = 
                    path_controller1.common_path[ct_pos].GetComponent<Canvas>().sortingOrder;
            }

            else if (i >= 26 && i <= 50)
            {
                // Track indexes 26..50 wrap to the start of the shared board: 26 lands on
                // common_path[0] and 50 on common_path[24].
                while (transform.position != 
                    path_controller1.common_path[i - 26].transform.position)
                {
                    transform.position = Vector3.MoveTowards(transform.position, 
                        path_controller1.common_path[i - 26].transform.position, 8.5f);
                    yield return new WaitForSeconds(0.001f);
                }
                yield return new WaitForSeconds(0.08f);
                ct_pos = i -26 ;
                gameObject.GetComponent<Canvas>().sortingOrder = 
                    path_controller1.common_path[ct_pos].GetComponent<Canvas>().sortingOrder;
            }

            else 
            {
                // Indexes 51..55 climb green_path[0..4]. ct_pos becomes i + 1 (52..56), so
                // green_path[ct_pos - 52] is the same square.
                if (i <= 55 )
                {
                    while (transform.position != 
                        path_controller1.green_path[i-51].transform.position)
                    {
                        transform.position = Vector3.MoveTowards(transform.position, 
                            path_controller1.green_path[i-51].transform.position, 8.5f);
                        yield return new WaitForSeconds(0.001f);
                    }
                   
                    // The sorting order is set right after arrival here, with the pause coming
                    // after it.
                    gameObject.GetComponent<Canvas>().sortingOrder = 
                        path_controller1.green_path[i-51].GetComponent<Canvas>().sortingOrder;
                }


                
                else
                {
                    // Index 56 or beyond is home. The piece is put on its own green_home slot and
                    // resized to 25.71 by 46.59, and special_dice gains 50, which goes into pg
                    // below. ct_pos ends as 57 or more, outside every range checked after the
                    // loop.
                    Sound.bhome();
                    if (gameObject.name == "g1")
                    {
                        special_dice += 50;
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                      

                        transform.position = path_controller1.green_home[0].transform.position;
                        gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.green_home[0].GetComponent<Canvas>().sortingOrder;
                        hg++;
                        home.Play();
                    }

                    if (gameObject.name == "g2")
                    {
                        special_dice += 50;
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        transform.position = path_controller1.green_home[1].transform.position;
                        gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.green_home[1].GetComponent<Canvas>().sortingOrder;
                        hg++;
                        home.Play();
                    }
                    if (gameObject.name == "g3")
                    {
                        special_dice += 50;
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        transform.position = path_controller1.green_home[2].transform.position;
                        gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.green_home[2].GetComponent<Canvas>().sortingOrder;
                        hg++;
                        home.Play();
                    }
                    if (gameObject.name == "g4")
                    {
                        special_dice += 50;
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        transform.position = path_controller1.green_home[3].transform.position;
                        gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.green_home[3].GetComponent<Canvas>().sortingOrder;
                        hg++;
                        home.Play();

                    }
                    // Incremented once per arrival at home, after the name checks.
                    chance++;
                }
                yield return new WaitForSeconds(0.08f);
                // Keeps home and green_path results one above the track index so they never
                // collide with the common_path range 0..51.
                ct_pos = i + 1;

            }
        
          
        }

        // Reapplies the final square's sorting order. At 57 or more neither branch runs, so the
        // order taken from green_home stays.
        if (ct_pos <= 51)
        {
            gameObject.GetComponent<Canvas>().sortingOrder = 
                path_controller1.common_path[ct_pos].GetComponent<Canvas>().sortingOrder;
        }

        else if (ct_pos <= 56)
        {
            gameObject.GetComponent<Canvas>().sortingOrder = 
                path_controller1.green_path[ct_pos-52].GetComponent<Canvas>().sortingOrder;
        }


        // Advances this object's start for the next call; after the -1 override the piece ends at
        // track index 1.
        t_pos += nmber_of_step;

        // p_pos saves the old square, then pot_bit runs with ct_pos while g1 still holds that old
        // value; g1 is updated only afterwards.
        if (gameObject.name == "g1")
        {
            p_pos = g1;
            pot_bit(ct_pos, 2);
            g1 = ct_pos;

        }

        if (gameObject.name == "g2")
        {
            p_pos = g2;
            pot_bit(ct_pos, 2);
            g2 = ct_pos;

        }

        if (gameObject.name == "g3")
        {
            p_pos = g3;
            pot_bit(ct_pos, 2);
            g3 = ct_pos;

        }

        if (gameObject.name == "g4")
        {
            p_pos = g4;
            pot_bit(ct_pos, 2);
            g4 = ct_pos;

        }

        // A safe value of 1 adds 5 to special_dice and is cleared, so the bonus counts once per
        // landing.
        if (safe == 1)
        {
            Sound.bsix();
            special_dice += 5;
            safe = 0;
        }

        // When move_back.cut is 1, only the old common square is refreshed and the move earns 25
        // extra. Example: special_dice 0 and 4 steps add 29 to pg.
        if (move_back.cut == 1)
        {
            if (p_pos <= 51)
            {
                same_Postition_Size.position_update(p_pos);
            }
            pg = pg + special_dice + nmber_of_step + 25;
            score.text = pg.ToString();
            move_back.cut = 0;
        
        }
        else
        {
            // Otherwise both the new and the old squares are refreshed: common squares through
            // position_update, and green_path squares 52..56 through own_position_update with 2. A
            // home result of 57 or more is skipped.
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
                same_Postition_Size.own_position_update(ct_pos, 2);
            }
            if (p_pos >= 52 && p_pos <= 56)
            {
                same_Postition_Size.own_position_update(p_pos, 2);
            }
            // Example: special_dice 0 before a safe landing becomes 5, and with 3 steps pg grows
            // by 8.
            pg = pg + special_dice + nmber_of_step;
            score.text = pg.ToString();
            move_back.cut = 0;
        }
        // Runs last, after every read of nmber_of_step and special_dice in this coroutine.
        clear_steps();
        
    }
    //----------------------------------------------------------------------

    IEnumerator movebot()
    {
        // Same walk as movestep, but on the static pot. The start index comes from the piece's own
        // t_pos_bot slot, not this object's t_pos, so each of the four pieces keeps separate
        // progress while this one script moves them.
        if (pot.name == "g1")
        {
            pot.transform.localScale = new Vector3(1f, 1f, 1f);

            // A field of -1 forces a single step and resets that piece's slot to track index 0.
            if (g1 == -1)
            {
                nmber_of_step = 1;
                t_pos_bot[0] = 0;
            }
            t_pos = t_pos_bot[0];
        }
        if (pot.name == "g2")
        {
            pot.transform.localScale = new Vector3(1f, 1f, 1f);

            if (g2 == -1)
            {
                nmber_of_step = 1;
                t_pos_bot[1] = 0;
            }
            t_pos = t_pos_bot[1];
        }
        if (pot.name == "g3")
        {
            pot.transform.localScale = new Vector3(1f, 1f, 1f);

            if (g3 == -1)
            {
                nmber_of_step = 1;
                t_pos_bot[2] = 0;
            }
            t_pos = t_pos_bot[2];
        }
        if (pot.name == "g4")
        {
            pot.transform.localScale = new Vector3(1f, 1f, 1f);
            if (g4 == -1)
            {
                nmber_of_step = 1;
                t_pos_bot[3] = 0;
            }
            t_pos = t_pos_bot[3];
        }


        // One iteration per square, starting from the index copied out of the piece's slot.
        for (int i = t_pos; i < t_pos + nmber_of_step; i++)
        {
            Sound.bmove();

            if (pot.gameObject.name == "g1")
            {

                Ag1.SetTrigger("g1_move");
            }

            if (pot.gameObject.name == "g2")
            {
                Ag2.SetTrigger("g2_move");

            }
            if (pot.gameObject.name == "g3")
            {
                Ag3.SetTrigger("g3_move");


            }
            if (pot.gameObject.name == "g4")
            {
                Ag4.SetTrigger("g4_move");


            }


            // Same mapping as movestep: indexes 0..25 land on common_path[i + 26].
            if (i <= 25)
            {
                while (pot.transform.position !=
                    path_controller1.common_path[i + 26].transform.position)
                {
                    pot.transform.position = Vector3.MoveTowards(pot.transform.position,
                        path_controller1.common_path[i + 26].transform.position, 8.5f);
                    yield return new WaitForSeconds(0.001f);


                }
                yield return new WaitForSeconds(0.08f);
                ct_pos = i + 26;
                pot.gameObject.GetComponent<Canvas>().sortingOrder =
                    path_controller1.common_path[ct_pos].GetComponent<Canvas>().sortingOrder;
            }

            else if (i >= 26 && i <= 50)
            {
                // Indexes 26..50 wrap to common_path[0..24].
                while (pot.transform.position !=
                    path_controller1.common_path[i - 26].transform.position)
                {
                    pot.transform.position = Vector3.MoveTowards(pot.transform.position,
                        path_controller1.common_path[i - 26].transform.position, 8.5f);
                    yield return new WaitForSeconds(0.001f);
                }
                yield return new WaitForSeconds(0.08f);
                ct_pos = i - 26;
                pot.gameObject.GetComponent<Canvas>().sortingOrder =
                    path_controller1.common_path[ct_pos].GetComponent<Canvas>().sortingOrder;
            }

            else
            {
                // Indexes 51..55 walk green_path[0..4]; ct_pos ends at i + 1.
                if (i <= 55)
                {
                    while (pot.transform.position !=
                        path_controller1.green_path[i - 51].transform.position)
                    {
                        pot.transform.position = Vector3.MoveTowards(pot.transform.position,
                            path_controller1.green_path[i - 51].transform.position, 8.5f);
                        yield return new WaitForSeconds(0.001f);
                    }

                    pot.gameObject.GetComponent<Canvas>().sortingOrder =
                        path_controller1.green_path[i - 51].GetComponent<Canvas>().sortingOrder;
                }



                else
                {
                    // Home arrival: the piece takes its green_home slot, special_dice gains 50,
                    // and ct_pos ends at 57 or more.
                    Sound.bhome();
                    if (pot.name == "g1")
                    {
                        special_dice += 50;
                        pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);

                        pot.transform.position = path_controller1.green_home[0].transform.position;
                        pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.green_home[0].GetComponent<Canvas>().sortingOrder;
                        hg++;
                        home.Play();
                    }

                    if (pot.name == "g2")
                    {
                        special_dice += 50;
                        pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        pot.transform.position = path_controller1.green_home[1].transform.position;
                        pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.green_home[1].GetComponent<Canvas>().sortingOrder;
                        hg++;
                        home.Play();
                    }
                    if (pot.name == "g3")
                    {
                        special_dice += 50;
                        pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        pot.transform.position = path_controller1.green_home[2].transform.position;
                        pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.green_home[2].GetComponent<Canvas>().sortingOrder;
                        hg++;
                        home.Play();
                    }
                    if (pot.name == "g4")
                    {
                        special_dice += 50;
                        pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                        pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                        pot.transform.position = path_controller1.green_home[3].transform.position;
                        pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.green_home[3].GetComponent<Canvas>().sortingOrder;
                        hg++;
                        home.Play();

                    }
                    chance++;
                }
                yield return new WaitForSeconds(0.08f);
                ct_pos = i + 1;

            }


        }
       
        // Final sorting order; a home result keeps the order set from green_home.
        if (ct_pos <= 51)
        {
            pot.gameObject.GetComponent<Canvas>().sortingOrder =
                path_controller1.common_path[ct_pos].GetComponent<Canvas>().sortingOrder;
        }

        else if (ct_pos <= 56)
        {
            pot.gameObject.GetComponent<Canvas>().sortingOrder =
                path_controller1.green_path[ct_pos - 52].GetComponent<Canvas>().sortingOrder;
        }

        
     
        // The next start index is saved into the piece's slot before pot_bit runs with g1 still
        // holding the old square. Unlike movestep, t_pos itself is not advanced.
        if (pot.name == "g1")
        {
            p_pos = g1;
            t_pos_bot[0] = t_pos + nmber_of_step;
            pot_bit(ct_pos, 2);
            g1 = ct_pos;

        }

        if (pot.name == "g2")
        {
            p_pos = g2;
            t_pos_bot[1] = t_pos + nmber_of_step;
            pot_bit(ct_pos, 2);
            g2 = ct_pos;

        }

        if (pot.name == "g3")
        {
            p_pos = g3;
            t_pos_bot[2] = t_pos + nmber_of_step;
            pot_bit(ct_pos, 2);
            g3 = ct_pos;

        }

        if (pot.name == "g4")
        {
            p_pos = g4;
            t_pos_bot[3] = t_pos + nmber_of_step;
            pot_bit(ct_pos, 2);
            g4 = ct_pos;

        }

        // One-time 5 point safe bonus, cleared after use.
        if (safe == 1)
        {
            Sound.bsix();
            special_dice += 5;
            safe = 0;
        }

        // Capture case: the old common square is refreshed, and the score gets 25 on top of
        // special_dice and the steps.
        if (move_back.cut == 1)
        {
            if (p_pos <= 51)
            {
                same_Postition_Size.position_update(p_pos);
            }
            pg = pg + special_dice + nmber_of_step + 25;
            score.text = pg.ToString();
            move_back.cut = 0;

        }
        else
        {
            // Normal case: the new and old squares are both refreshed on whichever path they lie,
            // and then the score grows by special_dice plus the steps.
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
                same_Postition_Size.own_position_update(ct_pos, 2);
            }
            if (p_pos >= 52 && p_pos <= 56)
            {
                same_Postition_Size.own_position_update(p_pos, 2);
            }
            pg = pg + special_dice + nmber_of_step;
            score.text = pg.ToString();
            move_back.cut = 0;
        }
        // Runs only after the score has read nmber_of_step and special_dice.
        clear_steps();
    }

    //----------------------------------------------------------------------


}
