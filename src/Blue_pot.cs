using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Moves one blue token per instance; human moves animate this object, bot moves animate the static
/// pot chosen from pot_control.pot_final. Position -1 means the token has not left its start yet.
/// </summary>
public class Blue_pot : parent_pot   // inherited clas from parent_pot class
{
    
    int ct_pos;                 //current positon of the pot on the board
    int t_pos;                  //target position of the pot on the board
    int p_pos;                  //previous position of the pot on the board (decalared to handle the death of a opponent pot)
    public Animator Ab1;        //animation controller for the animationn of walking step_wise and diong animation
    public Animator Ab2;        //animation controller for the aniamtion of walking step_wise and dying animation
    public Animator Ab3;        //animation controller for the animation of walking step_wise and dying animation
    public Animator Ab4;        //animation controller for the animation of walking satep_wise and dying animation
    public GameObject b10;      //gameobject 
    public GameObject b20;      //gameobject 
    public GameObject b30;      //gameobject 
    public GameObject b40;      //gameobject 
    public static GameObject pot;
    private int[] t_pos_bot = new int[4];           //to store target positions of the pot wile moves by bot 
    public ParticleSystem home;                     //particle system to show the firework after reaching home
    public Text score;                              //text obeject to show the score of the player
    string photon_pot;                              //to store string value of the gameobject to comunicate with the player

    private void Start()
    {
        home.Stop();
    }
    /// <summary>
    /// Moves only when a dice value is pending; dice1.clear_pot runs before the coroutine starts so
    /// no second token can be chosen for the same roll.
    /// </summary>
    public void move_step()
    {
        time.pot_dact_call();
        if (parent_pot.nmber_of_step > 0)
        {

            dice1.clear_pot();
            StartCoroutine(movestep());
        }


    }

    /// <summary>
    /// Bot entry point: resets skip_count[3], then maps pot_control.pot_final onto one of the four
    /// tokens. If the name matches none of b1..b4, pot keeps its previous value.
    /// </summary>
    public void move_bot()
    {
      time.skip_count[3]=0;
        time.pot_dact_call();
        if (parent_pot.nmber_of_step > 0)
        {

            dice1.clear_pot();
            if (pot_control.pot_final == "b1")
            {
                pot = b10;
            }
            if (pot_control.pot_final == "b2")
            {
                pot = b20;
            }
            if (pot_control.pot_final == "b3")
            {
                pot = b30;
            }
            if (pot_control.pot_final == "b4")
            {
                pot = b40;
            }
            StartCoroutine(movebot());
        }

    }

