/*
 * Arranges the piece objects that share one board square so that all of them stay visible. A
 * caller passes a square index, and a match step copies every piece whose recorded square equals
 * that index into the shared pot array and returns how many it found. One piece goes back to full
 * scale and sits centred on the square. Several pieces are shrunk and set at fixed x and y offsets
 * from the square's local position. Indices below 52 address common_path, and indices from 52
 * upward address one colour's own path at index minus 52. Start must run first, because it finds
 * the path controller and allocates pot.
 */
using UnityEngine;

/// <summary>
/// Reads piece positions from the like-named members of parent_pot and square transforms from the
/// path controller, and writes only localScale and localPosition of the pieces.
/// </summary>
public class same_postition_size : MonoBehaviour
{
    /// <summary>
    /// Piece count from the latest match. Every update call overwrites it and reads it only within
    /// that same call, so nothing carries over between calls.
    /// </summary>
    int c_pos;

    // object
    public pathParent_controller path_controller1;
    /// <summary>
    /// Piece objects set in the inspector. Each one is paired with the parent_pot member of the
    /// same name, which holds that piece's current square index.
    /// </summary>
    public GameObject b1, b2, b3, b4, r1, r2, r3, r4;
    public GameObject y1, y2, y3, y4, g1, g2, g3, g4;

    /// <summary>
    /// Scratch list filled by the match methods. Only the first count entries belong to the current
    /// square, and later entries may still hold pieces from an earlier call. Start gives it 16
    /// slots, one per piece, so it cannot overflow even if every piece is on one square.
    /// </summary>
    GameObject[] pot; // max 8 potis

    // Start is called before the first frame update
    void Start()
    {
        // Replaces any controller set in the inspector with the first pathParent_controller found
        // in the scene. Every layout reads square positions through it.
        path_controller1 = FindObjectOfType<pathParent_controller>();
        pot = new GameObject[16];
    }

    /// <summary>
    /// Lays out the pieces standing on common square a. If no piece is found, nothing changes.
    /// </summary>
    public void position_update(int a)  // to match cureent position and act accordingly
    {

        // A negative a skips everything, so common_path is never read with a negative index here.
        if (a >= 0)
        {
            // Matching has to come first: it counts the pieces and also puts them into pot, and
            // the layout code below reads pot directly.
            c_pos = position_match(a);

            // Counts above 1 go to size_mng, which uses the count to decide how many pot slots to
            // move and where.
            if (c_pos > 1)
            {
                size_mng(a, c_pos);
            }
            if (c_pos == 1)
            {
                // A lone piece goes back to full scale, which undoes any shrink left over from
                // when it shared a square, and sits exactly on the square.
                pot[0].transform.localScale = new Vector3(1f, 1f, 1f);
                pot[0].transform.localPosition = path_controller1.common_path[a].transform.localPosition;
            }
        }
    }

    /// <summary>
    /// Places pieces for colour b: 1 red, 2 green, 3 yellow, 4 blue, as the branches below show.
    /// From 52 upward, a is a square on that colour's own path, and only pieces of colour b are
    /// matched there. Below 52, it behaves like position_update on the common path.
    /// </summary>
    public void own_position_update(int a, int b)  // mainly for own path
    {
        if (a >= 52)
        {
            // For any b outside 1 to 4, own_position_match finds nothing and returns 0, so neither
            // branch below runs.
            c_pos = own_position_match(a, b);

            // The colour matcher returns at most the four pieces of one colour, so the colour
            // layouts only need to cover counts 2 to 4.
            if (c_pos > 1)
            {
                // Each colour has its own layout method because its squares live in a separate
                // path array.
                if (b == 1)         // red own
                {
                    size_mng_red(a, c_pos);
                }
                if (b == 2)         // green own
                {
                    size_mng_green(a, c_pos);
                }
                if (b == 3)         // yello own
                {
                    size_mng_yellow(a, c_pos);
                }
                if (b == 4)         // blue own
                {
                    size_mng_blue(a, c_pos);
                }
            }
            // A single own-path piece gets scale 1 and is centred on its colour's square, the same
            // as the single-piece case on the common path.
            if (c_pos == 1)
            {
                if (b == 1)         // red own
                {
                    pot[0].transform.localScale = new Vector3(1f, 1f, 1f);
                    // Own-path squares are indexed from 0, so a = 52 reads red_path[0] and a = 57
                    // reads red_path[5].
                    pot[0].transform.localPosition = path_controller1.red_path[a - 52].transform.localPosition;
                }
                if (b == 2)         // green own
                {
                    pot[0].transform.localScale = new Vector3(1f, 1f, 1f);
                    pot[0].transform.localPosition = path_controller1.green_path[a - 52].transform.localPosition;
                }
                if (b == 3)         // yellow own
                {
                    pot[0].transform.localScale = new Vector3(1f, 1f, 1f);
                    pot[0].transform.localPosition = path_controller1.yellow_path[a - 52].transform.localPosition;
                }
                if (b == 4)         // blue own
                {
                    pot[0].transform.localScale = new Vector3(1f, 1f, 1f);
                    pot[0].transform.localPosition = path_controller1.blue_path[a - 52].transform.localPosition;
                }
            }
        }
        // This test is separate from the one above, not an else. Because a is never changed,
        // exactly one of the two blocks runs.
        if (a < 52)
        {
            // On the common path all colours share squares, so all sixteen pieces are matched, not
            // only colour b.
            c_pos = position_match(a);

            if (c_pos > 1)
            {
                size_mng(a, c_pos);
            }
            if (c_pos == 1)
            {
                pot[0].transform.localScale = new Vector3(1f, 1f, 1f);
                pot[0].transform.localPosition = path_controller1.common_path[a].transform.localPosition;
            }
        }
    }

