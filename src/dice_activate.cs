/*
 * Decides which seat rolls first and, on each turn change, which seat's die is shown and how it is
 * driven. startnumber holds the current seat, 1 to 4, and sub_startnumber is an index into
 * player_status.position_of_player when fewer than four play. For the active seat it shows only
 * that seat's die, resets the die's sprite and publishes it through the static parent_pot.dice and
 * parent_pot.dice_number. A human seat then gets an enabled button and a hand hint, while a bot
 * seat gets a delayed automatic roll through dice. dice_act1 advances to the next seat and runs
 * this setup again.
 */
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
public class dice_activate : MonoBehaviour {
    /// <summary>
    /// Current seat, 1 to 4. Seat n uses die dn, player_status.type[n-1], parent_pot.dice_number
    /// n-1 and hand animation n.
    /// </summary>
    public int startnumber;
    /// <summary>
    /// Index into player_status.position_of_player, used for 2- and 3-player rotation; the 4-player
    /// path ignores it.
    /// </summary>
    public int sub_startnumber;
    /// <summary>
    /// The four seats' die objects. Each seat branch below activates one of them and deactivates
    /// the other three.
    /// </summary>
    public GameObject d1, d2, d3, d4;
    /// <summary>
    /// Sprite put on the active die at the start of every turn, replacing whatever the die showed
    /// before.
    /// </summary>
    public Sprite null1;

    /// <summary>
    /// Scene components looked up in Start; time, hand_Animatio and dice must exist in the scene,
    /// or the calls below hit null references.
    /// </summary>
    parent_pot Parent_Pot;
    dice dice;
    hand_animatio hand_Animatio;
    time time;

    photon_conn photon_Conn;
    gameplay_photon gameplay_Photon;

