/*
 * Ends the match when the app stays out of focus too long. Losing focus stores the current time in
 * PlayerPrefs under "min_time". Regaining focus reads that time back and measures the gap. Past 30
 * seconds, it shows the game-over panel, records a loss after a pause and loads the result scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System;
using UnityEngine;

public class min_time_loose_all : MonoBehaviour
{
    
    [SerializeField] private GameObject crossvv;
    [SerializeField] private GameObject game_over;
    [SerializeField] private GameObject loading;

    void OnApplicationFocus(bool hasFocus )
    {
        if (hasFocus)
        {
            DateTime old_date = Convert.ToDateTime(PlayerPrefs.GetString("min_time"));
            DateTime new_date = DateTime.Now;
            // The cast drops the fraction, so 30.9 s away counts as 30 and passes. Leaving at
            // 10:00:00 and returning at 10:00:45 gives 45, a loss.
            int away_seconds = (int)(new_date - old_date).TotalSeconds;
            if (away_seconds > 30)
            {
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
            //save_end_game_time
            PlayerPrefs.SetString("min_time",DateTime.Now.ToString());
        }
    }
    
    IEnumerator wait()
    {
        loading.SetActive(true);
        yield return new WaitForSeconds(4f);
        // These flags are set just before the result scene loads, so that scene can read the
        // outcome.
        parent_pot.win_safe = 1;
        parent_pot.player_win = 0;
        SceneManager.LoadScene("result");
    }
}