    /// <summary>
    /// Human move: sets the name sent to the opponent, forces a one-step entry from -1, broadcasts,
    /// animates, then updates positions, bonuses and score.
    /// </summary>
    IEnumerator movestep()         // coroutine of the movestep fuction
    {
        gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        if (gameObject.name == "b1")
        {
            // The name sent to the other device differs from this token's own name; the receiving
            // side resolves it.
            photon_pot = "g1";
            if (parent_pot.b1 == -1)
            {
                // A token still at -1 ignores the dice value and enters with exactly one step onto
                // cell 0.
                parent_pot.nmber_of_step = 1;
                t_pos = 0;
            }
        }
        if (gameObject.name == "b2")
        {
            photon_pot = "g2";
            if (parent_pot.b2 == -1)
            {
                parent_pot.nmber_of_step = 1;
                t_pos = 0;
            }

        }
        if (gameObject.name == "b3")
        {
            photon_pot = "g3";
            if (parent_pot.b3 == -1)
            {
                parent_pot.nmber_of_step = 1;
                t_pos = 0;
            }

        }
        if (gameObject.name == "b4")
        {
            photon_pot = "g4";
            if (parent_pot.b4 == -1)
            {
                parent_pot.nmber_of_step = 1;
                t_pos = 0;
            }

        }

        // Only in "pvt" play is the move sent, reliably and to the other players only, with event
        // code 9; the receiver must use the same code.
        if (player_status.game_play_type == "pvt")
        {
            byte evntcode = 9;
            object[] contents = new object[] { photon_pot };
            Photon.Realtime.RaiseEventOptions raiseEventOptions = new Photon.Realtime.RaiseEventOptions { Receivers = Photon.Realtime.ReceiverGroup.Others };
            ExitGames.Client.Photon.SendOptions sendOptions = new ExitGames.Client.Photon.SendOptions { Reliability = true };
            Photon.Pun.PhotonNetwork.RaiseEvent(evntcode, contents, raiseEventOptions, sendOptions);
        }


        // The loop walks i from the token's stored target up to target plus dice value; i 0..50 is
        // the common path, 51..55 the blue path, and 56 or more means home. For example t_pos 48
        // with 5 steps visits 48, 49, 50 on the common path, then 51 and 52 on blue_path[0] and
        // blue_path[1].
        for (int i = t_pos; i < t_pos + parent_pot.nmber_of_step; i++)          //for the animation
        {
            Sound.bmove();
            if (gameObject.name == "b1")
            {
                Ab1.SetTrigger("b1_move");

            }
            if (gameObject.name == "b2")
            {
                Ab2.SetTrigger("b2_move");
            }
            if (gameObject.name == "b3")
            {
                Ab3.SetTrigger("b3_move");
            }
            if (gameObject.name == "b4")
            {
                Ab4.SetTrigger("b4_move");
            }

            //--------------------------------------
            if (i <= 50)                // the phase when the pot is moving on the common path on the board
            {
                // The walk stops once the token is on the cell; the snap on the next line fixes
                // the exact position.
                while (transform.position != path_controller1.common_path[i].transform.position)
                {
                    transform.position = Vector3.MoveTowards(transform.position, path_controller1.common_path[i].transform.position, 8.5f);
                    yield return new WaitForSeconds(0.001f);
                }
                transform.position = path_controller1.common_path[i].transform.position;     // to fix the exact position
                yield return new WaitForSeconds(.08f);                                  // waiting for each little time to esdtablished the step_wise walking effect
                ct_pos = i;
                gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.common_path[ct_pos].GetComponent<Canvas>().sortingOrder;   // to prevent the colliding and only show the last element 
            }

            //-----------------------------
            else if (i <= 55)            // the second phase when the pot enters the path for its movement towards home
            {
                // blue_path is indexed from 0, so i 51 maps to blue_path[0]; an index past 55 here
                // would go out of the blue path.
                while (transform.position != path_controller1.blue_path[i - 51].transform.position)
                {
                    transform.position = Vector3.MoveTowards(transform.position, path_controller1.blue_path[i - 51].transform.position, 8.5f);
                    yield return new WaitForSeconds(0.001f);
                }
                gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.blue_path[i - 51].GetComponent<Canvas>().sortingOrder;       //same as above
            }

            //-------------------------
            else                            // the last phase, after entering the home
            {

                Sound.bhome();
                if (gameObject.name == "b1")                                                    
                {
                    // Each token reaching home adds 50 to special_dice and counts once in hb;
                    // chance++ gives the same player another turn.
                    parent_pot.special_dice += 50;                                              // the special dice is incremented by 50, respected to every pot
                    // The fixed sizes shrink the token so four can sit in its own blue_home slot,
                    // which is indexed by token number.
                    gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);         //smaller size of the pot in the home
                    gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                    transform.position = path_controller1.blue_home[0].transform.position;      // for the b1 pot
                    gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.blue_home[0].GetComponent<Canvas>().sortingOrder; //for the side by side showing of the pots
                    parent_pot.hb++;                // b1 pot is now in the home
                    home.Play();                    //play the parctice system to show the firework

                }
                if (gameObject.name == "b2")
                {
                    parent_pot.special_dice += 50;                  
                    gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                    gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                    transform.position = path_controller1.blue_home[1].transform.position;
                    gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.blue_home[1].GetComponent<Canvas>().sortingOrder;
                    parent_pot.hb++;            // b2 is now in the home
                    home.Play();
                }
                if (gameObject.name == "b3")
                {
                    parent_pot.special_dice += 50;
                    gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                    gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                    transform.position = path_controller1.blue_home[2].transform.position;
                    gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.blue_home[2].GetComponent<Canvas>().sortingOrder;
                    parent_pot.hb++;        // b3 is now in the home
                    home.Play();
                }
                if (gameObject.name == "b4")
                {
                    parent_pot.special_dice += 50;
                    gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                    gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                    transform.position = path_controller1.blue_home[3].transform.position;
                    gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.blue_home[3].GetComponent<Canvas>().sortingOrder;
                    parent_pot.hb++;            // b4 is now in the home
                    home.Play();

                }
                parent_pot.chance++;            // looping the dice for the next loop for the same player
            }
            // Beyond the common path ct_pos is stored one ahead of i, so the last blue cell ends
            // as 56 and a home arrival as 57; the sort-order and position-update ranges below rely
            // on this offset.
            if (i > 50)
            {
                yield return new WaitForSeconds(.08f);
                ct_pos = i + 1;
            }
        }
        //same as done in the common path phase
        if (ct_pos <= 50)
        {
            gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.common_path[ct_pos].GetComponent<Canvas>().sortingOrder;
        }
        else if (ct_pos <= 56)
        {
            gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.blue_path[ct_pos - 52].GetComponent<Canvas>().sortingOrder;
        }
        // t_pos is kept per instance and carries into the next human move of this token; it is not
        // reset when the token goes back, only when its shared position is -1.
        t_pos += parent_pot.nmber_of_step;

