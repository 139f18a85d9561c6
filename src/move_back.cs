/*
 * Sends a captured piece back to its start slot. move_back2 plays a sound, sets the static cut
 * flag, adds one to parent_pot.chance and starts the move_back1 coroutine for the given piece key.
 * The coroutine reads that piece's common_path index from parent_pot's static fields and turns it
 * into a count of squares travelled from that colour's entry square. It then steps the piece
 * backwards along common_path one square every 0.01 seconds, snaps it onto its colour's start slot
 * from pathParent_controller, and writes -1 back into parent_pot, the same value parent_pot.Start
 * gives every piece. Blue enters at common_path 0, red at 13, green at 26 and yellow at 39, which
 * is why each colour uses its own offsets.
 */
using System.Collections;
using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;

public class move_back : MonoBehaviour
{
    /// <summary>
    /// One GameObject per piece. move_back1 moves the one that matches its key; for example "r3"
    /// moves r03.
    /// </summary>
    public GameObject b01,b02,b03,b04,r01,r02,r03,r04,y01,y02,y03,y04,g01,g02,g03,g04;
    /// <summary>
    /// Count of squares travelled by the piece being sent back. Each colour block sets it first,
    /// and the loop then counts it down to 0.
    /// </summary>
    int ct_pos;
    pathParent_controller PathParent_Controller;
    sound Sound; 
    /// <summary>
    /// Set to 1 by every move_back2 call. In this class only Start puts it back to 0.
    /// </summary>
    public static int cut;
    /// <summary>
    /// FindObjectOfType returns null when the scene has no such object, so both references stay
    /// null in that case.
    /// </summary>
    void Start()
    {
        Sound = FindObjectOfType<sound>();
        PathParent_Controller=FindObjectOfType<pathParent_controller>();
        // cut is static, so without this line it would carry its value over from an earlier scene
        // load.
        cut = 0;
    }

    /// <summary>
    /// parent_pot.pot_bit calls this once for each captured piece. The key a is one of b1..b4,
    /// r1..r4, y1..y4 or g1..g4; any other string still plays the sound and grants the extra turn,
    /// but moves nothing.
    /// </summary>
    public void move_back2(string a)
    {
        Sound.bcut();
        cut = 1;
        // When parent_pot.clear_steps sees chance above 0, it re-arms the dice instead of calling
        // dice_act1 and decrements chance, so each capture earns one extra roll.
        parent_pot.chance = parent_pot.chance + 1;
       // The walk runs across frames, so move_back2 returns before the piece reaches its start
       // slot.
       StartCoroutine (move_back1(a));
    }

