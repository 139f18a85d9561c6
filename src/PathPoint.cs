using UnityEngine;

/// <summary>
/// Marker for a single board square. Only its transform position is used.
/// </summary>
public class PathPoint : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