        if (gameObject.name == "b1")
        {

            // The old position must be read before the shared variable is overwritten, because
            // p_pos is used below to refresh the cell the token left.
            p_pos = parent_pot.b1;                                      // storing the previous position of the pot b1
            // pot_bit runs before the shared position is updated, so it sees the token's old value
            // in parent_pot.b1; the 4 is the same value passed to own_position_update for the blue
            // path.
            pot_bit(ct_pos, 4);                                         
            parent_pot.b1 = ct_pos;                                     // setting the current position of the pot b1 to the global variable 
        }
        if (gameObject.name == "b2")
        {
            
            p_pos = parent_pot.b2;                                      // same for the b2 pot
            pot_bit(ct_pos, 4);                                         
            parent_pot.b2 = ct_pos;                                     
        }
        if (gameObject.name == "b3")
        {

            p_pos = parent_pot.b3;
            pot_bit(ct_pos, 4);
            parent_pot.b3 = ct_pos;                                     
        }
        if (gameObject.name == "b4")
        {

            p_pos = parent_pot.b4;
            pot_bit(ct_pos, 4);
            parent_pot.b4 = ct_pos;                                     
        }

        //-----------------------------------------------
        if (parent_pot.safe == 1)
        {
            Sound.bsix();
            parent_pot.special_dice = parent_pot.special_dice + 5;                  // for the safe zone position, addittional priority points are added ie 5 more priority points
            parent_pot.safe = 0;
        }
        // On a cut only the cell left behind is refreshed, and the score gets 25 on top of
        // special_dice plus steps. For example special_dice 50 and 3 steps add 78 on a cut and 53
        // otherwise.
        if (move_back.cut == 1)                                                     // for the cut of the death opponent pot, then 25 more priorty point is added
        {
            // The same value 51 is tested in the else branch, while the walk only places tokens on
            // the common path up to 50.
            if (p_pos <= 51)
            {
                same_Postition_Size.position_update(p_pos);         // updating the variable size and position of the pots side by side
            }
            parent_pot.pb = parent_pot.pb + parent_pot.special_dice + parent_pot.nmber_of_step + 25;
            score.text = parent_pot.pb.ToString();                  // updatin the score fo the player
            move_back.cut = 0;
        }
        else
        {

            // Common-path cells are refreshed through position_update and blue-path cells 52..56
            // through own_position_update, for both the new and old cell, so tokens sharing a cell
            // are redrawn side by side.
            if (ct_pos <= 51)
            {
                same_Postition_Size.position_update(ct_pos);            // for the side by side showing of the previous and current position of the pots
            }
            if (p_pos <= 51)
            {
                same_Postition_Size.position_update(p_pos);             // same as above
            }
            if (ct_pos >= 52 && ct_pos <= 56)
            {
                same_Postition_Size.own_position_update(ct_pos, 4);     // for the side by side pot showing in the blue_path
            }
            if (p_pos >= 52 && p_pos <= 56)
            {
                same_Postition_Size.own_position_update(p_pos, 4);      // same as above
            }
            // special_dice is not reset here, so every earlier home bonus of 50 and safe bonus of
            // 5 is added again on each later move.
            parent_pot.pb = parent_pot.pb + parent_pot.special_dice + parent_pot.nmber_of_step;
            score.text = parent_pot.pb.ToString();
            // cut is cleared in both branches so a later move cannot pick up a stale cut.
            move_back.cut = 0;
        }
        // clear_steps runs last because nmber_of_step is still read in the score lines above.
        clear_steps();          // to clear the steps
    }
    /// <summary>
    /// Bot move: same flow as movestep but on the static pot, with the stored target per token kept
    /// in t_pos_bot, and no network event is sent.
    /// </summary>
    IEnumerator movebot()
    {
        if (pot.name == "b1")
        {

            pot.transform.localScale = new Vector3(1f, 1f, 1f);
            if (parent_pot.b1 == -1)
            {
                parent_pot.nmber_of_step = 1;
                t_pos_bot[0] = 0;
            }
            // t_pos is loaded from the token's slot because one Blue_pot instance may move any of
            // the four tokens for the bot.
            t_pos = t_pos_bot[0];
        }
        if (pot.name == "b2")
        {

            pot.transform.localScale = new Vector3(1f, 1f, 1f);
            if (parent_pot.b2 == -1)
            {
                parent_pot.nmber_of_step = 1;
                t_pos_bot[1] = 0;
            }
            t_pos = t_pos_bot[1];

        }
        if (pot.name == "b3")
        {

            pot.transform.localScale = new Vector3(1f, 1f, 1f);
            if (parent_pot.b3 == -1)
            {
                parent_pot.nmber_of_step = 1;
                t_pos_bot[2] = 0;
            }
            t_pos = t_pos_bot[2];

        }
        if (pot.name == "b4")
        {

            pot.transform.localScale = new Vector3(1f, 1f, 1f);
            if (parent_pot.b4 == -1)
            {
                parent_pot.nmber_of_step = 1;
                t_pos_bot[3] = 0;
            }
            t_pos = t_pos_bot[3];

        }

        for (int i = t_pos; i < t_pos + parent_pot.nmber_of_step; i++)              // for the animation of the bot
        {
            Sound.bmove();
            if (pot.gameObject.name == "b1")
            {
                Ab1.SetTrigger("b1_move");

            }
            if (pot.gameObject.name == "b2")
            {
                Ab2.SetTrigger("b2_move");
            }
            if (pot.gameObject.name == "b3")
            {
                Ab3.SetTrigger("b3_move");
            }
            if (pot.gameObject.name == "b4")
            {
                Ab4.SetTrigger("b4_move");
            }

            //-----------------------------
            if (i <= 50)
            {
                while (pot.transform.position != path_controller1.common_path[i].transform.position)
                {
                    pot.transform.position = Vector3.MoveTowards(pot.transform.position, path_controller1.common_path[i].transform.position, 8.5f);
                    yield return new WaitForSeconds(0.001f);
                }
                // Unlike the human move, the bot move does not snap to the exact cell after the
                // walk.
                yield return new WaitForSeconds(.08f);
                ct_pos = i;
                pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.common_path[ct_pos].GetComponent<Canvas>().sortingOrder;
            }
            //--------------------------
            else if (i <= 55)
            {
                while (pot.transform.position != path_controller1.blue_path[i - 51].transform.position)
                {
                    pot.transform.position = Vector3.MoveTowards(pot.transform.position, path_controller1.blue_path[i - 51].transform.position, 8.5f);
                    yield return new WaitForSeconds(0.001f);
                }
                pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.blue_path[i - 51].GetComponent<Canvas>().sortingOrder;
            }
            //----------------------
            else
            {

                Sound.bhome();
                if (pot.name == "b1")
                {
                    parent_pot.special_dice += 50;
                    pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                    pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                    pot.transform.position = path_controller1.blue_home[0].transform.position;
                    pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.blue_home[0].GetComponent<Canvas>().sortingOrder;
                    parent_pot.hb++;
                    home.Play();

                }
                if (pot.name == "b2")
                {
                    parent_pot.special_dice += 50;
                    pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                    pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                    pot.transform.position = path_controller1.blue_home[1].transform.position;
                    pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.blue_home[1].GetComponent<Canvas>().sortingOrder;
                    parent_pot.hb++;
                    home.Play();
                }
                if (pot.name == "b3")
                {
                    parent_pot.special_dice += 50;
                    pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                    pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                    pot.transform.position = path_controller1.blue_home[2].transform.position;
                    pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.blue_home[2].GetComponent<Canvas>().sortingOrder;
                    parent_pot.hb++;
                    home.Play();
                }
                if (pot.name == "b4")
                {
                    parent_pot.special_dice += 50;
                    pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 46.59f);
                    pot.gameObject.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 25.71f);
                    pot.transform.position = path_controller1.blue_home[3].transform.position;
                    pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.blue_home[3].GetComponent<Canvas>().sortingOrder;
                    parent_pot.hb++;
                    home.Play();

                }
                parent_pot.chance++;
            }
            if (i > 50)
            {
                yield return new WaitForSeconds(.08f);
                ct_pos = i + 1;
            }
        }
        //same as above
        if (ct_pos <= 50)
        {
            pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.common_path[ct_pos].GetComponent<Canvas>().sortingOrder;

        }
        else if (ct_pos <= 56)
        {
            pot.gameObject.GetComponent<Canvas>().sortingOrder = path_controller1.blue_path[ct_pos - 52].GetComponent<Canvas>().sortingOrder;
        }

        //-------------------------------------------------
        if (pot.name == "b1")
        {
            p_pos = parent_pot.b1;                              // previous position of the pot b1
            // The next start is stored before pot_bit and the position update, and uses the
            // pre-move t_pos, so the sum is the cell after the last visited one.
            t_pos_bot[0] = t_pos + parent_pot.nmber_of_step;    // target position of the pot b1
            pot_bit(ct_pos, 4);
            parent_pot.b1 = ct_pos;                             // current position of the pot b1
        }
        if (pot.name == "b2")
        {
            p_pos = parent_pot.b2;                              // same for the b2
            t_pos_bot[1] = t_pos + parent_pot.nmber_of_step;
            pot_bit(ct_pos, 4);
            parent_pot.b2 = ct_pos;
        }
        if (pot.name == "b3")
        {
            p_pos = parent_pot.b3;                              // same for the b3
            t_pos_bot[2] = t_pos + parent_pot.nmber_of_step;
            pot_bit(ct_pos, 4);
            parent_pot.b3 = ct_pos;
        }
        if (pot.name == "b4")
        {
            p_pos = parent_pot.b4;                              // same for the b4
            t_pos_bot[3] = t_pos + parent_pot.nmber_of_step;
            pot_bit(ct_pos, 4);
            parent_pot.b4 = ct_pos;
        }

        //-----------------------------------------------
        //same as above
        if (parent_pot.safe == 1)
        {
            Sound.bsix();
            parent_pot.special_dice = parent_pot.special_dice + 5;
            parent_pot.safe = 0;
        }
        if (move_back.cut == 1)
        {
            if (p_pos <= 51)
            {
                same_Postition_Size.position_update(p_pos);
            }
            parent_pot.pb = parent_pot.pb + parent_pot.special_dice + parent_pot.nmber_of_step + 25;
            score.text = parent_pot.pb.ToString();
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
                same_Postition_Size.own_position_update(ct_pos, 4);
            }
            if (p_pos >= 52 && p_pos <= 56)
            {
                same_Postition_Size.own_position_update(p_pos, 4);
            }
            parent_pot.pb = parent_pot.pb + parent_pot.special_dice + parent_pot.nmber_of_step;
            score.text = parent_pot.pb.ToString();
            move_back.cut = 0;
        }
        clear_steps();
    }
}