    /// <summary>
    /// Spreads b pieces, already placed in pot by position_match, around common square a. Every
    /// layout keeps the square's z and shifts x and y by fixed amounts. Pieces shrink more as the
    /// count grows: 0.6 for 2, 0.5 for 3 or 4, 0.4 for 5 to 8. A count above 8 matches no branch
    /// and leaves the pieces where they were.
    /// </summary>
    public void size_mng(int a, int b)  // decrease size and spred out in different position for match
    {
        if (b == 2)
        {
            // decrease size
            pot[0].transform.localScale = new Vector3(0.6f, 0.6f, 1f);
            pot[1].transform.localScale = new Vector3(0.6f, 0.6f, 1f);
            // new position

            pot[0].transform.localPosition = new Vector3(path_controller1.common_path[a].transform.localPosition.x - 16.2f, path_controller1.common_path[a].transform.localPosition.y + 5.25f, path_controller1.common_path[a].transform.localPosition.z);
            // Two pieces sit on a diagonal. With the square at (100, 200), pot[0] lands at (83.8,
            // 205.25) and pot[1] at (116.5, 180.2).
            pot[1].transform.localPosition = new Vector3(path_controller1.common_path[a].transform.localPosition.x + 16.5f, path_controller1.common_path[a].transform.localPosition.y - 19.8f, path_controller1.common_path[a].transform.localPosition.z);
        }
        // Three and four pieces share a 2 by 2 grid. Columns are at x-16.6 and x+20.5, and rows
        // are at y+16.7 and y-26.4.
        if (b >= 3 && b <= 4)
        {
            // decrease size
            pot[0].transform.localScale = new Vector3(0.5f, 0.5f, 1f);
            pot[1].transform.localScale = new Vector3(0.5f, 0.5f, 1f);
            pot[2].transform.localScale = new Vector3(0.5f, 0.5f, 1f);

            // new position   16.6      20.5      16.7     26.4.5
            pot[0].transform.localPosition = new Vector3(path_controller1.common_path[a].transform.localPosition.x - 16.6f, path_controller1.common_path[a].transform.localPosition.y + 16.7f, path_controller1.common_path[a].transform.localPosition.z);
            pot[1].transform.localPosition = new Vector3(path_controller1.common_path[a].transform.localPosition.x + 20.5f, path_controller1.common_path[a].transform.localPosition.y + 16.7f, path_controller1.common_path[a].transform.localPosition.z);
            pot[2].transform.localPosition = new Vector3(path_controller1.common_path[a].transform.localPosition.x - 16.6f, path_controller1.common_path[a].transform.localPosition.y - 26.4f, path_controller1.common_path[a].transform.localPosition.z);

            // The bottom-right cell is set only when there is a fourth piece. With exactly three
            // pieces, pot[3] may still hold a piece from an earlier call, and that piece is left
            // alone.
            if (b == 4)
            {
                pot[3].transform.localScale = new Vector3(0.5f, 0.5f, 1f);
                pot[3].transform.localPosition = new Vector3(path_controller1.common_path[a].transform.localPosition.x + 20.5f, path_controller1.common_path[a].transform.localPosition.y - 26.4f, path_controller1.common_path[a].transform.localPosition.z);
            }
        }
        // Five and six pieces use a 3 by 2 grid. Columns are at x-22.7, x+0.8 and x+23.7, and rows
        // are at y+4.9 and y-29.9. The grid fills row by row, so five pieces leave the
        // bottom-right cell empty.
        if (b >= 5 && b <= 6)
        {
            // decrease size
            pot[0].transform.localScale = new Vector3(0.4f, 0.4f, 1f);
            pot[1].transform.localScale = new Vector3(0.4f, 0.4f, 1f);
            pot[2].transform.localScale = new Vector3(0.4f, 0.4f, 1f);
            pot[3].transform.localScale = new Vector3(0.4f, 0.4f, 1f);
            pot[4].transform.localScale = new Vector3(0.4f, 0.4f, 1f);

            // new position    22.7         0.8           23.7         29.9
            pot[0].transform.localPosition = new Vector3(path_controller1.common_path[a].transform.localPosition.x - 22.7f, path_controller1.common_path[a].transform.localPosition.y + 4.9f, path_controller1.common_path[a].transform.localPosition.z);
            pot[1].transform.localPosition = new Vector3(path_controller1.common_path[a].transform.localPosition.x + 0.8f, path_controller1.common_path[a].transform.localPosition.y + 4.9f, path_controller1.common_path[a].transform.localPosition.z);
            pot[2].transform.localPosition = new Vector3(path_controller1.common_path[a].transform.localPosition.x + 23.7f, path_controller1.common_path[a].transform.localPosition.y + 4.9f, path_controller1.common_path[a].transform.localPosition.z);
            pot[3].transform.localPosition = new Vector3(path_controller1.common_path[a].transform.localPosition.x - 22.7f, path_controller1.common_path[a].transform.localPosition.y - 29.9f, path_controller1.common_path[a].transform.localPosition.z);
            pot[4].transform.localPosition = new Vector3(path_controller1.common_path[a].transform.localPosition.x + 0.8f, path_controller1.common_path[a].transform.localPosition.y - 29.9f, path_controller1.common_path[a].transform.localPosition.z);

            if (b == 6)
            {
                // A sixth piece fills the bottom-right cell of the 3 by 2 grid.
                pot[5].transform.localScale = new Vector3(0.4f, 0.4f, 1f);
                pot[5].transform.localPosition = new Vector3(path_controller1.common_path[a].transform.localPosition.x + 23.7f, path_controller1.common_path[a].transform.localPosition.y - 29.9f, path_controller1.common_path[a].transform.localPosition.z);
            }

        }
        // Seven and eight pieces use a 4 by 2 grid. Columns are at x-24.9, x-7.8, x+10.1 and x+27,
        // and rows are at y+1.9 and y-28.9. Seven pieces leave the last bottom cell empty.
        if (b >= 7 && b <= 8)
        {
            // decrease size
            pot[0].transform.localScale = new Vector3(0.4f, 0.4f, 1f);
            pot[1].transform.localScale = new Vector3(0.4f, 0.4f, 1f);
            pot[2].transform.localScale = new Vector3(0.4f, 0.4f, 1f);
            pot[3].transform.localScale = new Vector3(0.4f, 0.4f, 1f);
            pot[4].transform.localScale = new Vector3(0.4f, 0.4f, 1f);
            pot[5].transform.localScale = new Vector3(0.4f, 0.4f, 1f);
            pot[6].transform.localScale = new Vector3(0.4f, 0.4f, 1f);

            // new position      24.9     7.8       10.1      27       28.9.1
            pot[0].transform.localPosition = new Vector3(path_controller1.common_path[a].transform.localPosition.x - 24.9f, path_controller1.common_path[a].transform.localPosition.y + 1.9f, path_controller1.common_path[a].transform.localPosition.z);
            pot[1].transform.localPosition = new Vector3(path_controller1.common_path[a].transform.localPosition.x - 7.8f, path_controller1.common_path[a].transform.localPosition.y + 1.9f, path_controller1.common_path[a].transform.localPosition.z);
            pot[2].transform.localPosition = new Vector3(path_controller1.common_path[a].transform.localPosition.x + 10.1f, path_controller1.common_path[a].transform.localPosition.y + 1.9f, path_controller1.common_path[a].transform.localPosition.z);
            pot[3].transform.localPosition = new Vector3(path_controller1.common_path[a].transform.localPosition.x + 27f, path_controller1.common_path[a].transform.localPosition.y + 1.9f, path_controller1.common_path[a].transform.localPosition.z);
            pot[4].transform.localPosition = new Vector3(path_controller1.common_path[a].transform.localPosition.x - 24.9f, path_controller1.common_path[a].transform.localPosition.y - 28.9f, path_controller1.common_path[a].transform.localPosition.z);
            pot[5].transform.localPosition = new Vector3(path_controller1.common_path[a].transform.localPosition.x - 7.8f, path_controller1.common_path[a].transform.localPosition.y - 28.9f, path_controller1.common_path[a].transform.localPosition.z);
            pot[6].transform.localPosition = new Vector3(path_controller1.common_path[a].transform.localPosition.x + 10.1f, path_controller1.common_path[a].transform.localPosition.y - 28.9f, path_controller1.common_path[a].transform.localPosition.z);

            // Only an eighth piece fills the bottom-right cell at x+27, y-28.9.
            if (b == 8)
            {
                pot[7].transform.localScale = new Vector3(0.4f, 0.4f, 1f);
                pot[7].transform.localPosition = new Vector3(path_controller1.common_path[a].transform.localPosition.x + 27f, path_controller1.common_path[a].transform.localPosition.y - 28.9f, path_controller1.common_path[a].transform.localPosition.z);
            }

        }
    }

