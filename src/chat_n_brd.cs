using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Photon.Pun;
using Photon.Realtime;
using Photon.Chat;
using ExitGames.Client.Photon;

public class chat_n_brd : MonoBehaviour
{
    [SerializeField] GameObject chat_system;
    [SerializeField] GameObject emoji_system;
    [SerializeField] GameObject chatAnimHolder;
    Coroutine anim_timer;
    public Sprite[] emoji;

    void Start()
    {
        chat_system.SetActive(false);
        emoji_system.SetActive(false);
    }
    public void emoji_btn()
    {
        emoji_system.SetActive(true);
    }
    public void chat_btn()
    {
        chat_system.SetActive(true);
    }
    public void cross()
    {
        chat_system.SetActive(false);
        emoji_system.SetActive(false);
    }

    /// <summary>
    /// emoji_index must index the emoji array; the holder is shown and then hidden 2 seconds later.
    /// </summary>
    public void chatAnim(int emoji_index)
    {
        chatAnimHolder.GetComponent<Image>().sprite = emoji[emoji_index];
        chatAnimHolder.SetActive(true);
        // A new emoji restarts the timer, so an earlier one cannot hide it early.
        if (anim_timer != null) StopCoroutine(anim_timer);
        anim_timer = StartCoroutine(wait());
    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(2f);
        chatAnimHolder.SetActive(false);
    }
}
