/*
 * Turns the typed number into a static code and tournament id, then loads the score_page scene.
 */
using UnityEngine;

public class score1 : MonoBehaviour
{
       public UnityEngine.UI.Text code_txt;
    public static int code;

    public void view_more_open()
    {
        // Non-numeric text makes int.Parse throw, so no scene loads.
        code = int.Parse(code_txt.text);
        tournament_details.p_id=tournament_details.id[int.Parse(code_txt.text)];
        UnityEngine.SceneManagement.SceneManager.LoadScene("score_page");

    }
}