    /// <summary>
    /// Collects into pot every piece whose recorded square equals a, in a fixed order: green, blue,
    /// red, then yellow, and 1 to 4 within each colour. That order decides which slot, and so which
    /// layout cell, each piece gets. For example, with g2 and r1 on square a, g2 goes to pot[0] and
    /// r1 to pot[1]. Returns the number found, which is 0 for an empty square.
    /// </summary>
    public int position_match(int a)
    {
        // count is both the number of pieces found so far and the next free slot in pot.
        int count = 0;
        if (parent_pot.g1 == a)
        {
            // The first match fills pot[0], and later matches follow in the order of these checks.
            pot[count] = g1;
            count++;
        }
        if (parent_pot.g2 == a)
        {
            pot[count] = g2;
            count++;
        }
        if (parent_pot.g3 == a)
        {
            pot[count] = g3;
            count++;
        }
        if (parent_pot.g4 == a)
        {
            pot[count] = g4;
            count++;
        }
        if (parent_pot.b1 == a)
        {
            pot[count] = b1;
            count++;
        }
        if (parent_pot.b2 == a)
        {
            pot[count] = b2;
            count++;
        }
        if (parent_pot.b3 == a)
        {
            pot[count] = b3;
            count++;
        }
        if (parent_pot.b4 == a)
        {
            pot[count] = b4;
            count++;
        }
        if (parent_pot.r1 == a)
        {
            pot[count] = r1;
            count++;
        }
        if (parent_pot.r2 == a)
        {
            pot[count] = r2;
            count++;
        }
        if (parent_pot.r3 == a)
        {
            pot[count] = r3;
            count++;
        }
        if (parent_pot.r4 == a)
        {
            pot[count] = r4;
            count++;
        }
        if (parent_pot.y1 == a)
        {
            pot[count] = y1;
            count++;
        }
        if (parent_pot.y2 == a)
        {
            pot[count] = y2;
            count++;
        }
        if (parent_pot.y3 == a)
        {
            pot[count] = y3;
            count++;
        }
        if (parent_pot.y4 == a)
        {
            pot[count] = y4;
            count++;
        }

        // At most 16 pieces can match, which is exactly the size of pot.
        return count;
    }

