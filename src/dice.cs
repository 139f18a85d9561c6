/*
 * Rolls dice for a four-seat board game: a shared dice for roll and roll1 and per-seat dice
 * dp1–dp4 for bot turns. Each roll shows a blank sprite and an animation, then picks a face after
 * 0.58 seconds. rollingon picks the human face with skewed odds and, in "pvt" play, sends it to
 * the other clients through Photon; rollingon1 picks a bot face within bounds set by
 * roll_normal_bot or roll_special_bot, or reads it from gameplay_photon in "pvt" play. Both then
 * call pot_act, which tests the current seat's four pieces against the face and either lets a
 * human click them or lists them for pot_control to choose from. State passes through static
 * fields of parent_pot, pot_control and dice_controll, and through dice_Activate.startnumber,
 * which selects seat 1 to 4.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.UI;
using Hashtable = ExitGames.Client.Photon.Hashtable;
using Random = UnityEngine.Random;

public class dice : MonoBehaviour
{
    /// <summary>
    /// rolling animates the shared dice used by roll and roll1; rolling1 to rolling4 animate the
    /// seat dice dp1 to dp4 and are chosen by dice_Activate.startnumber 1 to 4.
    /// </summary>
    public Animator rolling;
    public Animator rolling1;
    public Animator rolling2;
    public Animator rolling3;
    public Animator rolling4;

    /// <summary>
    /// d_null is shown while a roll is in progress, d_start is set once in Start, and d1 to d6 are
    /// the faces that match number.
    /// </summary>
    public Sprite d_null, d_start, d1, d2, d3, d4, d5, d6;
    /// <summary>
    /// Piece objects grouped by seat: r pieces belong to seat 1 (player_status.type[0]), g pieces
    /// to seat 2 (type[1]), y pieces to seat 3 (type[2]) and b pieces to seat 4 (type[3]); each
    /// Image's raycastTarget decides whether the piece takes clicks, and its first child is
    /// switched on as a marker while the piece may move.
    /// </summary>
    public GameObject b1, b2, b3, b4, r1, r2, r3, r4, y1, y2, y3, y4, g1, g2, g3, g4;
    /// <summary>
    /// Face of the latest roll, normally 1 to 6; the path checks compare against it and it is
    /// copied to parent_pot.nmber_of_step.
    /// </summary>
    public int number;
    public dice_activate dice_Activate;
    /// <summary>
    /// Cleared at the start of every roll and set by pot_act when at least one piece of the current
    /// seat may move; if it is still false after the checks, the turn ends through wait.
    /// </summary>
    bool reactive_dice;
    pot_control pot_Control1;

    /// <summary>
    /// dp1 to dp4 are the seat dice; c_dice holds whichever one rollingon1 should show the face on.
    /// </summary>
    public GameObject dp1, dp2, dp3, dp4;
    GameObject c_dice;
    /// <summary>
    /// Bounds passed to Random.Range(int, int), whose upper bound is exclusive: 1 and 7 give 1 to
    /// 6, 1 and 6 give 1 to 5, 4 and 6 give 4 or 5, and a pair n, n+1 forces the face n.
    /// </summary>
    int start_number, range;

    dice_controll dice_Controll;
    /// <summary>
    /// Static, so every dice instance shares the latest pot_cut or pot_start result.
    /// </summary>
    static bool special_bot_dice;
    hand_animatio hand_Animatio;
    sound Sound;

    /// <summary>
    /// Score labels that pot_act refreshes when a six gives 10 points with no piece able to move.
    /// </summary>
    public Text Rscore, Bscore, Yscore, Gscore;

    //Pun
    photon_conn photon_Conn;
    gameplay_photon gameplay_Photon;


    /// <summary>
    /// Caches the scene's controllers and shows the idle face with the button enabled, so a human
    /// can roll.
    /// </summary>
    void Start()
    {
        // FindObjectOfType returns null when no such object exists, and any later call through
        // that field would then throw.
        photon_Conn = FindObjectOfType<photon_conn>();
        gameplay_Photon = FindObjectOfType<gameplay_photon>();
        gameObject.GetComponent<Image>().sprite = d_start;
        gameObject.GetComponent<Button>().enabled = true;
        dice_Activate = FindObjectOfType<dice_activate>();
        pot_Control1 = FindObjectOfType<pot_control>();

        dice_Controll = FindObjectOfType<dice_controll>();
        hand_Animatio = FindObjectOfType<hand_animatio>();
        Sound = FindObjectOfType<sound>();
        time = FindObjectOfType<time>();
        // A new session starts with the forced-six branch of roll_special_bot open.
        cooldown = false;
    }


    /// <summary>
    /// Button entry for a human roll; unlike roll1, it also clears time.skip_count[3] before
    /// starting the same sequence.
    /// </summary>
    public void roll()
    {
        time.skip_count[3] = 0;
        Sound.brool();
        reactive_dice = false;
        gameObject.GetComponent<Image>().sprite = d_null;
        // Disabling the button blocks a second press while rollingon is still waiting for the
        // face.
        gameObject.GetComponent<Button>().enabled = false;
        // time.pot_dact_call runs before the animation starts; pot_act later calls
        // time.pot_act_call for the seat.
        time.pot_dact_call();

        rolling.enabled = true;

        StartCoroutine(rollingon());
    }

    /// <summary>
    /// Same as roll, except that time.skip_count is left unchanged.
    /// </summary>
    public void roll1()
    {
        Sound.brool();
        reactive_dice = false;
        gameObject.GetComponent<Image>().sprite = d_null;
        gameObject.GetComponent<Button>().enabled = false;
        time.pot_dact_call();

        rolling.enabled = true;
        StartCoroutine(rollingon());
    }

    /// <summary>
    /// Plays the animation, waits, picks a face, shows it, sends it to the other clients in "pvt"
    /// play and passes control to pot_act; all five animators are switched off afterwards.
    /// </summary>
    IEnumerator rollingon()
    {
        // Turns off the hand animation for the seat that is rolling before the dice animation
        // starts.
        hand_Animatio.animation_off(dice_Activate.startnumber);
        rolling.SetTrigger("start"); //animation
        // The face is picked only after this wait, so the dice_controll checks below read the
        // board as it is 0.58 seconds after the press.
        yield return new WaitForSeconds(0.58f);

        // In s_bot mode only, dice_Controll.home_check is called with the current seat and
        // player_status.position_of_sbot before the face is picked.
        if (free_chose_color.s_bot_status)
        {
            dice_Controll.home_check(dice_Activate.startnumber, player_status.position_of_sbot);
        }

        // redraw starts true so that the loop body runs at least once; number is reset to 0 so
        // that a six left from the previous roll cannot skip the draw.
        bool redraw = true;
        number = 0;
        // When pot_startH returns true, dice_controll.final_number is loaded first, but only a
        // preset of 6 survives: the draw below replaces any other value.
        if (dice_Controll.pot_startH(dice_Activate.startnumber))
        {
            Debug.Log("enter");
            number = dice_controll.final_number;
        }

        while (redraw)
        {
            // A preset 6 skips the random draw entirely.
            if (number != 6)
            {
                // Random.Range(1, 11) gives 1 to 10, so 6 to 10 is 5 chances in 10 to draw from 1
                // to 6 and otherwise from 1 to 5; a six therefore comes up with chance 0.5 × 1/6 =
                // 1/12.
                if (Random.Range(1, 11) >= 6)
                {
                    Debug.Log("Random human 6");
                    number = Random.Range(1, 7);
                }
                else
                {
                    Debug.Log("Random human not");
                    number = Random.Range(1, 6);
                }

                // In s_bot mode with parent_pot.hb above 2, this second draw replaces the first
                // one: 8 to 10 is 3 chances in 10 for the 1 to 6 range, so a six comes up with
                // chance 0.3 × 1/6 = 1/20.
                if (free_chose_color.s_bot_status && parent_pot.hb > 2)
                {
                    if (Random.Range(1, 11) >= 8)
                    {
                        Debug.Log("Random human 6");
                        number = Random.Range(1, 7);
                    }
                    else
                    {
                        Debug.Log("Random human not");
                        number = Random.Range(1, 6);
                    }
                }
            }

            // In s_bot mode the draw repeats until the face matches none of the four
            // dice_controll.not_number entries; in every other mode one pass is taken.
            if (free_chose_color.s_bot_status)
            {
                if (dice_controll.not_number[0] == number || dice_controll.not_number[1] == number ||
                    dice_controll.not_number[2] == number || dice_controll.not_number[3] == number)
                {
                    redraw = true;
                }
                else
                {
                    redraw = false;
                }
            }
            else
            {
                redraw = false;
            }
        }


        // Shows the face that matches number; a value outside 1 to 6 would leave d_null in place.
        if (number == 1)
        {
            GetComponent<Image>().sprite = d1;
        }

        if (number == 2)
        {
            GetComponent<Image>().sprite = d2;
        }

        if (number == 3)
        {
            GetComponent<Image>().sprite = d3;
        }

        if (number == 4)
        {
            GetComponent<Image>().sprite = d4;
        }

        if (number == 5)
        {
            GetComponent<Image>().sprite = d5;
        }

        // A six plays its own sound, adds one to parent_pot.chance and adds 10 to
        // parent_pot.special_dice; wait clears special_dice when the turn ends without a move.
        if (number == 6)
        {
            Sound.bsix();
            GetComponent<Image>().sprite = d6;
            parent_pot.chance += 1;
            parent_pot.special_dice += 10;
        }

        // In "pvt" play the face is sent as a string inside an object array with event code 7, to
        // every other client only and over a reliable channel.
        if (player_status.game_play_type == "pvt")
        {
            byte evCode = 7;
            object[] content = new object[] { number.ToString() };
            RaiseEventOptions raiseEventOptions = new RaiseEventOptions { Receivers = ReceiverGroup.Others };
            SendOptions sendOptions = new SendOptions { Reliability = true };
            PhotonNetwork.RaiseEvent(evCode, content, raiseEventOptions, sendOptions);
        }

        // The step count that pieces read when they move is taken from this face.
        parent_pot.nmber_of_step = number;

        // All five animators are switched off, not only the shared one that ran.
        rolling.enabled = false;
        rolling1.enabled = false;
        rolling2.enabled = false;
        rolling3.enabled = false;
        rolling4.enabled = false;

        // The face is final here, so the movable pieces can now be worked out.
        pot_act();
    }


    /// <summary>
    /// For the seat in dice_Activate.startnumber, tests each piece with the two path checks against
    /// number. A human seat gets click targets and markers; a bot or sbot seat gets its movable
    /// piece names listed in pot_control.pot_list and hands over to pot_control. If no piece can
    /// move, the turn closes through wait.
    /// </summary>
    public void pot_act()
    {
        // Starts the piece phase in time for this seat and sets parent_pot.potTime before any
        // piece may be moved.
        time.pot_act_call(dice_Activate.startnumber);
        parent_pot.potTime = true;

        // Seat 1 uses the r pieces and player_status.type[0].
        if (dice_Activate.startnumber == 1)
        {
            if (player_status.type[0] == "human")
            {
                // A piece qualifies through either path check; enabling its raycastTarget and its
                // first child lets the player click it.
                if (pot_check_commonpath(parent_pot.r1) || pot_check_personalpath(parent_pot.r1))
                {
                    r1.GetComponent<Image>().raycastTarget = true;
                    r1.transform.GetChild(0).gameObject.SetActive(true);
                    reactive_dice = true;
                }

                if (pot_check_commonpath(parent_pot.r2) || pot_check_personalpath(parent_pot.r2))
                {
                    r2.GetComponent<Image>().raycastTarget = true;
                    r2.transform.GetChild(0).gameObject.SetActive(true);
                    reactive_dice = true;
                }

                if (pot_check_commonpath(parent_pot.r3) || pot_check_personalpath(parent_pot.r3))
                {
                    r3.GetComponent<Image>().raycastTarget = true;
                    r3.transform.GetChild(0).gameObject.SetActive(true);
                    reactive_dice = true;
                }

                if (pot_check_commonpath(parent_pot.r4) || pot_check_personalpath(parent_pot.r4))
                {
                    r4.GetComponent<Image>().raycastTarget = true;
                    r4.transform.GetChild(0).gameObject.SetActive(true);
                    reactive_dice = true;
                }
            }

            // Bot seats write their movable pieces into pot_control.pot_list starting again at
            // index 0, so entries past pot_number can still hold names from an earlier turn.
            if (player_status.type[0] == "bot" || player_status.type[0] == "sbot")
            {
                pot_control.pot_number = 0;
                // Starting ait does not hold up the lines below: StartCoroutine returns at the
                // coroutine's first yield.
                StartCoroutine(ait());
                if (pot_check_commonpath(parent_pot.r1) || pot_check_personalpath(parent_pot.r1))
                {
                    pot_control.pot_list[pot_control.pot_number] = "r1";
                    pot_control.pot_number++;
                    // Clicks stay off for a bot's pieces so that a touch cannot move them.
                    r1.GetComponent<Image>().raycastTarget = false;
                    reactive_dice = true;
                }

                if (pot_check_commonpath(parent_pot.r2) || pot_check_personalpath(parent_pot.r2))
                {
                    pot_control.pot_list[pot_control.pot_number] = "r2";
                    pot_control.pot_number++;
                    r2.GetComponent<Image>().raycastTarget = false;
                    reactive_dice = true;
                }

                if (pot_check_commonpath(parent_pot.r3) || pot_check_personalpath(parent_pot.r3))
                {
                    pot_control.pot_list[pot_control.pot_number] = "r3";
                    pot_control.pot_number++;
                    r3.GetComponent<Image>().raycastTarget = false;
                    reactive_dice = true;
                }

                if (pot_check_commonpath(parent_pot.r4) || pot_check_personalpath(parent_pot.r4))
                {
                    pot_control.pot_list[pot_control.pot_number] = "r4";
                    pot_control.pot_number++;
                    r4.GetComponent<Image>().raycastTarget = false;
                    reactive_dice = true;
                }

                // pot_choose1 is called only when at least one name was listed.
                if (reactive_dice)
                {
                    pot_Control1.pot_choose1();
                }
            }
        }

        // Seat 2 uses the g pieces and player_status.type[1].
        if (dice_Activate.startnumber == 2)
        {
            if (player_status.type[1] == "human")
            {
                if (pot_check_commonpath(parent_pot.g1) || pot_check_personalpath(parent_pot.g1))
                {
                    g1.GetComponent<Image>().raycastTarget = true;
                    g1.transform.GetChild(0).gameObject.SetActive(true);
                    reactive_dice = true;
                }

                if (pot_check_commonpath(parent_pot.g2) || pot_check_personalpath(parent_pot.g2))
                {
                    g2.GetComponent<Image>().raycastTarget = true;
                    g2.transform.GetChild(0).gameObject.SetActive(true);
                    reactive_dice = true;
                }

                if (pot_check_commonpath(parent_pot.g3) || pot_check_personalpath(parent_pot.g3))
                {
                    g3.GetComponent<Image>().raycastTarget = true;
                    g3.transform.GetChild(0).gameObject.SetActive(true);
                    reactive_dice = true;
                }

                if (pot_check_commonpath(parent_pot.g4) || pot_check_personalpath(parent_pot.g4))
                {
                    g4.GetComponent<Image>().raycastTarget = true;
                    g4.transform.GetChild(0).gameObject.SetActive(true);
                    reactive_dice = true;
                }
            }

            if (player_status.type[1] == "bot" || player_status.type[1] == "sbot")
            {
                pot_control.pot_number = 0;
                StartCoroutine(ait());
                if (pot_check_commonpath(parent_pot.g1) || pot_check_personalpath(parent_pot.g1))
                {
                    pot_control.pot_list[pot_control.pot_number] = "g1";
                    pot_control.pot_number++;
                    g1.GetComponent<Image>().raycastTarget = false;
                    reactive_dice = true;
                }

                if (pot_check_commonpath(parent_pot.g2) || pot_check_personalpath(parent_pot.g2))
                {
                    pot_control.pot_list[pot_control.pot_number] = "g2";
                    pot_control.pot_number++;
                    g2.GetComponent<Image>().raycastTarget = false;
                    reactive_dice = true;
                }

                if (pot_check_commonpath(parent_pot.g3) || pot_check_personalpath(parent_pot.g3))
                {
                    pot_control.pot_list[pot_control.pot_number] = "g3";
                    pot_control.pot_number++;
                    g3.GetComponent<Image>().raycastTarget = false;
                    reactive_dice = true;
                }

                if (pot_check_commonpath(parent_pot.g4) || pot_check_personalpath(parent_pot.g4))
                {
                    pot_control.pot_list[pot_control.pot_number] = "g4";
                    pot_control.pot_number++;
                    g4.GetComponent<Image>().raycastTarget = false;
                    reactive_dice = true;
                }

                if (reactive_dice)
                {
                    // For seat 2 only, pot_choose2 is skipped in "pvt" play.
                    if (player_status.game_play_type != "pvt")
                    {
                        pot_Control1.pot_choose2();
                    }
                }
            }
        }


        // Seat 3 uses the y pieces and player_status.type[2].
        if (dice_Activate.startnumber == 3)
        {
            if (player_status.type[2] == "human")
            {
                if (pot_check_commonpath(parent_pot.y1) || pot_check_personalpath(parent_pot.y1))
                {
                    y1.GetComponent<Image>().raycastTarget = true;
                    y1.transform.GetChild(0).gameObject.SetActive(true);
                    reactive_dice = true;
                }

                if (pot_check_commonpath(parent_pot.y2) || pot_check_personalpath(parent_pot.y2))
                {
                    y2.GetComponent<Image>().raycastTarget = true;
                    y2.transform.GetChild(0).gameObject.SetActive(true);
                    reactive_dice = true;
                }

                if (pot_check_commonpath(parent_pot.y3) || pot_check_personalpath(parent_pot.y3))
                {
                    y3.GetComponent<Image>().raycastTarget = true;
                    y3.transform.GetChild(0).gameObject.SetActive(true);
                    reactive_dice = true;
                }

                if (pot_check_commonpath(parent_pot.y4) || pot_check_personalpath(parent_pot.y4))
                {
                    y4.GetComponent<Image>().raycastTarget = true;
                    y4.transform.GetChild(0).gameObject.SetActive(true);
                    reactive_dice = true;
                }
            }

            if (player_status.type[2] == "bot" || player_status.type[2] == "sbot")
            {
                pot_control.pot_number = 0;
                StartCoroutine(ait());
                if (pot_check_commonpath(parent_pot.y1) || pot_check_personalpath(parent_pot.y1))
                {
                    pot_control.pot_list[pot_control.pot_number] = "y1";
                    pot_control.pot_number++;
                    y1.GetComponent<Image>().raycastTarget = false;
                    reactive_dice = true;
                }

                if (pot_check_commonpath(parent_pot.y2) || pot_check_personalpath(parent_pot.y2))
                {
                    pot_control.pot_list[pot_control.pot_number] = "y2";
                    pot_control.pot_number++;
                    y2.GetComponent<Image>().raycastTarget = false;
                    reactive_dice = true;
                }

                if (pot_check_commonpath(parent_pot.y3) || pot_check_personalpath(parent_pot.y3))
                {
                    pot_control.pot_list[pot_control.pot_number] = "y3";
                    pot_control.pot_number++;
                    y3.GetComponent<Image>().raycastTarget = false;
                    reactive_dice = true;
                }

                if (pot_check_commonpath(parent_pot.y4) || pot_check_personalpath(parent_pot.y4))
                {
                    pot_control.pot_list[pot_control.pot_number] = "y4";
                    pot_control.pot_number++;
                    y4.GetComponent<Image>().raycastTarget = false;
                    reactive_dice = true;
                }

                if (reactive_dice)
                {
                    pot_Control1.pot_choose3();
                }
            }
        }


        // Seat 4 uses the b pieces and player_status.type[3]; its human branch also fills
        // pot_control.pot_list so that a single option can be played at once.
        if (dice_Activate.startnumber == 4)
        {
            if (player_status.type[3] == "human")
            {
                pot_control.pot_number = 0;

                if (pot_check_commonpath(parent_pot.b1) || pot_check_personalpath(parent_pot.b1))
                {
                    pot_control.pot_list[pot_control.pot_number] = "b1";
                    pot_control.pot_number++;
                    b1.GetComponent<Image>().raycastTarget = true;
                    b1.transform.GetChild(0).gameObject.SetActive(true);
                    reactive_dice = true;
                }

                if (pot_check_commonpath(parent_pot.b2) || pot_check_personalpath(parent_pot.b2))
                {
                    pot_control.pot_list[pot_control.pot_number] = "b2";
                    pot_control.pot_number++;
                    b2.transform.GetChild(0).gameObject.SetActive(true);
                    b2.GetComponent<Image>().raycastTarget = true;
                    reactive_dice = true;
                }

                if (pot_check_commonpath(parent_pot.b3) || pot_check_personalpath(parent_pot.b3))
                {
                    pot_control.pot_list[pot_control.pot_number] = "b3";
                    pot_control.pot_number++;
                    b3.transform.GetChild(0).gameObject.SetActive(true);
                    b3.GetComponent<Image>().raycastTarget = true;
                    reactive_dice = true;
                }

                if (pot_check_commonpath(parent_pot.b4) || pot_check_personalpath(parent_pot.b4))
                {
                    pot_control.pot_list[pot_control.pot_number] = "b4";
                    pot_control.pot_number++;
                    b4.transform.GetChild(0).gameObject.SetActive(true);
                    b4.GetComponent<Image>().raycastTarget = true;
                    reactive_dice = true;
                }

                // With exactly one movable piece the move is made without a click: for example, if
                // only b3 passes, pot_list[0] is "b3", every b piece loses its click target and
                // b3's Blue_pot.move_step runs.
                if (pot_control.pot_number == 1)
                {
                    b1.GetComponent<Image>().raycastTarget = false;
                    b2.GetComponent<Image>().raycastTarget = false;
                    b3.GetComponent<Image>().raycastTarget = false;
                    b4.GetComponent<Image>().raycastTarget = false;

                    if (pot_control.pot_list[0] == "b1")
                    {
                        b1.GetComponent<Blue_pot>().move_step();
                    }
                    else if (pot_control.pot_list[0] == "b2")
                    {
                        b2.GetComponent<Blue_pot>().move_step();
                    }
                    else if (pot_control.pot_list[0] == "b3")
                    {
                        b3.GetComponent<Blue_pot>().move_step();
                    }
                    else if (pot_control.pot_list[0] == "b4")
                    {
                        b4.GetComponent<Blue_pot>().move_step();
                    }
                }
            }


            // Bot and sbot handling for seat 4 works the same way as for the other seats.
            if (player_status.type[3] == "bot" || player_status.type[3] == "sbot")
            {
                pot_control.pot_number = 0;
                StartCoroutine(ait());
                if (pot_check_commonpath(parent_pot.b1) || pot_check_personalpath(parent_pot.b1))
                {
                    pot_control.pot_list[pot_control.pot_number] = "b1";
                    pot_control.pot_number++;
                    b1.GetComponent<Image>().raycastTarget = false;
                    reactive_dice = true;
                }

                if (pot_check_commonpath(parent_pot.b2) || pot_check_personalpath(parent_pot.b2))
                {
                    pot_control.pot_list[pot_control.pot_number] = "b2";
                    pot_control.pot_number++;
                    b2.GetComponent<Image>().raycastTarget = false;
                    reactive_dice = true;
                }

                if (pot_check_commonpath(parent_pot.b3) || pot_check_personalpath(parent_pot.b3))
                {
                    pot_control.pot_list[pot_control.pot_number] = "b3";
                    pot_control.pot_number++;
                    b3.GetComponent<Image>().raycastTarget = false;
                    reactive_dice = true;
                }

                if (pot_check_commonpath(parent_pot.b4) || pot_check_personalpath(parent_pot.b4))
                {
                    pot_control.pot_list[pot_control.pot_number] = "b4";
                    pot_control.pot_number++;
                    b4.GetComponent<Image>().raycastTarget = false;
                    reactive_dice = true;
                }

                if (reactive_dice)
                {
                    pot_Control1.pot_choose4();
                }
            }
        }

        // Reached when no piece of the seat could move with this face.
        if (!reactive_dice)
        {
            // A six that cannot be used still gives the seat 10 points, and its label is
            // refreshed.
            if (number == 6)
            {
                if (dice_Activate.startnumber == 1)
                {
                    parent_pot.pr += 10;
                    Rscore.text = parent_pot.pr.ToString();
                }

                if (dice_Activate.startnumber == 2)
                {
                    parent_pot.pg += 10;
                    Gscore.text = parent_pot.pg.ToString();
                }

                if (dice_Activate.startnumber == 3)
                {
                    parent_pot.py += 10;
                    Yscore.text = parent_pot.py.ToString();
                }

                if (dice_Activate.startnumber == 4)
                {
                    parent_pot.pb += 10;
                    Bscore.text = parent_pot.pb.ToString();
                }
            }

            // The piece phase is closed in time, and after wait's delay dice_activate takes over
            // again.
            time.pot_dact_call();
            StartCoroutine(wait());
        }
    }


    /// <summary>
    /// Common-path test: a value of -1 passes only on a six, 0 to 51 passes for any face, and
    /// anything else fails; for example -1 with a 4 fails and 30 with a 2 passes.
    /// </summary>
    bool pot_check_commonpath(int a)
    {
        if (a == -1)
        {
            if (number == 6)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        if (0 <= a && a <= 51)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Personal-path test for values above 51: the piece passes only if 57 minus its value is at
    /// least the face, so 54 passes with a 3 (57 − 54 = 3) but fails with a 4; values of 51 or less
    /// always fail here.
    /// </summary>
    bool pot_check_personalpath(int a)
    {
        if (a > 51)
        {
            if ((57 - a) >= number)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Turns off the click target and the first-child marker on all sixteen pieces, whichever seat
    /// is playing.
    /// </summary>
    public void clear_pot()
    {
        r1.GetComponent<Image>().raycastTarget = false;
        r2.GetComponent<Image>().raycastTarget = false;
        r3.GetComponent<Image>().raycastTarget = false;
        r4.GetComponent<Image>().raycastTarget = false;
        b1.GetComponent<Image>().raycastTarget = false;
        b2.GetComponent<Image>().raycastTarget = false;
        b3.GetComponent<Image>().raycastTarget = false;
        b4.GetComponent<Image>().raycastTarget = false;
        y1.GetComponent<Image>().raycastTarget = false;
        y2.GetComponent<Image>().raycastTarget = false;
        y3.GetComponent<Image>().raycastTarget = false;
        y4.GetComponent<Image>().raycastTarget = false;
        g1.GetComponent<Image>().raycastTarget = false;
        g2.GetComponent<Image>().raycastTarget = false;
        g3.GetComponent<Image>().raycastTarget = false;
        g4.GetComponent<Image>().raycastTarget = false;


        b1.transform.GetChild(0).gameObject.SetActive(false);
        b2.transform.GetChild(0).gameObject.SetActive(false);
        b3.transform.GetChild(0).gameObject.SetActive(false);
        b4.transform.GetChild(0).gameObject.SetActive(false);
        r1.transform.GetChild(0).gameObject.SetActive(false);
        r2.transform.GetChild(0).gameObject.SetActive(false);
        r3.transform.GetChild(0).gameObject.SetActive(false);
        r4.transform.GetChild(0).gameObject.SetActive(false);
        g1.transform.GetChild(0).gameObject.SetActive(false);
        g2.transform.GetChild(0).gameObject.SetActive(false);
        g3.transform.GetChild(0).gameObject.SetActive(false);
        g4.transform.GetChild(0).gameObject.SetActive(false);
        y1.transform.GetChild(0).gameObject.SetActive(false);
        y2.transform.GetChild(0).gameObject.SetActive(false);
        y3.transform.GetChild(0).gameObject.SetActive(false);
        y4.transform.GetChild(0).gameObject.SetActive(false);
    }

    /// <summary>
    /// Clears parent_pot.special_dice at once, then after 0.6 seconds calls
    /// dice_Activate.dice_act1.
    /// </summary>
    public IEnumerator wait()
    {
        parent_pot.special_dice = 0;
        yield return new WaitForSeconds(0.6f);
        dice_Activate.dice_act1();
    }

    //bot version

    //This one is normal version of Special bot
    public void roll_normal_bot()
    {
        // Bot roll with plain odds: every face 1 to 6 is equally likely unless "pvt" play supplies
        // the face in rollingon1.
        Sound.brool();
        // start_number 1 and an exclusive range of 7 give Random.Range(1, 7), that is 1 to 6.
        start_number = 1;
        range = 7;
        // Each seat blanks and locks its own dice, enables its animator and starts rollingon1.
        if (dice_Activate.startnumber == 1)
        {
            reactive_dice = false;
            dp1.gameObject.GetComponent<Image>().sprite = d_null;
            dp1.gameObject.GetComponent<Button>().enabled = false;
            rolling1.enabled = true;
            StartCoroutine(rollingon1());
            // c_dice is set after StartCoroutine, which is enough because rollingon1 reads it only
            // after its first wait.
            c_dice = dp1;
        }

        if (dice_Activate.startnumber == 2)
        {
            reactive_dice = false;
            dp2.gameObject.GetComponent<Image>().sprite = d_null;
            dp2.gameObject.GetComponent<Button>().enabled = false;
            rolling2.enabled = true;
            StartCoroutine(rollingon1());
            c_dice = dp2;
        }

        if (dice_Activate.startnumber == 3)
        {
            reactive_dice = false;
            dp3.gameObject.GetComponent<Image>().sprite = d_null;
            dp3.gameObject.GetComponent<Button>().enabled = false;
            rolling3.enabled = true;
            StartCoroutine(rollingon1());
            c_dice = dp3;
        }

        if (dice_Activate.startnumber == 4)
        {
            reactive_dice = false;
            dp4.gameObject.GetComponent<Image>().sprite = d_null;
            dp4.gameObject.GetComponent<Button>().enabled = false;
            rolling4.enabled = true;
            StartCoroutine(rollingon1());
            c_dice = dp4;
        }
    }

    //This is special bot all algorithms
    public void roll_special_bot()
    {
        // Sets the face bounds for an sbot roll from dice_controll's checks, in priority order
        // pot_cut, pot_start, then home_check_bot, and falls back to skewed random bounds. The
        // seat dice are then prepared and rollingon1 is started, as in roll_normal_bot.
        Sound.brool();
        if (dice_Activate.startnumber == 1)
        {
            // A true result from pot_cut fixes the face to dice_controll.final_number through the
            // bounds final_number and final_number + 1.
            special_bot_dice = dice_Controll.pot_cut(dice_Activate.startnumber);
            if (special_bot_dice)
            {
                start_number = dice_controll.final_number;
                range = dice_controll.final_number + 1;
            }
            else
            {
                // Only when pot_cut fails is pot_start asked; its true result also forces
                // final_number in the next step.
                special_bot_dice = dice_Controll.pot_start(dice_Activate.startnumber);
            }

            // When pot_cut has already succeeded, this repeats the same bounds.
            if (special_bot_dice)
            {
                start_number = dice_controll.final_number;
                range = dice_controll.final_number + 1;
            }
            else if (dice_Controll.home_check_bot(player_status.position_of_sbot) && cooldown == false)
            {
                // r_int_sb is 1 to 10 and picks among the home-check outcomes below when
                // home_number does not decide the face.
                int r_int_sb = Random.Range(1, 11);
                // A positive dice_controll.home_number forces that face.
                if (dice_controll.home_number > 0)
                {
                    start_number = dice_controll.home_number;
                    range = dice_controll.home_number + 1;
                }
                else if (r_int_sb >= 7)
                {
                    // r_int_sb of 7 to 10 (4 chances in 10) forces a six and sets cooldown, so the
                    // next sbot roll skips this home branch and clears cooldown in the fallback.
                    cooldown = true;
                    start_number = 6;
                    range = 7;
                }
                else if (r_int_sb >= 4 && r_int_sb < 7)
                {
                    // r_int_sb of 4 to 6 (3 chances in 10) gives Random.Range(4, 6), that is a 4
                    // or a 5.
                    start_number = 4;
                    range = 6;
                }
                else
                {
                    // r_int_sb of 1 to 3 leaves all six faces open.
                    start_number = 1;
                    range = 7;
                }
            }
            else
            {
                // cooldown is cleared only in this fallback; here 7 chances in 10 use 1 to 5 and 3
                // in 10 use 1 to 6, so a six comes up with chance 0.3 × 1/6 = 1/20.
                cooldown = false;
                if (Random.Range(1, 11) >= 4)
                {
                    start_number = 1;
                    range = 6;
                }
                else
                {
                    start_number = 1;
                    range = 7;
                }
            }

            // Same seat-dice preparation as roll_normal_bot, with c_dice set after the coroutine
            // starts.
            reactive_dice = false;
            dp1.gameObject.GetComponent<Image>().sprite = d_null;
            dp1.gameObject.GetComponent<Button>().enabled = false;
            rolling1.enabled = true;
            StartCoroutine(rollingon1());
            c_dice = dp1;
        }


        // Seat 2 repeats the seat 1 logic with dp2 and rolling2.
        if (dice_Activate.startnumber == 2)
        {
            special_bot_dice = dice_Controll.pot_cut(dice_Activate.startnumber);
            if (special_bot_dice)
            {
                start_number = dice_controll.final_number;
                range = dice_controll.final_number + 1;
            }
            else
            {
                special_bot_dice = dice_Controll.pot_start(dice_Activate.startnumber);
            }

            if (special_bot_dice)
            {
                start_number = dice_controll.final_number;
                range = dice_controll.final_number + 1;
            }
            else if (dice_Controll.home_check_bot(player_status.position_of_sbot) && cooldown == false)
            {
                int r_int_sb = Random.Range(1, 11);
                if (dice_controll.home_number > 0)
                {
                    start_number = dice_controll.home_number;
                    range = dice_controll.home_number + 1;
                }
                else if (r_int_sb >= 7)
                {
                    cooldown = true;
                    start_number = 6;
                    range = 7;
                }
                else if (r_int_sb >= 4 && r_int_sb < 7)
                {
                    start_number = 4;
                    range = 6;
                }
                else
                {
                    start_number = 1;
                    range = 7;
                }
            }
            else
            {
                cooldown = false;
                if (Random.Range(1, 11) >= 4)
                {
                    start_number = 1;
                    range = 6;
                }
                else
                {
                    start_number = 1;
                    range = 7;
                }
            }

            reactive_dice = false;
            dp2.gameObject.GetComponent<Image>().sprite = d_null;
            dp2.gameObject.GetComponent<Button>().enabled = false;
            rolling2.enabled = true;
            StartCoroutine(rollingon1());
            c_dice = dp2;
        }


        // Seat 3 repeats the seat 1 logic with dp3 and rolling3.
        if (dice_Activate.startnumber == 3)
        {
            special_bot_dice = dice_Controll.pot_cut(dice_Activate.startnumber);
            if (special_bot_dice)
            {
                start_number = dice_controll.final_number;
                range = dice_controll.final_number + 1;
            }
            else
            {
                special_bot_dice = dice_Controll.pot_start(dice_Activate.startnumber);
            }

            if (special_bot_dice)
            {
                start_number = dice_controll.final_number;
                range = dice_controll.final_number + 1;
            }
            else if (dice_Controll.home_check_bot(player_status.position_of_sbot) && cooldown == false)
            {
                int r_int_sb = Random.Range(1, 11);
                if (dice_controll.home_number > 0)
                {
                    start_number = dice_controll.home_number;
                    range = dice_controll.home_number + 1;
                }
                else if (r_int_sb >= 7)
                {
                    cooldown = true;
                    start_number = 6;
                    range = 7;
                }
                else if (r_int_sb >= 4 && r_int_sb < 7)
                {
                    start_number = 4;
                    range = 6;
                }
                else
                {
                    start_number = 1;
                    range = 7;
                }
            }
            else
            {
                cooldown = false;
                if (Random.Range(1, 11) >= 4)
                {
                    start_number = 1;
                    range = 6;
                }
                else
                {
                    start_number = 1;
                    range = 7;
                }
            }

            reactive_dice = false;
            dp3.gameObject.GetComponent<Image>().sprite = d_null;
            dp3.gameObject.GetComponent<Button>().enabled = false;
            rolling3.enabled = true;
            StartCoroutine(rollingon1());
            c_dice = dp3;
        }


        // Seat 4 repeats the seat 1 logic with dp4 and rolling4.
        if (dice_Activate.startnumber == 4)
        {
            special_bot_dice = dice_Controll.pot_cut(dice_Activate.startnumber);
            if (special_bot_dice)
            {
                start_number = dice_controll.final_number;
                range = dice_controll.final_number + 1;
            }
            else
            {
                special_bot_dice = dice_Controll.pot_start(dice_Activate.startnumber);
            }

            if (special_bot_dice)
            {
                start_number = dice_controll.final_number;
                range = dice_controll.final_number + 1;
            }
            else if (dice_Controll.home_check_bot(player_status.position_of_sbot) && cooldown == false)
            {
                int r_int_sb = Random.Range(1, 11);
                if (dice_controll.home_number > 0)
                {
                    start_number = dice_controll.home_number;
                    range = dice_controll.home_number + 1;
                }
                else if (r_int_sb >= 7)
                {
                    cooldown = true;
                    start_number = 6;
                    range = 7;
                }
                else if (r_int_sb >= 4 && r_int_sb < 7)
                {
                    start_number = 4;
                    range = 6;
                }
                else
                {
                    start_number = 1;
                    range = 7;
                }
            }
            else
            {
                cooldown = false;
                if (Random.Range(1, 11) >= 4)
                {
                    start_number = 1;
                    range = 6;
                }
                else
                {
                    start_number = 1;
                    range = 7;
                }
            }

            reactive_dice = false;
            dp4.gameObject.GetComponent<Image>().sprite = d_null;
            dp4.gameObject.GetComponent<Button>().enabled = false;
            rolling4.enabled = true;
            StartCoroutine(rollingon1());
            c_dice = dp4;
        }
    }

    /// <summary>
    /// Waits 1.9 seconds and ends without doing anything more.
    /// </summary>
    IEnumerator ait()
    {
        yield return new WaitForSeconds(1.9f);
    }

    /// <summary>
    /// Seat-dice counterpart of rollingon: animates the current seat's dice, picks the face after
    /// 0.58 seconds, shows it on c_dice, records a six and calls pot_act.
    /// </summary>
    IEnumerator rollingon1()
    {
        // Closes any piece phase in time before the bot's dice animates.
        time.pot_dact_call();
        if (dice_Activate.startnumber == 1)
        {
            //animation
            rolling1.enabled = true;
            rolling1.SetTrigger("start");
        }

        if (dice_Activate.startnumber == 2)
        {
            //animation
            rolling2.enabled = true;
            rolling2.SetTrigger("start");
        }

        if (dice_Activate.startnumber == 3)
        {
            //animation
            rolling3.enabled = true;
            rolling3.SetTrigger("start");
        }

        if (dice_Activate.startnumber == 4)
        {
            //animation
            rolling4.enabled = true;
            rolling4.SetTrigger("start");
        }

        yield return new WaitForSeconds(0.58f);
        // In "pvt" play the face is read from gameplay_photon.dice_number rather than drawn, so
        // start_number and range have no effect; other modes draw from those bounds.
        if (player_status.game_play_type == "pvt")
        {
            number = gameplay_photon.dice_number;
        }
        else
        {
            number = Random.Range(start_number, range);
        }

        // A face outside 1 to 6 sets no sprite, so d_null stays while the value still becomes
        // nmber_of_step.
        if (number == 1)
        {
            c_dice.gameObject.GetComponent<Image>().sprite = d1;
        }

        if (number == 2)
        {
            c_dice.gameObject.GetComponent<Image>().sprite = d2;
        }

        if (number == 3)
        {
            c_dice.gameObject.GetComponent<Image>().sprite = d3;
        }

        if (number == 4)
        {
            c_dice.gameObject.GetComponent<Image>().sprite = d4;
        }

        if (number == 5)
        {
            c_dice.gameObject.GetComponent<Image>().sprite = d5;
        }

        // A six updates chance and special_dice as in rollingon, but no six sound is played on
        // this path.
        if (number == 6)
        {
            c_dice.gameObject.GetComponent<Image>().sprite = d6;
            parent_pot.chance += 1;
            parent_pot.special_dice += 10;
        }

        parent_pot.nmber_of_step = number;

        // Only the animator of the seat that rolled is switched off.
        if (dice_Activate.startnumber == 1)
        {
            rolling1.enabled = false;
        }

        if (dice_Activate.startnumber == 2)
        {
            rolling2.enabled = false;
        }

        if (dice_Activate.startnumber == 3)
        {
            rolling3.enabled = false;
        }

        if (dice_Activate.startnumber == 4)
        {
            rolling4.enabled = false;
        }

        // From here the bot face goes through the same movable-piece checks as a human face.
        pot_act();
    }


    /// <summary>
    /// Moves the blue piece with the highest position among those whose click target is on, using
    /// parent_pot.b1 to b4; if no piece is clickable, nothing moves.
    /// </summary>
    public void AutoMove()
    {
        // The positions are copied so that sorting leaves parent_pot unchanged.
        int[] arrayDice = new int[4];
        arrayDice[0] = parent_pot.b1;
        arrayDice[1] = parent_pot.b2;
        arrayDice[2] = parent_pot.b3;
        arrayDice[3] = parent_pot.b4;

        // Ascending sort; for example b1 = 5, b2 = −1, b3 = 30, b4 = 12 gives [−1, 5, 12, 30].
        Array.Sort(arrayDice);

        // Walks from the largest value down; in the example 30 is tried first, which maps back to
        // b3.
        for (int i = 3; i >= 0; i--)
        {
            // The else-if chain maps a value to the first piece in order b1, b2, b3, b4 that has
            // it, so when positions are equal the lower-numbered piece is checked.
            if (arrayDice[i] == parent_pot.b1)
            {
                Debug.Log("b1 " + arrayDice[i]);

                // A raycastTarget switched on by pot_act marks the piece as movable; the first
                // match that is movable is moved and the loop stops.
                if (b1.GetComponent<Image>().raycastTarget == true)
                {
                    b1.GetComponent<Blue_pot>().move_step();
                    break;
                }
            }
            else if (arrayDice[i] == parent_pot.b2)
            {
                Debug.Log("b2 " + arrayDice[i]);

                if (b2.GetComponent<Image>().raycastTarget == true)
                {
                    b2.GetComponent<Blue_pot>().move_step();
                    break;
                }
            }
            else if (arrayDice[i] == parent_pot.b3)
            {
                Debug.Log("b3 " + arrayDice[i]);

                if (b3.GetComponent<Image>().raycastTarget == true)
                {
                    b3.GetComponent<Blue_pot>().move_step();
                    break;
                }
            }
            else if (arrayDice[i] == parent_pot.b4)
            {
                Debug.Log("b4 " + arrayDice[i]);

                if (b4.GetComponent<Image>().raycastTarget == true)
                {
                    b4.GetComponent<Blue_pot>().move_step();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Timer controller found in Start; roll uses its skip_count, and the roll and piece phases are
    /// opened and closed through pot_act_call and pot_dact_call.
    /// </summary>
    private time time;

    /// <summary>
    /// Shared by all four seats in roll_special_bot: set when the home branch forces a six and
    /// cleared only by the fallback branch.
    /// </summary>
    private bool cooldown;
}
