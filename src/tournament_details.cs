/*
 * Holds tournament data and the current selection in static fields shared across scenes; the
 * arrays are indexed by the numbers that play_now and view_more use as code.
 */
using UnityEngine;

public class tournament_details : MonoBehaviour
{
    public static string[] id, name, last_date, total_prize, start_date, close_date, details, type;
    public static int[] no_of_match, team_size, coin, total_entry;

    public static string p_id;
    public static int score, match,match_no;

    public static int code, coin_temp;

    internal static int total_avl_match;

    /// <summary>
    /// Each start allocates new 100-slot arrays and drops the earlier contents, so valid indexes
    /// are 0 to 99.
    /// </summary>
    void Start()
    {
        match_no = 0;
        id = new string[100];
        name = new string[100];
        last_date = new string[100];
        total_prize = new string[100];
        start_date = new string[100];
        close_date = new string[100];
        details = new string[100];
        type = new string[100];
        no_of_match = new int[100];
        team_size = new int[100];
        coin = new int[100];
        total_entry = new int[100];
    }
}