    /// <summary>
    /// Works like position_match but checks only the four pieces of colour b, in order 1 to 4. A
    /// piece of another colour whose recorded index happens to equal a is not counted. Any other b
    /// returns 0 and leaves pot untouched.
    /// </summary>
    public int own_position_match(int a, int b)
    {
        int count = 0;

        if (b == 1)        // red
        {
            if (parent_pot.r1 == a)
            {
                pot[count] = r1;
                count++;
            }
            if (parent_pot.r2 == a)
            {
                pot[count] = r2;
                count++;
            }
            if (parent_pot.r3 == a)
            {
                pot[count] = r3;
                count++;
            }
            if (parent_pot.r4 == a)
            {
                pot[count] = r4;
                count++;
            }
        }
        if (b == 2)         // green
        {
            if (parent_pot.g1 == a)
            {
                pot[count] = g1;
                count++;
            }
            if (parent_pot.g2 == a)
            {
                pot[count] = g2;
                count++;
            }
            if (parent_pot.g3 == a)
            {
                pot[count] = g3;
                count++;
            }
            if (parent_pot.g4 == a)
            {
                pot[count] = g4;
                count++;
            }
        }
        if (b == 3)         // yellow
        {
            if (parent_pot.y1 == a)
            {
                pot[count] = y1;
                count++;
            }
            if (parent_pot.y2 == a)
            {
                pot[count] = y2;
                count++;
            }
            if (parent_pot.y3 == a)
            {
                pot[count] = y3;
                count++;
            }
            if (parent_pot.y4 == a)
            {
                pot[count] = y4;
                count++;
            }
        }
        if (b == 4)         // blue
        {
            if (parent_pot.b1 == a)
            {
                pot[count] = b1;
                count++;
            }
            if (parent_pot.b2 == a)
            {
                pot[count] = b2;
                count++;
            }
            if (parent_pot.b3 == a)
            {
                pot[count] = b3;
                count++;
            }
            if (parent_pot.b4 == a)
            {
                pot[count] = b4;
                count++;
            }
        }
        // The result is at most 4, and the colour layout methods depend on that.
        return count;
    }

