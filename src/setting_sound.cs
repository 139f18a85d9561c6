/*
 * Keeps the sound and music toggles on the settings screen in step with player_data. Start copies
 * the stored "1"/"0" strings into the static sound flags and shows the matching on or off icon.
 * Each control method flips one setting and writes the new value to PlayerPrefs, player_data and
 * the static flag together.
 */
using UnityEngine;
using UnityEngine.UI;

public class setting_sound : MonoBehaviour
{
    public GameObject on_music;
    public GameObject off_music;

    public GameObject on_sound;
    public GameObject off_sound;

    void Start()
    {
        // Any value other than "1", including an unset one, is treated as off.
        if (player_data.sound == "1")
        {
            sound.sound_b = true;

            on_sound.SetActive(true);
            off_sound.SetActive(false);
        }
        else
        {
            sound.sound_b = false;
            on_sound.SetActive(false);
            off_sound.SetActive(true);
        }

        if (player_data.music == "1")
        {
            sound.music_b = true;
            on_music.SetActive(true);
            off_music.SetActive(false);
        }
        else
        {
            sound.music_b = false;
            on_music.SetActive(false);
            off_music.SetActive(true);
        }
    }

    public void sound_control()
    {
        if (player_data.sound == "1")
        {
            sound.sound_b = false;
            // PlayerPrefs keeps the choice for later sessions, while player_data and sound.sound_b
            // change it for the running game.
            PlayerPrefs.SetString("sound", "0");
            player_data.sound = "0";
            on_sound.SetActive(false);
            off_sound.SetActive(true);
        }
        else
        {
            sound.sound_b = true;
            PlayerPrefs.SetString("sound", "1");
            player_data.sound = "1";
            on_sound.SetActive(true);
            off_sound.SetActive(false);
        }
    }

    public void music_control()
    {
        // Music uses the same toggle as sound_control, under the "music" key and sound.music_b.
        if (player_data.music == "1")
        {
            sound.music_b = false;
            PlayerPrefs.SetString("music", "0");
            player_data.music = "0";
            on_music.SetActive(false);
            off_music.SetActive(true);
        }
        else
        {
            sound.music_b = true;
            PlayerPrefs.SetString("music", "1");
            player_data.music = "1";
            on_music.SetActive(true);
            off_music.SetActive(false);
        }
    }
    
}