    // Use this for initialization
    void Start() {

        photon_Conn = GameObject.FindObjectOfType<photon_conn>();
        gameplay_Photon = GameObject.FindObjectOfType<gameplay_photon>();
        Parent_Pot = GameObject.FindObjectOfType<parent_pot>();
        hand_Animatio = GameObject.FindObjectOfType<hand_animatio>();
        dice = GameObject.FindObjectOfType<dice>();
        time = GameObject.FindObjectOfType<time>();

        // Private tables fix the first seat instead of drawing it. The master client starts at
        // seat 4 with sub_startnumber 1; other clients start at seat 2 and keep sub_startnumber as
        // set. With position_of_player {2, 4} from play_mode.pvt, index 1 maps to seat 4 and index
        // 0 to seat 2.
        if (player_status.game_play_type == "pvt") {
            if (game_controller.master == 1) {
                startnumber = 4;
                sub_startnumber = 1;
            }
            else {
                startnumber = 2;
            }
        }
        else
        {
            // Random.Range with int bounds excludes the upper bound, so (1, 5) gives a seat from 1
            // to 4.
            if (player_status.num_of_player == 4)
            {
                startnumber = UnityEngine.Random.Range(1, 5);
            }

            if (player_status.num_of_player == 2)
            {
                // (0, 2) gives index 0 or 1, and the seat is read from position_of_player; for
                // example, {2, 4} gives seat 2 or seat 4.
                sub_startnumber = UnityEngine.Random.Range(0, 2);
                startnumber = player_status.position_of_player[sub_startnumber];
            }
            // Three players: an index from 0 to 2 is drawn the same way. For any other player
            // count, startnumber keeps its serialized value.
            if (player_status.num_of_player == 3)
            {
                sub_startnumber = UnityEngine.Random.Range(0, 3);
                startnumber = player_status.position_of_player[sub_startnumber];
            }
        }


        // Tells the time component which seat starts before the die is set up. dice_act does not
        // make this call itself, so both Start and dice_act1 make it first.
        time.pot_act_call(startnumber);
        // Repeats the per-seat setup of dice_act for the first turn; keep the two in step when
        // changing either one.
        if (startnumber == 1) {
            d1.SetActive(true);
            d2.SetActive(false);
            d3.SetActive(false);
            d4.SetActive(false);
            // player_status.type decides the control. "human" gets the enabled button and the hand
            // hint; "bot" and "sbot" get a disabled button and a coroutine that rolls after a
            // delay. Any other value leaves the die shown but with its sprite, button and
            // parent_pot fields untouched.
            if (player_status.type[0] == "human") {
                hand_Animatio.animation_on(1);
                d1.gameObject.GetComponent<Button>().enabled = true;
                d1.gameObject.GetComponent<Image>().sprite = null1;
                // parent_pot.dice and dice_number are static fields that hold the active die and
                // its 0-based index for other scripts to read. They are written for all three seat
                // types.
                parent_pot.dice = d1;
                parent_pot.dice_number = 0;
            }
            if (player_status.type[0] == "bot") {
                d1.gameObject.GetComponent<Image>().sprite = null1;
                parent_pot.dice = d1;
                parent_pot.dice_number = 0;
                d1.gameObject.GetComponent<Button>().enabled = false;
                // ait waits and then calls dice.roll_normal_bot, except on private tables, where
                // it only waits.
                StartCoroutine(ait());
            }
            if (player_status.type[0] == "sbot")
            {
                d1.gameObject.GetComponent<Image>().sprite = null1;
                parent_pot.dice = d1;
                parent_pot.dice_number = 0;
                d1.gameObject.GetComponent<Button>().enabled = false;
                // ait22 always waits 4 seconds and then calls dice.roll_special_bot.
                StartCoroutine(ait22());
            }

        }
        if (startnumber == 2) {
            d1.SetActive(false);
            d2.SetActive(true);
            d3.SetActive(false);
            d4.SetActive(false);
            if (player_status.type[1] == "human") {
                hand_Animatio.animation_on(2);
                d2.gameObject.GetComponent<Image>().sprite = null1;
                parent_pot.dice = d2;
                parent_pot.dice_number = 1;
                d2.gameObject.GetComponent<Button>().enabled = true;
            }
            if (player_status.type[1] == "bot") {
                d2.gameObject.GetComponent<Image>().sprite = null1;
                parent_pot.dice = d2;
                parent_pot.dice_number = 1;
                d2.gameObject.GetComponent<Button>().enabled = false;
                StartCoroutine(ait());
            }
            if (player_status.type[1] == "sbot")
            {
                d2.gameObject.GetComponent<Image>().sprite = null1;
                parent_pot.dice = d2;
                parent_pot.dice_number = 1;
                d2.gameObject.GetComponent<Button>().enabled = false;
                StartCoroutine(ait22());
            }

        }
        if (startnumber == 3) {
            d1.SetActive(false);
            d2.SetActive(false);
            d3.SetActive(true);
            d4.SetActive(false);
            if (player_status.type[2] == "human") {
                hand_Animatio.animation_on(3);
                d3.gameObject.GetComponent<Image>().sprite = null1;
                parent_pot.dice = d3;
                parent_pot.dice_number = 2;
                d3.gameObject.GetComponent<Button>().enabled = true;
            }
            if (player_status.type[2] == "bot") {
                d3.gameObject.GetComponent<Image>().sprite = null1;
                parent_pot.dice = d3;
                parent_pot.dice_number = 2;
                d3.gameObject.GetComponent<Button>().enabled = false;
                StartCoroutine(ait());
            }
            if (player_status.type[2] == "sbot")
            {
                d3.gameObject.GetComponent<Image>().sprite = null1;
                parent_pot.dice = d3;
                parent_pot.dice_number = 2;
                d3.gameObject.GetComponent<Button>().enabled = false;
                StartCoroutine(ait22());
            }

        }
        // Seat 4 uses d4 with type[3], which play_mode.vspc2 sets to "human".
        if (startnumber == 4) {
            d1.SetActive(false);
            d2.SetActive(false);
            d3.SetActive(false);
            d4.SetActive(true);
            if (player_status.type[3] == "human") {
                hand_Animatio.animation_on(4);
                d4.gameObject.GetComponent<Image>().sprite = null1;
                parent_pot.dice = d4;
                parent_pot.dice_number = 3;
                d4.gameObject.GetComponent<Button>().enabled = true;
            }
            if (player_status.type[3] == "bot") {
                d4.gameObject.GetComponent<Image>().sprite = null1;
                parent_pot.dice = d4;
                parent_pot.dice_number = 3;
                d4.gameObject.GetComponent<Button>().enabled = false;
                StartCoroutine(ait());
            }
            if (player_status.type[3] == "sbot")
            {
                d4.gameObject.GetComponent<Image>().sprite = null1;
                parent_pot.dice = d4;
                parent_pot.dice_number = 3;
                d4.gameObject.GetComponent<Button>().enabled = false;
                StartCoroutine(ait22());
            }

        }
    }