    // path specific :  size mng: decrease size, position change spred out

    public void size_mng_blue(int a, int b)
    {

        // Uses the same 2-piece diagonal and 2 by 2 grid, with the same offsets and scales, as
        // size_mng, but centred on blue_path[a - 52], so a must be at least 52. Counts above 4
        // match no branch.
        if (b == 2)
        {
            // decrease size
            pot[0].transform.localScale = new Vector3(0.6f, 0.6f, 1f);
            pot[1].transform.localScale = new Vector3(0.6f, 0.6f, 1f);

            // new position
            pot[0].transform.localPosition = new Vector3(path_controller1.blue_path[a - 52].transform.localPosition.x - 16.2f, path_controller1.blue_path[a - 52].transform.localPosition.y + 5.25f, path_controller1.blue_path[a - 52].transform.localPosition.z);
            pot[1].transform.localPosition = new Vector3(path_controller1.blue_path[a - 52].transform.localPosition.x + 16.5f, path_controller1.blue_path[a - 52].transform.localPosition.y - 19.8f, path_controller1.blue_path[a - 52].transform.localPosition.z);
        }
        if (b >= 3 && b <= 4)
        {
            // decrease size
            pot[0].transform.localScale = new Vector3(0.5f, 0.5f, 1f);
            pot[1].transform.localScale = new Vector3(0.5f, 0.5f, 1f);
            pot[2].transform.localScale = new Vector3(0.5f, 0.5f, 1f);

            // new position   16.6      20.5      16.7     26.4.5
            pot[0].transform.localPosition = new Vector3(path_controller1.blue_path[a - 52].transform.localPosition.x - 16.6f, path_controller1.blue_path[a - 52].transform.localPosition.y + 16.7f, path_controller1.blue_path[a - 52].transform.localPosition.z);
            pot[1].transform.localPosition = new Vector3(path_controller1.blue_path[a - 52].transform.localPosition.x + 20.5f, path_controller1.blue_path[a - 52].transform.localPosition.y + 16.7f, path_controller1.blue_path[a - 52].transform.localPosition.z);
            pot[2].transform.localPosition = new Vector3(path_controller1.blue_path[a - 52].transform.localPosition.x - 16.6f, path_controller1.blue_path[a - 52].transform.localPosition.y - 26.4f, path_controller1.blue_path[a - 52].transform.localPosition.z);
            // pot[3] is moved only for a fourth piece, because with three pieces that slot may
            // hold a piece from an earlier call.
            if (b == 4)
            {
                pot[3].transform.localScale = new Vector3(0.5f, 0.5f, 1f);
                pot[3].transform.localPosition = new Vector3(path_controller1.blue_path[a - 52].transform.localPosition.x + 20.5f, path_controller1.blue_path[a - 52].transform.localPosition.y - 26.4f, path_controller1.blue_path[a - 52].transform.localPosition.z);
            }
        }
    }

