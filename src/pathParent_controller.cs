/*
 * Holds the board's PathPoint arrays, which other scripts index to position pieces.
 */
using UnityEngine;

public class pathParent_controller : MonoBehaviour
{
    public PathPoint[] common_path;
    public PathPoint[] red_path,blue_path,yellow_path,green_path,
        red_start,blue_start,yellow_start,green_start,red_home,blue_home,yellow_home,green_home;
}
