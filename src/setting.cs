/*
 * Shows or hides the assigned setting1 panel by switching its active state from two button
 * handlers.
 */
using UnityEngine;
using UnityEngine.UI;

public class setting : MonoBehaviour
{
    public GameObject setting1;

    public void show()
    {
        setting1.SetActive(true);
    }

    public void hide()
    {
        setting1.SetActive(false);
    }
}