    /// <summary>
    /// Yellow version of the own-path layout, reading yellow_path[a - 52]. Its offsets and scales
    /// are written out separately from size_mng and the other colour methods, so changing one of
    /// them does not change the others.
    /// </summary>
    public void size_mng_yellow(int a, int b)
    {
        if (b == 2)
        {
            // decrease size
            pot[0].transform.localScale = new Vector3(0.6f, 0.6f, 1f);
            pot[1].transform.localScale = new Vector3(0.6f, 0.6f, 1f);
            // new position
            pot[0].transform.localPosition = new Vector3(path_controller1.yellow_path[a - 52].transform.localPosition.x - 16.2f, path_controller1.yellow_path[a - 52].transform.localPosition.y + 5.25f, path_controller1.yellow_path[a - 52].transform.localPosition.z);
            pot[1].transform.localPosition = new Vector3(path_controller1.yellow_path[a - 52].transform.localPosition.x + 16.5f, path_controller1.yellow_path[a - 52].transform.localPosition.y - 19.8f, path_controller1.yellow_path[a - 52].transform.localPosition.z);
        }
        // Three or four yellow pieces take the upper row first, then the lower-left cell, then the
        // lower-right cell.
        if (b >= 3 && b <= 4)
        {
            // decrease size
            pot[0].transform.localScale = new Vector3(0.5f, 0.5f, 1f);
            pot[1].transform.localScale = new Vector3(0.5f, 0.5f, 1f);
            pot[2].transform.localScale = new Vector3(0.5f, 0.5f, 1f);

            // new position   16.6      20.5      16.7     26.4.5
            pot[0].transform.localPosition = new Vector3(path_controller1.yellow_path[a - 52].transform.localPosition.x - 16.6f, path_controller1.yellow_path[a - 52].transform.localPosition.y + 16.7f, path_controller1.yellow_path[a - 52].transform.localPosition.z);
            pot[1].transform.localPosition = new Vector3(path_controller1.yellow_path[a - 52].transform.localPosition.x + 20.5f, path_controller1.yellow_path[a - 52].transform.localPosition.y + 16.7f, path_controller1.yellow_path[a - 52].transform.localPosition.z);
            pot[2].transform.localPosition = new Vector3(path_controller1.yellow_path[a - 52].transform.localPosition.x - 16.6f, path_controller1.yellow_path[a - 52].transform.localPosition.y - 26.4f, path_controller1.yellow_path[a - 52].transform.localPosition.z);
            if (b == 4)
            {
                pot[3].transform.localScale = new Vector3(0.5f, 0.5f, 1f);
                pot[3].transform.localPosition = new Vector3(path_controller1.yellow_path[a - 52].transform.localPosition.x + 20.5f, path_controller1.yellow_path[a - 52].transform.localPosition.y - 26.4f, path_controller1.yellow_path[a - 52].transform.localPosition.z);
            }
        }
    }