    /// <summary>
    /// Shows and arms the die of the seat in startnumber without changing the seat or calling
    /// time.pot_act_call. With startnumber outside 1 to 4, it changes nothing.
    /// </summary>
    public void dice_act() {
        if (startnumber == 1) {
            d1.SetActive(true);
            d2.SetActive(false);
            d3.SetActive(false);
            d4.SetActive(false);
            if (player_status.type[0] == "human") {
                hand_Animatio.animation_on(1);
                d1.gameObject.GetComponent<Image>().sprite = null1;
                parent_pot.dice = d1;
                parent_pot.dice_number = 0;
                d1.gameObject.GetComponent<Button>().enabled = true;
            }
            if (player_status.type[0] == "bot") {
                d1.gameObject.GetComponent<Image>().sprite = null1;
                parent_pot.dice = d1;
                parent_pot.dice_number = 0;
                d1.gameObject.GetComponent<Button>().enabled = false;
                // Each call starts a new coroutine, and coroutines started by earlier calls are
                // not stopped here.
                StartCoroutine(ait());
            }
            if (player_status.type[0] == "sbot")
            {
                d1.gameObject.GetComponent<Image>().sprite = null1;
                parent_pot.dice = d1;
                parent_pot.dice_number = 0;
                d1.gameObject.GetComponent<Button>().enabled = false;
                StartCoroutine(ait22());
            }

        }
        if (startnumber == 2) {
            d1.SetActive(false);
            d2.SetActive(true);
            d3.SetActive(false);
            d4.SetActive(false);
            if (player_status.type[1] == "human") {
                hand_Animatio.animation_on(2);
                d2.gameObject.GetComponent<Image>().sprite = null1;
                parent_pot.dice = d2;
                parent_pot.dice_number = 1;
                d2.gameObject.GetComponent<Button>().enabled = true;
            }
            if (player_status.type[1] == "bot") {
                d2.gameObject.GetComponent<Image>().sprite = null1;
                parent_pot.dice = d2;
                parent_pot.dice_number = 1;
                d2.gameObject.GetComponent<Button>().enabled = false;
                StartCoroutine(ait());
            }
            if (player_status.type[1] == "sbot")
            {
                d2.gameObject.GetComponent<Image>().sprite = null1;
                parent_pot.dice = d2;
                parent_pot.dice_number = 1;
                d2.gameObject.GetComponent<Button>().enabled = false;
                StartCoroutine(ait22());
            }

        }
        if (startnumber == 3) {
            d1.SetActive(false);
            d2.SetActive(false);
            d3.SetActive(true);
            d4.SetActive(false);
            if (player_status.type[2] == "human") {
                hand_Animatio.animation_on(3);
                d3.gameObject.GetComponent<Image>().sprite = null1;
                parent_pot.dice = d3;
                parent_pot.dice_number = 2;
                d3.gameObject.GetComponent<Button>().enabled = true;
            }
            if (player_status.type[2] == "bot") {
                d3.gameObject.GetComponent<Image>().sprite = null1;
                parent_pot.dice = d3;
                parent_pot.dice_number = 2;
                d3.gameObject.GetComponent<Button>().enabled = false;
                StartCoroutine(ait());
            }
            if (player_status.type[2] == "sbot")
            {
                d3.gameObject.GetComponent<Image>().sprite = null1;
                parent_pot.dice = d3;
                parent_pot.dice_number = 2;
                d3.gameObject.GetComponent<Button>().enabled = false;
                StartCoroutine(ait22());
            }

        }
        if (startnumber == 4) {
            d1.SetActive(false);
            d2.SetActive(false);
            d3.SetActive(false);
            d4.SetActive(true);
            if (player_status.type[3] == "human") {
                hand_Animatio.animation_on(4);
                d4.gameObject.GetComponent<Image>().sprite = null1;
                parent_pot.dice = d4;
                parent_pot.dice_number = 3;
                d4.gameObject.GetComponent<Button>().enabled = true;
            }
            if (player_status.type[3] == "bot") {
                d4.gameObject.GetComponent<Image>().sprite = null1;
                parent_pot.dice = d4;
                parent_pot.dice_number = 3;
                d4.gameObject.GetComponent<Button>().enabled = false;
                StartCoroutine(ait());
            }
            if (player_status.type[3] == "sbot")
            {
                d4.gameObject.GetComponent<Image>().sprite = null1;
                parent_pot.dice = d4;
                parent_pot.dice_number = 3;
                d4.gameObject.GetComponent<Button>().enabled = false;
                StartCoroutine(ait22());
            }

        }
    }
    /// <summary>
    /// Passes the turn: clears parent_pot.chance, moves startnumber to the next seat, notifies
    /// time, then runs dice_act for the new seat.
    /// </summary>
    public void dice_act1() {
        parent_pot.chance = 0;
        // Four players go round seats 1→2→3→4→1 without consulting position_of_player.
        if (player_status.num_of_player == 4) {
            if (startnumber < 4) {
                startnumber++;
            }
            else {
                startnumber = 1;
            }
        }

        // Two players toggle sub_startnumber between 0 and 1 and take the seat from
        // position_of_player. With {2, 4}, seat 2 passes to seat 4 and seat 4 back to seat 2.
        if(player_status.num_of_player == 2)
        {
            if (sub_startnumber == 0)
            {
                sub_startnumber = 1;
                startnumber = player_status.position_of_player[sub_startnumber];
            }
            else if (sub_startnumber == 1)
            {
                sub_startnumber = 0;
                startnumber = player_status.position_of_player[sub_startnumber];
            }
        }
        // Three players cycle the index 0→1→2→0. For any player count other than 2, 3 or 4, or an
        // index outside the listed values, the seat does not change and the same seat is set up
        // again.
        if (player_status.num_of_player == 3)
        {
            if (sub_startnumber == 0)
            {
                sub_startnumber = 1;
                startnumber = player_status.position_of_player[sub_startnumber];
            }
            else if(sub_startnumber == 1)
            {
                sub_startnumber = 2;
                startnumber = player_status.position_of_player[sub_startnumber];
            }
            else if(sub_startnumber == 2)
            {
                sub_startnumber = 0;
                startnumber = player_status.position_of_player[sub_startnumber];
            }
        }
        time.pot_act_call(startnumber);
        dice_act();
    }
    /// <summary>
    /// Bot delay: on private tables it waits 0.1 s and triggers no roll; in other modes it waits 4
    /// s and then triggers a normal bot roll.
    /// </summary>
    IEnumerator ait() {
        if (player_status.game_play_type == "pvt") {
            yield return new WaitForSeconds(0.1f);
        }
        else {
            yield return new WaitForSeconds(4f);
            dice.roll_normal_bot();
        }
    }
    /// <summary>
    /// Special-bot delay: 4 s in every mode, followed by a special bot roll.
    /// </summary>
    IEnumerator ait22() {

        yield return new WaitForSeconds(4f);
        dice.roll_special_bot();

    }

    /// <summary>
    /// Disables all four die buttons but leaves their objects active, so the dice stay visible and
    /// cannot be clicked until dice_act enables the current human's button again.
    /// </summary>
    public void dice_clear() {
        d1.gameObject.GetComponent<Button>().enabled = false;
        d2.gameObject.GetComponent<Button>().enabled = false;
        d3.gameObject.GetComponent<Button>().enabled = false;
        d4.gameObject.GetComponent<Button>().enabled = false;

    }


}
