/*
 * Runs the in-match chat: the local player types a text or picks one of 24 emojis, the choice goes
 * to the other players as a Photon event, and incoming events are shown for a few seconds. Text
 * travels as event code 15, and emojis as code 16 carrying the emoji number as a string from "1"
 * to "24". On the receiving side gameplay_photon routes those codes into msg_rcv and emoji_rcv.
 * Each timed display runs as a coroutine whose handle is kept in a field, so a new arrival stops
 * the old timer before starting a fresh one. A sent emoji is also shown locally through chatAnim;
 * sent text is not shown to the sender.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Photon.Pun;
using Photon.Realtime;
using ExitGames.Client.Photon;
public class chat_p_brd : MonoBehaviour
{
    /// <summary>
    /// Two panels the player opens (chat_system, emoji_system), three holders that display what
    /// others send, and chatAnimHolder, which shows the emoji the local player just sent.
    /// </summary>
    [SerializeField]
    private GameObject chat_system, emoji_system, msg_holder, rcv_emoji_msg, rcv_emoji,chatAnimHolder;
    /// <summary>
    /// Sprite table shared by sending and receiving: chatAnim indexes it from 0, emoji_rcv by the
    /// received number minus 1, so 24 entries are needed for emoji 24 to resolve.
    /// </summary>
    [SerializeField]
    private Sprite[] emoji;
    // the running hide timer of each holder: a newer message or emoji restarts it
    Coroutine msg_timer, msg_emoji_timer, emoji_timer, anim_timer;
    [SerializeField]
    InputField msg;
    [SerializeField]
    Text msg_txt;
    /// <summary>
    /// Looked up once in Start. msg_rcv and emoji_rcv call bpop_up on it, so a sound component has
    /// to be in the scene before any chat event arrives.
    /// </summary>
    sound Sound;
    private void Start()
    {
        Sound = FindObjectOfType<sound>();
        // Everything starts hidden, so nothing shows until a button opens a panel or an event
        // arrives; chatAnimHolder is not touched here and keeps its scene state.
        chat_system.SetActive(false);
        emoji_system.SetActive(false);
        rcv_emoji.SetActive(false);
        rcv_emoji_msg.SetActive(false);
        msg_holder.SetActive(false); 
    }
    /// <summary>
    /// Opens only the emoji picker; the chat panel is left as it is, and cross or any send closes
    /// both.
    /// </summary>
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
    /// Sends the typed text to every other player in the room; the sender gets no copy of the event
    /// and nothing is shown locally.
    /// </summary>
    public void msg_send()
    {
        // An empty field sends nothing and only closes the panels, the same end state as a
        // successful send.
        if(msg.text=="") 
        {
            chat_system.SetActive(false);
            emoji_system.SetActive(false);
            return;
        }
        byte evCode = 15;//event code
        // The payload is a one-element array because gameplay_photon reads element 0 of the
        // received object[] as the text.
        object[] content = { msg.text };
        // Others keeps the event from coming back to this client, and reliable delivery has Photon
        // resend it if it is lost.
        RaiseEventOptions raiseEventOptions = new RaiseEventOptions { Receivers = ReceiverGroup.Others };
        SendOptions sendOptions = new SendOptions { Reliability = true };
        PhotonNetwork.RaiseEvent(evCode, content, raiseEventOptions, sendOptions);
        chat_system.SetActive(false);
        emoji_system.SetActive(false);
       
    }
    /// <summary>
    /// Each send_emojiN follows this pattern: raise code 16 with N as a string, close both panels,
    /// then show sprite N-1 locally. Here "1" reaches the receiver as emoji_no 1, falls in the 1 to
    /// 18 range and shows as emoji[0] in rcv_emoji_msg, the same sprite chatAnim(0) shows here.
    /// </summary>
    public void send_emoji1()
    {
        byte evCode = 16;//event code
        object[] content = { "1" };
        RaiseEventOptions raiseEventOptions = new RaiseEventOptions { Receivers = ReceiverGroup.Others };
        SendOptions sendOptions = new SendOptions { Reliability = true };
        PhotonNetwork.RaiseEvent(evCode, content, raiseEventOptions, sendOptions);
        chat_system.SetActive(false);
        emoji_system.SetActive(false);
        // The local preview uses the 0-based index while the event carries the 1-based number;
        // keep the two one apart when adding emojis.
        chatAnim(0);
       
    }
    public void send_emoji2()
    {
        byte evCode = 16;//event code
        object[] content = { "2" };
        RaiseEventOptions raiseEventOptions = new RaiseEventOptions { Receivers = ReceiverGroup.Others };
        SendOptions sendOptions = new SendOptions { Reliability = true };
        PhotonNetwork.RaiseEvent(evCode, content, raiseEventOptions, sendOptions);
        chat_system.SetActive(false);
        emoji_system.SetActive(false);
        chatAnim(1);
       
    }
    public void send_emoji3()
    {
        byte evCode = 16;//event code
        object[] content = { "3" };
        RaiseEventOptions raiseEventOptions = new RaiseEventOptions { Receivers = ReceiverGroup.Others };
        SendOptions sendOptions = new SendOptions { Reliability = true };
        PhotonNetwork.RaiseEvent(evCode, content, raiseEventOptions, sendOptions);
        chat_system.SetActive(false);
        emoji_system.SetActive(false);
        chatAnim(2);
       
    }
    public void send_emoji4()
    {
        byte evCode = 16;//event code
        object[] content = { "4" };
        RaiseEventOptions raiseEventOptions = new RaiseEventOptions { Receivers = ReceiverGroup.Others };
        SendOptions sendOptions = new SendOptions { Reliability = true };
        PhotonNetwork.RaiseEvent(evCode, content, raiseEventOptions, sendOptions);
        chat_system.SetActive(false);
        emoji_system.SetActive(false);
        chatAnim(3);
       
    }
    public void send_emoji5()
    {
        byte evCode = 16;//event code
        object[] content = { "5" };
        RaiseEventOptions raiseEventOptions = new RaiseEventOptions { Receivers = ReceiverGroup.Others };
        SendOptions sendOptions = new SendOptions { Reliability = true };
        PhotonNetwork.RaiseEvent(evCode, content, raiseEventOptions, sendOptions);
        chat_system.SetActive(false);
        emoji_system.SetActive(false);
        chatAnim(4);
       
    }
    /// <summary>
    /// Payload "6" becomes emoji_no 6 on the receiver and is shown from emoji[5], the same entry
    /// chatAnim(5) uses below.
    /// </summary>
    public void send_emoji6()
    {
        byte evCode = 16;//event code
        object[] content = { "6" };
        RaiseEventOptions raiseEventOptions = new RaiseEventOptions { Receivers = ReceiverGroup.Others };
        SendOptions sendOptions = new SendOptions { Reliability = true };
        PhotonNetwork.RaiseEvent(evCode, content, raiseEventOptions, sendOptions);
        chat_system.SetActive(false);
        emoji_system.SetActive(false);
        chatAnim(5);
       
    }
    public void send_emoji7()
    {
        byte evCode = 16;//event code
        object[] content = { "7" };
        RaiseEventOptions raiseEventOptions = new RaiseEventOptions { Receivers = ReceiverGroup.Others };
        SendOptions sendOptions = new SendOptions { Reliability = true };
        PhotonNetwork.RaiseEvent(evCode, content, raiseEventOptions, sendOptions);
        chat_system.SetActive(false);
        emoji_system.SetActive(false);
        chatAnim(6);
       
    }
    public void send_emoji8()
    {
        byte evCode = 16;//event code
        object[] content = { "8" };
        RaiseEventOptions raiseEventOptions = new RaiseEventOptions { Receivers = ReceiverGroup.Others };
        SendOptions sendOptions = new SendOptions { Reliability = true };
        PhotonNetwork.RaiseEvent(evCode, content, raiseEventOptions, sendOptions);
        chat_system.SetActive(false);
        emoji_system.SetActive(false);
        chatAnim(7);
       
    }
    public void send_emoji9()
    {
        byte evCode = 16;//event code
        object[] content = { "9" };
        RaiseEventOptions raiseEventOptions = new RaiseEventOptions { Receivers = ReceiverGroup.Others };
        SendOptions sendOptions = new SendOptions { Reliability = true };
        PhotonNetwork.RaiseEvent(evCode, content, raiseEventOptions, sendOptions);
        chat_system.SetActive(false);
        emoji_system.SetActive(false);
        chatAnim(8);
       
    }
    /// <summary>
    /// The number goes out as the text "10", not as a number, because emoji_rcv on the receiving
    /// end runs int.Parse on the string.
    /// </summary>
    public void send_emoji10()
    {
        byte evCode = 16;//event code
        object[] content = { "10" };
        RaiseEventOptions raiseEventOptions = new RaiseEventOptions { Receivers = ReceiverGroup.Others };
        SendOptions sendOptions = new SendOptions { Reliability = true };
        PhotonNetwork.RaiseEvent(evCode, content, raiseEventOptions, sendOptions);
        chat_system.SetActive(false);
        emoji_system.SetActive(false);
        chatAnim(9);
       
    }
    public void send_emoji11()
    {
        byte evCode = 16;//event code
        object[] content = { "11" };
        RaiseEventOptions raiseEventOptions = new RaiseEventOptions { Receivers = ReceiverGroup.Others };
        SendOptions sendOptions = new SendOptions { Reliability = true };
        PhotonNetwork.RaiseEvent(evCode, content, raiseEventOptions, sendOptions);
        chat_system.SetActive(false);
        emoji_system.SetActive(false);
        chatAnim(10);
       
    }
    public void send_emoji12()
    {
        byte evCode = 16;//event code
        object[] content = { "12" };
        RaiseEventOptions raiseEventOptions = new RaiseEventOptions { Receivers = ReceiverGroup.Others };
        SendOptions sendOptions = new SendOptions { Reliability = true };
        PhotonNetwork.RaiseEvent(evCode, content, raiseEventOptions, sendOptions);
        chat_system.SetActive(false);
        emoji_system.SetActive(false);
        chatAnim(11);
       
    }
    public void send_emoji13()
    {
        byte evCode = 16;//event code
        object[] content = { "13" };
        RaiseEventOptions raiseEventOptions = new RaiseEventOptions { Receivers = ReceiverGroup.Others };
        SendOptions sendOptions = new SendOptions { Reliability = true };
        PhotonNetwork.RaiseEvent(evCode, content, raiseEventOptions, sendOptions);
        chat_system.SetActive(false);
        emoji_system.SetActive(false);
        chatAnim(12);
       
    }
    public void send_emoji14()
    {
        byte evCode = 16;//event code
        object[] content = { "14" };
        RaiseEventOptions raiseEventOptions = new RaiseEventOptions { Receivers = ReceiverGroup.Others };
        SendOptions sendOptions = new SendOptions { Reliability = true };
        PhotonNetwork.RaiseEvent(evCode, content, raiseEventOptions, sendOptions);
        chat_system.SetActive(false);
        emoji_system.SetActive(false);
        chatAnim(13);
       
    }
    public void send_emoji15()
    {
        byte evCode = 16;//event code
        object[] content = { "15" };
        RaiseEventOptions raiseEventOptions = new RaiseEventOptions { Receivers = ReceiverGroup.Others };
        SendOptions sendOptions = new SendOptions { Reliability = true };
        PhotonNetwork.RaiseEvent(evCode, content, raiseEventOptions, sendOptions);
        chat_system.SetActive(false);
        emoji_system.SetActive(false);
        chatAnim(14);
       
    }
    public void send_emoji16()
    {
        byte evCode = 16;//event code
        object[] content = { "16" };
        RaiseEventOptions raiseEventOptions = new RaiseEventOptions { Receivers = ReceiverGroup.Others };
        SendOptions sendOptions = new SendOptions { Reliability = true };
        PhotonNetwork.RaiseEvent(evCode, content, raiseEventOptions, sendOptions);
        chat_system.SetActive(false);
        emoji_system.SetActive(false);
        chatAnim(15);
       
    }
    public void send_emoji17()
    {
        byte evCode = 16;//event code
        object[] content = { "17" };
        RaiseEventOptions raiseEventOptions = new RaiseEventOptions { Receivers = ReceiverGroup.Others };
        SendOptions sendOptions = new SendOptions { Reliability = true };
        PhotonNetwork.RaiseEvent(evCode, content, raiseEventOptions, sendOptions);
        chat_system.SetActive(false);
        emoji_system.SetActive(false);
        chatAnim(16);
       
    }
    /// <summary>
    /// 18 is the highest number the receiver places in rcv_emoji_msg; emoji_no 18 reads emoji[17].
    /// </summary>
    public void send_emoji18()
    {
        byte evCode = 16;//event code
        object[] content = { "18" };
        RaiseEventOptions raiseEventOptions = new RaiseEventOptions { Receivers = ReceiverGroup.Others };
        SendOptions sendOptions = new SendOptions { Reliability = true };
        PhotonNetwork.RaiseEvent(evCode, content, raiseEventOptions, sendOptions);
        chat_system.SetActive(false);
        emoji_system.SetActive(false);
        chatAnim(17);
       
    }
    /// <summary>
    /// 19 is the first number that emoji_rcv sends to rcv_emoji instead of rcv_emoji_msg, so this
    /// button and the later ones show in the other holder on the receiving side.
    /// </summary>
    public void send_emoji19()
    {
        byte evCode = 16;//event code
        object[] content = { "19" };
        RaiseEventOptions raiseEventOptions = new RaiseEventOptions { Receivers = ReceiverGroup.Others };
        SendOptions sendOptions = new SendOptions { Reliability = true };
        PhotonNetwork.RaiseEvent(evCode, content, raiseEventOptions, sendOptions);
        chat_system.SetActive(false);
        emoji_system.SetActive(false);
        chatAnim(18);
       
    }
    public void send_emoji20()
    {
        byte evCode = 16;//event code
        object[] content = { "20" };
        RaiseEventOptions raiseEventOptions = new RaiseEventOptions { Receivers = ReceiverGroup.Others };
        SendOptions sendOptions = new SendOptions { Reliability = true };
        PhotonNetwork.RaiseEvent(evCode, content, raiseEventOptions, sendOptions);
        chat_system.SetActive(false);
        emoji_system.SetActive(false);
        chatAnim(19);
       
    }
    public void send_emoji21()
    {
        byte evCode = 16;//event code
        object[] content = { "21" };
        RaiseEventOptions raiseEventOptions = new RaiseEventOptions { Receivers = ReceiverGroup.Others };
        SendOptions sendOptions = new SendOptions { Reliability = true };
        PhotonNetwork.RaiseEvent(evCode, content, raiseEventOptions, sendOptions);
        chat_system.SetActive(false);
        emoji_system.SetActive(false);
        chatAnim(20);
       
    }
    public void send_emoji22()
    {
        byte evCode = 16;//event code
        object[] content = { "22" };
        RaiseEventOptions raiseEventOptions = new RaiseEventOptions { Receivers = ReceiverGroup.Others };
        SendOptions sendOptions = new SendOptions { Reliability = true };
        PhotonNetwork.RaiseEvent(evCode, content, raiseEventOptions, sendOptions);
        chat_system.SetActive(false);
        emoji_system.SetActive(false);
        chatAnim(21);
       
    }
    public void send_emoji23()
    {
        byte evCode = 16;//event code
        object[] content = { "23" };
        RaiseEventOptions raiseEventOptions = new RaiseEventOptions { Receivers = ReceiverGroup.Others };
        SendOptions sendOptions = new SendOptions { Reliability = true };
        PhotonNetwork.RaiseEvent(evCode, content, raiseEventOptions, sendOptions);
        chat_system.SetActive(false);
        emoji_system.SetActive(false);
        chatAnim(22);
       
    }
    /// <summary>
    /// Highest number sent; the receiver reads emoji[23], the 24th entry, and shows it in
    /// rcv_emoji.
    /// </summary>
    public void send_emoji24()
    {
        byte evCode = 16;//event code
        object[] content = { "24" };
        RaiseEventOptions raiseEventOptions = new RaiseEventOptions { Receivers = ReceiverGroup.Others };
        SendOptions sendOptions = new SendOptions { Reliability = true };
        PhotonNetwork.RaiseEvent(evCode, content, raiseEventOptions, sendOptions);
        chat_system.SetActive(false);
        emoji_system.SetActive(false);
        chatAnim(23);
       
    }
    /// <summary>
    /// Called by gameplay_photon for event code 15: plays the pop sound, puts the text into msg_txt
    /// and shows msg_holder for 5 seconds.
    /// </summary>
    public void msg_rcv(string msg11)
    {
        Sound.bpop_up();
        msg_txt.text = msg11;
        // Restarting the timer keeps a newer message on screen for its full time. With a text at
        // second 0 and another at second 3, the holder stays until second 8; without the stop, the
        // first coroutine would hide it at second 5.
        if (msg_timer != null) StopCoroutine(msg_timer);
        msg_timer = StartCoroutine(show_msg());
    }
    /// <summary>
    /// Called by gameplay_photon for code 16. The received number picks both the sprite (number
    /// minus 1) and the holder: 1 to 18 go to rcv_emoji_msg, 19 to 24 go to rcv_emoji. For 0, a
    /// negative number or anything above 24 the sound still plays but nothing is shown.
    /// </summary>
    public void emoji_rcv(string msg11)
    {
        Sound.bpop_up();
        // int.Parse throws FormatException on text that is not a whole number, after the sound has
        // played and before any holder changes.
        int emoji_no = int.Parse(msg11);
        if (emoji_no >0 && emoji_no <= 18)
        {
            // Example: "7" gives emoji_no 7 and sprite emoji[6], shown in this holder.
            rcv_emoji_msg.GetComponent<Image>().sprite = emoji[emoji_no-1];
            if (msg_emoji_timer != null) StopCoroutine(msg_emoji_timer);
            msg_emoji_timer = StartCoroutine(show_msg_emoji());
        }
        if (emoji_no > 18 && emoji_no <= 24)
        {
            // Example: "20" gives emoji_no 20 and sprite emoji[19], shown in the other holder.
            rcv_emoji.GetComponent<Image>().sprite = emoji[emoji_no-1];
            // Each holder has its own timer field, so an emoji in one holder does not cut short
            // the display in the other.
            if (emoji_timer != null) StopCoroutine(emoji_timer);
            emoji_timer = StartCoroutine(show_emoji());
        }
    }
    /// <summary>
    /// Shows the text holder, waits 5 seconds of scaled time, then hides it; msg_rcv cancels it
    /// early through the handle kept in msg_timer.
    /// </summary>
    IEnumerator show_msg()
    {
        msg_holder.SetActive(true);
        yield return new WaitForSeconds(5);
        msg_holder.SetActive(false);
    }
    /// <summary>
    /// The same 5-second show and hide for rcv_emoji_msg, cancelled through msg_emoji_timer.
    /// </summary>
    IEnumerator show_msg_emoji()
    {
        rcv_emoji_msg.SetActive(true);
        yield return new WaitForSeconds(5);
        rcv_emoji_msg.SetActive(false);
    }
    IEnumerator show_emoji()
    {
        rcv_emoji.SetActive(true);
        yield return new WaitForSeconds(5);
        rcv_emoji.SetActive(false);
    }
    /// <summary>
    /// Local echo of a sent emoji. The index is 0-based and used directly, so valid values are 0 to
    /// emoji.Length - 1; the holder is shown at once and hidden by wait after 2 seconds.
    /// </summary>
    public void chatAnim(int emoji_index)
    {
        chatAnimHolder.GetComponent<Image>().sprite = emoji[emoji_index];
        chatAnimHolder.SetActive(true);
        // Tapping two emojis in quick succession restarts the 2-second window, so the first timer
        // does not hide the second sprite early.
        if (anim_timer != null) StopCoroutine(anim_timer);
        anim_timer = StartCoroutine(wait());
    }
    IEnumerator wait()
    {
        yield return new WaitForSeconds(2);
        chatAnimHolder.SetActive(false);
    }
}