    /// <summary>
    /// Red version of the own-path layout, reading red_path[a - 52]. own_position_update calls it
    /// for b == 1 when more than one red piece shares that square.
    /// </summary>
    public void size_mng_red(int a, int b)
    {
        if (b == 2)
        {
            // decrease size
            pot[0].transform.localScale = new Vector3(0.6f, 0.6f, 1f);
            pot[1].transform.localScale = new Vector3(0.6f, 0.6f, 1f);
            // new position
            pot[0].transform.localPosition = new Vector3(path_controller1.red_path[a - 52].transform.localPosition.x - 16.2f, path_controller1.red_path[a - 52].transform.localPosition.y + 5.25f, path_controller1.red_path[a - 52].transform.localPosition.z);
            pot[1].transform.localPosition = new Vector3(path_controller1.red_path[a - 52].transform.localPosition.x + 16.5f, path_controller1.red_path[a - 52].transform.localPosition.y - 19.8f, path_controller1.red_path[a - 52].transform.localPosition.z);
        }
        // With three red pieces on a square at (0, 0), the pieces land at (-16.6, 16.7), (20.5,
        // 16.7) and (-16.6, -26.4), all at half scale.
        if (b >= 3 && b <= 4)
        {
            // decrease size
            pot[0].transform.localScale = new Vector3(0.5f, 0.5f, 1f);
            pot[1].transform.localScale = new Vector3(0.5f, 0.5f, 1f);
            pot[2].transform.localScale = new Vector3(0.5f, 0.5f, 1f);

            // new position   16.6      20.5      16.7     26.4.5
            pot[0].transform.localPosition = new Vector3(path_controller1.red_path[a - 52].transform.localPosition.x - 16.6f, path_controller1.red_path[a - 52].transform.localPosition.y + 16.7f, path_controller1.red_path[a - 52].transform.localPosition.z);
            pot[1].transform.localPosition = new Vector3(path_controller1.red_path[a - 52].transform.localPosition.x + 20.5f, path_controller1.red_path[a - 52].transform.localPosition.y + 16.7f, path_controller1.red_path[a - 52].transform.localPosition.z);
            pot[2].transform.localPosition = new Vector3(path_controller1.red_path[a - 52].transform.localPosition.x - 16.6f, path_controller1.red_path[a - 52].transform.localPosition.y - 26.4f, path_controller1.red_path[a - 52].transform.localPosition.z);
            if (b == 4)
            {
                pot[3].transform.localScale = new Vector3(0.5f, 0.5f, 1f);
                pot[3].transform.localPosition = new Vector3(path_controller1.red_path[a - 52].transform.localPosition.x + 20.5f, path_controller1.red_path[a - 52].transform.localPosition.y - 26.4f, path_controller1.red_path[a - 52].transform.localPosition.z);
            }

        }
    }

    /// <summary>
    /// Green version of the own-path layout, reading green_path[a - 52], called for b == 2.
    /// </summary>
    public void size_mng_green(int a, int b)
    {
        if (b == 2)
        {
            // decrease size
            pot[0].transform.localScale = new Vector3(0.6f, 0.6f, 1f);
            pot[1].transform.localScale = new Vector3(0.6f, 0.6f, 1f);
            // new position
            pot[0].transform.localPosition = new Vector3(path_controller1.green_path[a - 52].transform.localPosition.x - 16.2f, path_controller1.green_path[a - 52].transform.localPosition.y + 5.25f, path_controller1.green_path[a - 52].transform.localPosition.z);
            pot[1].transform.localPosition = new Vector3(path_controller1.green_path[a - 52].transform.localPosition.x + 16.5f, path_controller1.green_path[a - 52].transform.localPosition.y - 19.8f, path_controller1.green_path[a - 52].transform.localPosition.z);
        }
        if (b >= 3 && b <= 4)
        {
            // decrease size
            pot[0].transform.localScale = new Vector3(0.5f, 0.5f, 1f);
            pot[1].transform.localScale = new Vector3(0.5f, 0.5f, 1f);
            pot[2].transform.localScale = new Vector3(0.5f, 0.5f, 1f);

            // new position   16.6      20.5      16.7     26.4.5
            pot[0].transform.localPosition = new Vector3(path_controller1.green_path[a - 52].transform.localPosition.x - 16.6f, path_controller1.green_path[a - 52].transform.localPosition.y + 16.7f, path_controller1.green_path[a - 52].transform.localPosition.z);
            pot[1].transform.localPosition = new Vector3(path_controller1.green_path[a - 52].transform.localPosition.x + 20.5f, path_controller1.green_path[a - 52].transform.localPosition.y + 16.7f, path_controller1.green_path[a - 52].transform.localPosition.z);
            pot[2].transform.localPosition = new Vector3(path_controller1.green_path[a - 52].transform.localPosition.x - 16.6f, path_controller1.green_path[a - 52].transform.localPosition.y - 26.4f, path_controller1.green_path[a - 52].transform.localPosition.z);
            // A fourth green piece fills the bottom-right cell at x+20.5, y-26.4.
            if (b == 4)
            {
                pot[3].transform.localScale = new Vector3(0.5f, 0.5f, 1f);
                pot[3].transform.localPosition = new Vector3(path_controller1.green_path[a - 52].transform.localPosition.x + 20.5f, path_controller1.green_path[a - 52].transform.localPosition.y - 26.4f, path_controller1.green_path[a - 52].transform.localPosition.z);
            }
        }
    }
}
