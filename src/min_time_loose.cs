/*
 * Counts a player who leaves the app for more than 10 seconds as gone. On losing focus it saves
 * the current time; on regaining focus it compares the two, raises event code 10 for the other
 * players and loads the result scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Photon.Pun;
using Photon.Realtime;
using ExitGames.Client.Photon;
public class min_time_loose : MonoBehaviour
{

    [SerializeField]
    private GameObject crossvv, game_over,loading;

    private void OnApplicationFocus(bool hasFocus)
    {
        if (hasFocus)
        {
            System.DateTime oldDate = System.Convert.ToDateTime(PlayerPrefs.GetString("min_time"));
            System.DateTime newDate = System.DateTime.Now;
            // Both times are cut to whole seconds. Away from second 100 to second 115 gives 15,
            // which is over 10 and ends the game; exactly 10 seconds does not.
            long nd = newDate.Ticks / System.TimeSpan.TicksPerSecond;
            long od = oldDate.Ticks / System.TimeSpan.TicksPerSecond;
            if (nd - od > 10)
            {
                byte evCode = 10;//event code
                object[] content = { "1" };
                RaiseEventOptions raiseEventOptions = new RaiseEventOptions { Receivers = ReceiverGroup.Others };
                SendOptions sendOptions = new SendOptions { Reliability = true };
                PhotonNetwork.RaiseEvent(evCode, content, raiseEventOptions, sendOptions);
                crossvv.SetActive(false);
                game_over.SetActive(true);
                StartCoroutine(wait());
            }
            else
            {
                Debug.Log("that's ok");
            }


        }
        else
        {
            // PlayerPrefs keeps the time as text, and Convert.ToDateTime above reads it back.
            PlayerPrefs.SetString("min_time", System.DateTime.Now.ToString());
        }
    }
    /// <summary>
    /// Shows loading for 4 seconds and sets parent_pot.win_safe to 1 and player_win to 0, so both
    /// are set before the result scene loads.
    /// </summary>
    IEnumerator wait()
    {
        loading.SetActive(true);
        yield return new WaitForSeconds(4);
        parent_pot.win_safe = 1;
        parent_pot.player_win = 0;
        SceneManager.LoadScene("result");
    }
}