    /// <summary>
    /// Only the block whose key equals a does any work. Each block does the same three steps with
    /// colour-specific index maths: compute the count, walk back, then reset.
    /// </summary>
    public IEnumerator  move_back1(string a)
    {
        Debug.Log("move back");
        if (a == "b1")
        {
            // Blue's count equals its common_path index because blue enters at 0. For example, b1
            // = 17 gives ct_pos 17, and the loop visits common_path 17, 16 … 0.
            if (parent_pot.b1 <= 50)
            {
                ct_pos = parent_pot.b1;
            }
            for (int i = ct_pos; i >= 0; i--)
            {
                // When ct_pos came from the test above it is at most 50, so every step of this
                // loop moves the piece.
                if (i <= 50)
                {
                    b01.transform.position = PathParent_Controller.common_path[i].transform.position;
                    // One square per 0.01 s wait, so a piece at count 17 makes 18 timed moves
                    // before the final snap.
                    yield return new WaitForSeconds(0.01f);
                }
            }
            // Start slots are indexed by piece number minus one: b1 uses blue_start[0] and b4 uses
            // blue_start[3].
            b01.transform.position = PathParent_Controller.blue_start[0].transform.position;;
            // This is written only after the walk, so during the animation parent_pot.b1 still
            // holds the square where the piece was captured.
            parent_pot.b1 = -1;
            yield return new WaitForSeconds(0.05f);
        }
        if (a == "b2")
        {
            if (parent_pot.b2 <= 50)
            {
                ct_pos = parent_pot.b2;
            }
            for (int i = ct_pos; i >= 0; i--)
            {
                if (i <= 50)
                {
                    b02.transform.position = PathParent_Controller.common_path[i].transform.position;
                    yield return new WaitForSeconds(0.01f);
                }
            }
            b02.transform.position = PathParent_Controller.blue_start[1].transform.position;;
            parent_pot.b2 = -1;
            yield return new WaitForSeconds(0.05f);
        }
        if (a == "b3")
        {
            if (parent_pot.b3 <= 50)
            {
                ct_pos = parent_pot.b3;
            }
            for (int i = ct_pos; i >= 0; i--)
            {
                if (i <= 50)
                {
                    b03.transform.position = PathParent_Controller.common_path[i].transform.position;
                    yield return new WaitForSeconds(0.01f);
                }
            }
            b03.transform.position = PathParent_Controller.blue_start[2].transform.position;;
            parent_pot.b3 = -1;
            yield return new WaitForSeconds(0.05f);
        }
        if (a == "b4")
        {
            if (parent_pot.b4 <= 50)
            {
                ct_pos = parent_pot.b4;
            }
            for (int i = ct_pos; i >= 0; i--)
            {
                if (i <= 50)
                {
                    b04.transform.position = PathParent_Controller.common_path[i].transform.position;
                    yield return new WaitForSeconds(0.01f);
                }
            }
            b04.transform.position = PathParent_Controller.blue_start[3].transform.position;;
            parent_pot.b4 = -1;
            yield return new WaitForSeconds(0.05f);
        }
        if (a == "r1")
        {
            // Red enters at common_path 13. Squares 0..11 lie past the wrap of the 0..51 loop, so
            // their count is index + 39; squares 14..51 give index − 13. For example, r1 = 5 gives
            // ct_pos 44, and r1 = 20 gives ct_pos 7.
            if (parent_pot.r1 <= 11)
            {
                ct_pos = (parent_pot.r1+39);
            }

            if (parent_pot.r1 >= 14 && parent_pot.r1<=51)
            {
                ct_pos = (parent_pot.r1 - 13);
            }

            // Walking r1 = 5 (ct_pos 44): i = 44..39 map to common_path 5..0, then i = 38..0 map
            // to 51..13. The piece crosses the wrap and ends on red's entry square.
            for (int i = ct_pos; i >= 0; i--)
            {
                if (i <= 38)
                {
                    r01.transform.position = PathParent_Controller.common_path[i+13].transform.position;
                    yield return new WaitForSeconds(0.01f);
                }

                // The two ranges do not overlap, so each value of i moves the piece exactly once.
                if (i >= 39 && i<=50)
                {
                    r01.transform.position = PathParent_Controller.common_path[i-39].transform.position;
                    yield return new WaitForSeconds(0.01f);
                }
            }
            r01.transform.position = PathParent_Controller.red_start[0].transform.position;;
            // -1 is the off-board value. pot_bit only compares squares in 0..51, so a piece
            // holding -1 is never matched there.
            parent_pot.r1 = -1;
            yield return new WaitForSeconds(0.05f);
        }
        if (a == "r2")
        {
            if (parent_pot.r2 <= 11)
            {
                ct_pos = (parent_pot.r2+39);
            }

            if (parent_pot.r2 >= 14 && parent_pot.r2<=51)
            {
                ct_pos = (parent_pot.r2 - 13);
            }

            for (int i = ct_pos; i >= 0; i--)
            {
                if (i <= 38)
                {
                    r02.transform.position = PathParent_Controller.common_path[i+13].transform.position;
                    yield return new WaitForSeconds(0.01f);
                }

                if (i >= 39 && i<=50)
                {
                    r02.transform.position = PathParent_Controller.common_path[i-39].transform.position;
                    yield return new WaitForSeconds(0.01f);
                }
            }
            r02.transform.position = PathParent_Controller.red_start[1].transform.position;;
            parent_pot.r2 = -1;
            yield return new WaitForSeconds(0.05f);
        }
        if (a == "r3")
        {
            if (parent_pot.r3 <= 11)
            {
                ct_pos = (parent_pot.r3+39);
            }

            if (parent_pot.r3 >= 14 && parent_pot.r3<=51)
            {
                ct_pos = (parent_pot.r3 - 13);
            }

            for (int i = ct_pos; i >= 0; i--)
            {
                if (i <= 38)
                {
                    r03.transform.position = PathParent_Controller.common_path[i+13].transform.position;
                    yield return new WaitForSeconds(0.01f);
                }

                if (i >= 39 && i<=50)
                {
                    r03.transform.position = PathParent_Controller.common_path[i-39].transform.position;
                    yield return new WaitForSeconds(0.01f);
                }
            }
            r03.transform.position = PathParent_Controller.red_start[2].transform.position;;
            parent_pot.r3 = -1;
            yield return new WaitForSeconds(0.05f);
        }
        if (a == "r4")
        {
            if (parent_pot.r4 <= 11)
            {
                ct_pos = (parent_pot.r4+39);
            }

            if (parent_pot.r4 >= 14 && parent_pot.r4<=51)
            {
                ct_pos = (parent_pot.r4 - 13);
            }

            for (int i = ct_pos; i >= 0; i--)
            {
                if (i <= 38)
                {
                    r04.transform.position = PathParent_Controller.common_path[i+13].transform.position;
                    yield return new WaitForSeconds(0.01f);
                }

                if (i >= 39 && i<=50)
                {
                    r04.transform.position = PathParent_Controller.common_path[i-39].transform.position;
                    yield return new WaitForSeconds(0.01f);
                }
            }
            r04.transform.position = PathParent_Controller.red_start[3].transform.position;;
            parent_pot.r4 = -1;
            yield return new WaitForSeconds(0.05f);
        }
        if (a == "y1")
        {
            // Yellow enters at common_path 39. Squares 0..37 come after the wrap, so their count
            // is index + 13; squares 40..51 give index − 39. For example, y1 = 45 gives ct_pos 6,
            // and y1 = 10 gives ct_pos 23.
            if (parent_pot.y1 <= 37)
            {
                ct_pos = (parent_pot.y1+13);
            }

            if (parent_pot.y1 >= 40 && parent_pot.y1<=51)
            {
                ct_pos = (parent_pot.y1 - 39);
            }

            // For y1 = 10 (ct_pos 23): i = 23..13 map to common_path 10..0, then i = 12..0 map to
            // 51..39.
            for (int i = ct_pos; i >= 0; i--)
            {
                if (i <= 12)
                {
                    y01.transform.position = PathParent_Controller.common_path[i+39].transform.position;
                    yield return new WaitForSeconds(0.01f);
                }

                if (i >= 13 && i<=50)
                {
                    y01.transform.position = PathParent_Controller.common_path[i-13].transform.position;
                    yield return new WaitForSeconds(0.01f);
                }
            }
            y01.transform.position = PathParent_Controller.yellow_start[0].transform.position;;
            parent_pot.y1 = -1;
            yield return new WaitForSeconds(0.05f);
        }
        if (a == "y2")
        {
            if (parent_pot.y2 <= 37)
            {
                ct_pos = (parent_pot.y2+13);
            }

            if (parent_pot.y2 >= 40 && parent_pot.y2<=51)
            {
                ct_pos = (parent_pot.y2 - 39);
            }

            for (int i = ct_pos; i >= 0; i--)
            {
                if (i <= 12)
                {
                    y02.transform.position = PathParent_Controller.common_path[i+39].transform.position;
                    yield return new WaitForSeconds(0.01f);
                }

                if (i >= 13 && i<=50)
                {
                    y02.transform.position = PathParent_Controller.common_path[i-13].transform.position;
                    yield return new WaitForSeconds(0.01f);
                }
            }
            y02.transform.position = PathParent_Controller.yellow_start[1].transform.position;;
            parent_pot.y2 = -1;
            yield return new WaitForSeconds(0.05f);
        }
        if (a == "y3")
        {
            if (parent_pot.y3 <= 37)
            {
                ct_pos = (parent_pot.y3+13);
            }

            if (parent_pot.y3 >= 40 && parent_pot.y3<=51)
            {
                ct_pos = (parent_pot.y3 - 39);
            }

            for (int i = ct_pos; i >= 0; i--)
            {
                if (i <= 12)
                {
                    y03.transform.position = PathParent_Controller.common_path[i+39].transform.position;
                    yield return new WaitForSeconds(0.01f);
                }

                if (i >= 13 && i<=50)
                {
                    y03.transform.position = PathParent_Controller.common_path[i-13].transform.position;
                    yield return new WaitForSeconds(0.01f);
                }
            }
            y03.transform.position = PathParent_Controller.yellow_start[2].transform.position;;
            parent_pot.y3 = -1;
            yield return new WaitForSeconds(0.05f);
        }
        if (a == "y4")
        {
            if (parent_pot.y4 <= 37)
            {
                ct_pos = (parent_pot.y4+13);
            }

            if (parent_pot.y4 >= 40 && parent_pot.y4<=51)
            {
                ct_pos = (parent_pot.y4 - 39);
            }

            for (int i = ct_pos; i >= 0; i--)
            {
                if (i <= 12)
                {
                    y04.transform.position = PathParent_Controller.common_path[i+39].transform.position;
                    yield return new WaitForSeconds(0.01f);
                }

                if (i >= 13 && i<=50)
                {
                    y04.transform.position = PathParent_Controller.common_path[i-13].transform.position;
                    yield return new WaitForSeconds(0.01f);
                }
            }
            y04.transform.position = PathParent_Controller.yellow_start[3].transform.position;;
            parent_pot.y4 = -1;
            yield return new WaitForSeconds(0.05f);
        }
        if (a == "g1")
        {
            // Green enters at common_path 26. Squares 0..24 follow the wrap, so their count is
            // index + 26; squares 27..51 give index − 26. For example, g1 = 30 gives ct_pos 4 and
            // the walk visits 30..26, while g1 = 3 gives ct_pos 29.
            if (parent_pot.g1 <= 24)
            {
                ct_pos = (parent_pot.g1+26);
            }

            if (parent_pot.g1 >= 27 && parent_pot.g1<=51)
            {
                ct_pos = (parent_pot.g1 - 26);
            }

            for (int i = ct_pos; i >= 0; i--)
            {
                // Counts 0..25 map to common_path 26..51 and counts 26..50 map to 0..24.
                if (i <= 25)
                {
                    g01.transform.position = PathParent_Controller.common_path[i+26].transform.position;
                    yield return new WaitForSeconds(0.01f);
                }

                if (i >= 26 && i<=50)
                {
                    g01.transform.position = PathParent_Controller.common_path[i-26].transform.position;
                    yield return new WaitForSeconds(0.01f);
                }
            }
            g01.transform.position = PathParent_Controller.green_start[0].transform.position;;
            parent_pot.g1 = -1;
            yield return new WaitForSeconds(0.05f);
        }
        // The four green blocks differ only in the piece object, the parent_pot field and the
        // green_start index.
        if (a == "g2")
        {
            if (parent_pot.g2 <= 24)
            {
                ct_pos = (parent_pot.g2+26);
            }

            if (parent_pot.g2 >= 27 && parent_pot.g2<=51)
            {
                ct_pos = (parent_pot.g2 - 26);
            }

            for (int i = ct_pos; i >= 0; i--)
            {
                if (i <= 25)
                {
                    g02.transform.position = PathParent_Controller.common_path[i+26].transform.position;
                    yield return new WaitForSeconds(0.01f);
                }

                if (i >= 26 && i<=50)
                {
                    g02.transform.position = PathParent_Controller.common_path[i-26].transform.position;
                    yield return new WaitForSeconds(0.01f);
                }
            }
            g02.transform.position = PathParent_Controller.green_start[1].transform.position;;
            parent_pot.g2 = -1;
            yield return new WaitForSeconds(0.05f);
        }
        if (a == "g3")
        {
            if (parent_pot.g3 <= 24)
            {
                ct_pos = (parent_pot.g3+26);
            }

            if (parent_pot.g3 >= 27 && parent_pot.g3<=51)
            {
                ct_pos = (parent_pot.g3 - 26);
            }

            for (int i = ct_pos; i >= 0; i--)
            {
                if (i <= 25)
                {
                    g03.transform.position = PathParent_Controller.common_path[i+26].transform.position;
                    yield return new WaitForSeconds(0.01f);
                }

                if (i >= 26 && i<=50)
                {
                    g03.transform.position = PathParent_Controller.common_path[i-26].transform.position;
                    yield return new WaitForSeconds(0.01f);
                }
            }
            g03.transform.position = PathParent_Controller.green_start[2].transform.position;;
            parent_pot.g3 = -1;
            yield return new WaitForSeconds(0.05f);
        }
        if (a == "g4")
        {
            if (parent_pot.g4 <= 24)
            {
                ct_pos = (parent_pot.g4+26);
            }

            if (parent_pot.g4 >= 27 && parent_pot.g4<=51)
            {
                ct_pos = (parent_pot.g4 - 26);
            }

            for (int i = ct_pos; i >= 0; i--)
            {
                if (i <= 25)
                {
                    g04.transform.position = PathParent_Controller.common_path[i+26].transform.position;
                    yield return new WaitForSeconds(0.01f);
                }

                if (i >= 26 && i<=50)
                {
                    g04.transform.position = PathParent_Controller.common_path[i-26].transform.position;
                    yield return new WaitForSeconds(0.01f);
                }
            }
            g04.transform.position = PathParent_Controller.green_start[3].transform.position;;
            parent_pot.g4 = -1;
            yield return new WaitForSeconds(0.05f);
        }
       
    }
}
