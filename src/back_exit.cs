using UnityEngine;

public class back_exit : MonoBehaviour
{
    int num;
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
            num = num + 1;
            if (num == 2)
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
        num = 0;
    }
}
