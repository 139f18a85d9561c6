/*
 * Button handler that opens the instruction scene by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class instruction : MonoBehaviour
{
    public void button()
    {
        SceneManager.LoadScene("instruction");
    }
}
