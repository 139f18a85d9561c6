/*
 * Keeps the match state in static fields: each piece's common_path index, the per-colour scores
 * and the turn counters. It also decides what follows a move. pot_bit receives the landing square
 * and the moving colour, raises safe on eight listed squares, and, when same_postition_size
 * reports one piece there, sends any opposing piece on that square back through move_back, which
 * adds to chance. clear_steps then ends the game if any of hr, hb, hy or hg is 4. Otherwise it
 * spends chance to re-arm the dice, or calls dice_activate.dice_act1 when chance is 0. The end
 * path plays effects, fills rank or the two-player result fields, and loads the result scene after
 * four seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class parent_pot : MonoBehaviour
{

    /// <summary>
    /// Piece positions, starting at -1. pot_bit compares landing squares against them, and
    /// move_back converts them back into path counts and then writes -1 again.
    /// </summary>
    public static int b1 = -1, b2 = -1, b3 = -1, b4 = -1,
        r1 = -1, r2 = -1, r3 = -1, r4 = -1,
        g1 = -1, g2 = -1, g3 = -1, g4 = -1,
        y1 = -1, y2 = -1, y3 = -1, y4 = -1;

    public static int nmber_of_step = 0;
    /// <summary>
    /// Extra rolls owed. move_back2 adds one per captured piece, and clear_steps spends one per
    /// call while it is above 0.
    /// </summary>
    public static int chance = 0;

    public pathParent_controller path_controller1;
    public pathParent_controller red_path_controller1;
    public pathParent_controller green_path_controller1;
    public pathParent_controller yellow_path_controller1;
    public pathParent_controller blue_path_controller1;
    hand_animatio hand_Animatio;
    public dice_activate dice_Activate;
    move_back Move_Back;
    public dice dice1;
    public static GameObject dice;
    /// <summary>
    /// clear_steps uses this to index player_status.type, which decides how the next roll is made.
    /// </summary>
    public static int dice_number;
   
    /// <summary>
    /// pr, pg, py and pb are the colour scores shown in Rscore, Gscore, Yscore and Bscore. rt1/rt2
    /// and t1/t2 hold the two-player result. safe is raised by pot_bit.
    /// </summary>
    public static int hr=0,hg=0,hy=0,hb=0,special_dice=0,
        pb=0,pr=0,py=0,pg=0,
        rt1 = 0,
        rt2 = 0,
        player_win = 0,safe=0,win_safe=0;
    
    public ParticleSystem final;
    public Text Rscore,Bscore,Yscore,Gscore;
    public time time;
    public static String t1;
    public static String t2;
    /// <summary>
    /// In the three- and four-player end, rank receives names lowest score first. score holds pr,
    /// pg, py, pb in that order until Animation sorts it.
    /// </summary>
    public static string[] rank; 
    public static int[] score;
    public same_postition_size same_Postition_Size;
    public sound Sound;
    public static bool potTime;
    private bool isLoaded;
    private bool isLoaded1;
    private bool didClose;
    private bool didClose1;

    private void Awake()
    {
        Sound = FindObjectOfType<sound>();
        path_controller1 = FindObjectOfType<pathParent_controller>();
        // All five path controller fields receive the same instance: the first
        // pathParent_controller that FindObjectOfType returns.
        red_path_controller1 = FindObjectOfType<pathParent_controller>();
        yellow_path_controller1 = FindObjectOfType<pathParent_controller>();
        green_path_controller1 = FindObjectOfType<pathParent_controller>();
        blue_path_controller1 = FindObjectOfType<pathParent_controller>();
        dice_Activate=FindObjectOfType<dice_activate>();
        hand_Animatio = FindObjectOfType<hand_animatio>();
        same_Postition_Size=FindObjectOfType<same_postition_size>();
        dice1=FindObjectOfType<dice>();
        Move_Back=FindObjectOfType<move_back>();
        time = FindObjectOfType<time>();
        // final is the one reference not looked up here, so it comes from the Inspector. Stopping
        // it keeps the win particles off until Animation plays them.
        final.Stop();
        // New arrays on each scene load. The static references survive the load, but their
        // contents are replaced here.
        rank=new string[4];
        score=new int[4];
        safe = 0;
    }

    /// <summary>
    /// Static fields outlive a scene reload, so a new match must put every piece back to -1 and
    /// zero the scores and counters. rt1, rt2, player_win, win_safe, t1 and t2 are not touched
    /// here.
    /// </summary>
    void Start()
    {
        b1 = -1;
        b2 = -1;
        b3 = -1;
        b4 = -1;
        r1 = -1;
        r2 = -1;
        r3 = -1;
        r4 = -1;
        g1 = -1;
        g2 = -1;
        g3 = -1;
        g4 = -1;
        y1 = -1;
        y2 = -1;
        y3 = -1;
        y4 = -1;

        pb = 0; pr = 0; py = 0; pg = 0;
        nmber_of_step = 0;
        chance = 0;
        hr = 0; hg = 0; hy = 0; hb = 0; special_dice = 0;
    }

    public void clear_steps()
    {
        // If several counters are 4 in the same call, each of those colours gets 500. The last one
        // checked, in the order red, blue, yellow, green, is the one that sets player_win and wid.
        if (hr == 4 || hb == 4 || hg == 4 || hy == 4)
        {
            if (hr == 4)
            {
                pr += 500;player_win = 0;
                free_chose_color.wid = free_chose_color.p1id;
                Rscore.text = pr + "";
            }

            if (hb == 4)
            {
                // Only the blue branch sets player_win to 1 and takes wid from
                // player_data.player_id; the other colours use p1id, p3id or p2id.
                pb += 500;player_win = 1;
                free_chose_color.wid = player_data.player_id;
                Bscore.text = pb + "";
            }

            if (hy == 4)
            {
                py += 500;player_win = 0;
                free_chose_color.wid = free_chose_color.p3id;
                Yscore.text = py + "";
            }

            if (hg == 4)
            {
                pg += 500;player_win = 0;
                free_chose_color.wid = free_chose_color.p2id;
                Gscore.text = pg + "";
            }

            // Returning here skips the score copy and the turn logic, so no dice are re-armed
            // after a win.
            StartCoroutine(Animation());
            return;
        }
        // Kept in red, green, yellow, blue order. gameover_win and the two-player result rely on
        // this order when they index with position_of_player − 1.
        score[0] = pr;
        score[1] = pg;
        score[2] = py;
        score[3] = pb;
        // An extra roll is owed from a capture through move_back2. For example, chance 2 re-arms
        // the dice now and leaves 1 for the next call.
        if (chance > 0)
        {
            time.pot_act_call(dice_Activate.startnumber);
            nmber_of_step = 0;
            special_dice = 0;
            // A human seat gets the hand hint and a clickable dice.
            if ((player_status.type[dice_number]=="human") )
            {
               hand_Animatio.animation_on(dice_Activate.startnumber); 
               dice.GetComponent<Button>().enabled = true;
            }

            // A bot seat in pvt mode matches none of these branches, so the dice button stays as
            // it was. pvt_bot_control provides a direct roll_normal_bot call.
            if (player_status.type[dice_number]=="bot" && player_status.game_play_type != "pvt")
            {
                StartCoroutine(ait());
                // Disabled straight away, so the dice cannot be clicked during the 1.35 s before
                // the bot rolls.
                dice.GetComponent<Button>().enabled = false;
            }

            if (player_status.type[dice_number]=="sbot")
            {
                StartCoroutine(ait22());
                dice.GetComponent<Button>().enabled = false;
            }

            chance--;
           
        }
        else
        {special_dice = 0;
            nmber_of_step = 0;
            // With no extra roll owed, control passes to dice_activate.dice_act1.
            dice_Activate.dice_act1();
        }

    }

    /// <summary>
    /// t is the landing square as a common_path index. colour is the moving colour: 1 red, 2 green, 3
    /// yellow, 4 blue. Each case only checks the other three colours, so a piece never captures its
    /// own colour.
    /// </summary>
    public void pot_bit(int t,int colour)
    {
        
        // These eight squares are exactly the ones the capture check below excludes, so the two
        // lists must be kept identical. safe is only raised here; in this class only Awake sets it
        // back to 0.
        switch (t)
        {
            case 0:
                safe = 1;
                break;
            case 8:
                safe = 1;
                break;
            case 13:
                safe = 1;
                break;
            case 21:
                safe = 1;
                break;
            case 26:
                safe = 1;
                break;
            case 34:
                safe = 1;
                break;
            case 39:
                safe = 1;
                break;
            case 47:
                safe = 1;
                break;
            default:
                break;
        }

        int pieces_on_square;
        // Captures run only when position_match reports exactly 1 for t. Any other count,
        // including 0 or a stack of 2 or more, leaves every piece where it is.
        pieces_on_square = same_Postition_Size.position_match(t);
        Debug.Log(pieces_on_square);
        if (pieces_on_square == 1)
        {
            // The range test also keeps -1 from matching any piece that is off the board.
            if ((t >= 0 && t <= 51) && (t != 0 && t != 8 && t != 13 && t != 21 && t != 26 && t != 34 && t != 39 && t != 47))
            {
                if (colour == 1)
                {
                    // Each opposing piece is tested separately, so two opposing pieces on t would
                    // both be sent back and chance would rise by 2.
                    if (t == b1)
                    {
                        // For example, red lands on t = 17 while b1 is 17: b1 walks back to
                        // blue_start[0], becomes -1, and chance goes up by one.
                        Move_Back.move_back2("b1");
                    }

                    if (t == b2)
                    {
                        Move_Back.move_back2("b2");
                    }

                    if (t == b3)
                    {
                        Move_Back.move_back2("b3");
                    }

                    if (t == b4)
                    {
                        Move_Back.move_back2("b4");
                    }

                    if (t == g1)
                    {
                        Move_Back.move_back2("g1");
                    }

                    if (t == g2)
                    {
                        Move_Back.move_back2("g2");
                    }

                    if (t == g3)
                    {
                        Move_Back.move_back2("g3");
                    }

                    if (t == g4)
                    {
                        Move_Back.move_back2("g4");
                    }

                    if (t == y1)
                    {
                        Move_Back.move_back2("y1");
                    }

                    if (t == y2)
                    {
                        Move_Back.move_back2("y2");
                    }

                    if (t == y3)
                    {
                        Move_Back.move_back2("y3");
                    }

                    if (t == y4)
                    {
                        Move_Back.move_back2("y4");
                    }
                }

                if (colour == 2)
                {
                    if (t == b1)
                    {
                        Move_Back.move_back2("b1");
                    }

                    if (t == b2)
                    {
                        Move_Back.move_back2("b2");
                    }

                    if (t == b3)
                    {
                        Move_Back.move_back2("b3");
                    }

                    if (t == b4)
                    {
                        Move_Back.move_back2("b4");
                    }

                    if (t == r1)
                    {
                        Move_Back.move_back2("r1");
                    }

                    if (t == r2)
                    {
                        Move_Back.move_back2("r2");
                    }

                    if (t == r3)
                    {
                        Move_Back.move_back2("r3");
                    }

                    if (t == r4)
                    {
                        Move_Back.move_back2("r4");
                    }

                    if (t == y1)
                    {
                        Move_Back.move_back2("y1");
                    }

                    if (t == y2)
                    {
                        Move_Back.move_back2("y2");
                    }

                    if (t == y3)
                    {
                        Move_Back.move_back2("y3");
                    }

                    if (t == y4)
                    {
                        Move_Back.move_back2("y4");
                    }
                }

                if (colour == 3)
                {
                    if (t == b1)
                    {
                        Move_Back.move_back2("b1");
                    }

                    if (t == b2)
                    {
                        Move_Back.move_back2("b2");
                    }

                    if (t == b3)
                    {
                        Move_Back.move_back2("b3");
                    }

                    if (t == b4)
                    {
                        Move_Back.move_back2("b4");
                    }

                    if (t == g1)
                    {
                        Move_Back.move_back2("g1");
                    }

                    if (t == g2)
                    {
                        Move_Back.move_back2("g2");
                    }

                    if (t == g3)
                    {
                        Move_Back.move_back2("g3");
                    }

                    if (t == g4)
                    {
                        Move_Back.move_back2("g4");
                    }

                    if (t == r1)
                    {
                        Move_Back.move_back2("r1");
                    }

                    if (t == r2)
                    {
                        Move_Back.move_back2("r2");
                    }

                    if (t == r3)
                    {
                        Move_Back.move_back2("r3");
                    }

                    if (t == r4)
                    {
                        Move_Back.move_back2("r4");
                    }
                }

                if (colour == 4)
                {
                    if (t == r1)
                    {
                        Move_Back.move_back2("r1");
                    }

                    if (t == r2)
                    {
                        Move_Back.move_back2("r2");
                    }

                    if (t == r3)
                    {
                        Move_Back.move_back2("r3");
                    }

                    if (t == r4)
                    {
                        Move_Back.move_back2("r4");
                    }

                    if (t == g1)
                    {
                        Move_Back.move_back2("g1");
                    }

                    if (t == g2)
                    {
                        Move_Back.move_back2("g2");
                    }

                    if (t == g3)
                    {
                        Move_Back.move_back2("g3");
                    }

                    if (t == g4)
                    {
                        Move_Back.move_back2("g4");
                    }

                    if (t == y1)
                    {
                        Move_Back.move_back2("y1");
                    }

                    if (t == y2)
                    {
                        Move_Back.move_back2("y2");
                    }

                    if (t == y3)
                    {
                        Move_Back.move_back2("y3");
                    }

                    if (t == y4)
                    {
                        Move_Back.move_back2("y4");
                    }
                }
            }
        }
    }
    
    
    /// <summary>
    /// Waits 1.35 s before a normal bot roll; clear_steps starts it.
    /// </summary>
    IEnumerator ait()
    { yield return new WaitForSeconds(1.35f);
        
        dice1.roll_normal_bot();
    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(0.35f);
    }
    
    /// <summary>
    /// Same delay for an sbot seat, which rolls with roll_special_bot instead.
    /// </summary>
    IEnumerator ait22()
    { yield return new WaitForSeconds(1.35f);
        dice1.roll_special_bot();
    }

    

    /// <summary>
    /// Runs when a counter reaches 4: effects, then the final ranking, then the result scene.
    /// </summary>
    IEnumerator Animation()
    {
        win_safe = 0;
            final.Play();
            Sound.bwin();
            // Refreshed here because clear_steps skipped its copy on the winning call, and the 500
            // bonus must be included.
            score[0] = pr;
            score[1] = pg;
            score[2] = py;
            score[3] = pb;
            if (player_status.num_of_player == 4)
            {
                int rr = 1, gg = 1, yy = 1, bb = 1;
                // Ascending sort, so rank[0] gets the lowest score and rank[3] the highest. The
                // flags stop one colour filling two slots when scores tie, and ties go to red,
                // then blue, yellow, green. For example, pr = 500 with the others at 0 sorts to
                // [0,0,0,500] and gives rank blue, yellow, green, red.
                Array.Sort(score);
                for (int i = 0; i <= 3; i++)
                {
                    if (score[i] == pr && rr == 1)
                    {
                       rank[i] = player_status.name1[0];
                        rr = 0;
                    }

                    else if (score[i] == pb && bb == 1)
                    {
                        rank[i] = player_status.name1[3];
                        bb = 0;
                    }

                    else if (score[i]==py && yy == 1)
                    {
                        rank[i] = player_status.name1[2];
                        yy = 0;
                    }
                    else if (score[i]==pg && gg == 1)
                    {
                        rank[i] = player_status.name1[1];
                        gg = 0;
                    }
                }
            }

            // Same ranking as for four players, and all four score slots are still ranked.
            if (player_status.num_of_player == 3)
            {
                int rr = 1, gg = 1, yy = 1, bb = 1;
                Array.Sort(score);
                for (int i = 0; i <= 3; i++)
                {
                    if (score[i] == pr && rr == 1)
                    {
                        rank[i] = player_status.name1[0];
                        rr = 0;
                    }

                    else if (score[i] == pb && bb == 1)
                    {
                        rank[i] = player_status.name1[3];
                        bb = 0;
                    }

                    else if (score[i]==py && yy == 1)
                    {
                        rank[i] = player_status.name1[2];
                        yy = 0;
                    }
                    else if (score[i]==pg && gg == 1)
                    {
                        rank[i] = player_status.name1[1];
                        gg = 0;
                    }
                }
            }

            if (player_status.num_of_player == 2)
            {
                // score is not sorted on this path, so it is still in red, green, yellow, blue
                // order, and position_of_player values act as 1-based colour slots. A tie falls to
                // the else branch, which makes seat 1 the winner.
                if (score[player_status.position_of_player[0]-1]>score[player_status.position_of_player[1]-1])
                {
                    rt1 = score[player_status.position_of_player[0] - 1];
                    t1 = player_status.name1[player_status.position_of_player[0] - 1];
                    rt2 = score[player_status.position_of_player[1] - 1];
                    t2 = player_status.name1[player_status.position_of_player[1] - 1];
                    // Overrides the player_win value that clear_steps set.
                    player_win = 0;
                }
                else
                {
                    rt1 = score[player_status.position_of_player[1] - 1];
                    t1 = player_status.name1[player_status.position_of_player[1] - 1];
                    rt2 = score[player_status.position_of_player[0] - 1];
                    t2 = player_status.name1[player_status.position_of_player[0] - 1];
                    player_win = 1;
                }
            }
           
            // Four seconds for the particles and sound before the scene changes. Both branches
            // load the same result scene.
            yield return new WaitForSeconds(4f);
            if (player_status.game_play_type == "vspc")
            {
                SceneManager.LoadScene("result");
            }
            else
            {
                SceneManager.LoadScene("result");
            }
    }

    /// <summary>
    /// Ends the match at once with no effects. It always names seat 1 (position_of_player[1]) the
    /// winner and reads score as it currently stands.
    /// </summary>
    public void gameover_win()
    {
        rt1 = score[player_status.position_of_player[1] - 1];
        t1 = player_status.name1[player_status.position_of_player[1] - 1];
        rt2 = score[player_status.position_of_player[0] - 1];
        t2 = player_status.name1[player_status.position_of_player[0] - 1];
        free_chose_color.wid = player_data.player_id;
        win_safe = 0;
        player_win = 1;
        SceneManager.LoadScene("result");
    }

    /// <summary>
    /// Rolls for a bot immediately, with no delay and without touching the dice button.
    /// </summary>
    public void pvt_bot_control()
    {
        dice1.roll_normal_bot();
    }
}
