using UnityEngine;

public class back_exit : MonoBehaviour
{
    int escape_presses;
    public GameObject exit;
    // Start is called before the first frame update
    void Start()
    {
        exit.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The exit prompt opens on the second Escape; no() resets the count, so it then takes
            // two more presses.
            escape_presses = escape_presses + 1;
            if (escape_presses == 2)
            {
                exit.SetActive(true);
            }
        }


    }
    public void yes()
    {
    Application.Quit();
    }
    public void no()
    {
        exit.SetActive(false);
        escape_presses = 0;
    }
}
