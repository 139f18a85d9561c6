/*
 * Drives a sound toggle: Start shows the on or off graphic from player_data.sound, and each button
 * swaps the graphics and updates both sound flags.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class game_playsound : MonoBehaviour
{
    public GameObject on;
    public GameObject off;

    void Start()
    {

        on.SetActive(player_data.sound == "1");
        off.SetActive(player_data.sound != "1");
    }

    /// <summary>
    /// Pressing the visible on graphic turns sound off; only the static fields change here, not
    /// PlayerPrefs.
    /// </summary>
    public void btn_on()
    {

        off.SetActive(true);
        on.SetActive(false);

        sound.sound_b = false;
        player_data.sound = "0";
    }

    public void btn_off()
    {

        off.SetActive(false);
        on.SetActive(true);

        sound.sound_b = true;
        player_data.sound = "1";
    }
}
