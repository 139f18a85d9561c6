/*
 * Runs the private two-player table on Photon. It connects in a fixed region, then lets the player
 * either create a room under a random eight-digit code or join one by typing that code. After that
 * it exchanges game messages with the other player through numbered RaiseEvent calls. join_status
 * records which path is in progress, so OnJoinedRoom can tell the creator (game_controller.master
 * = 1, shown the code) from the joiner (master = 0). Every event here is sent reliably to the
 * other players only, so the sender never receives its own message. Creating a room and confirming
 * the stake both require the stored coin balance to cover player_status.coin.
 */
using System.Collections;
using System.Collections.Generic;
using Photon.Chat;
using UnityEngine.SceneManagement;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine.Networking;
using UnityEngine.UI;
using ExitGames.Client.Photon;
using Hashtable = ExitGames.Client.Photon.Hashtable;
using UnityEngine;


public class photon_conn : MonoBehaviourPunCallbacks
{
    public GameObject loading;
    public GameObject pop;
    public GameObject create_pop_up;
    public GameObject join_pop_up;
    public GameObject join_final_pop_up;

    public Text room_code;
    public Text pop_text;
    public Text player1;
    public Text player2;
    public Text jplayer1;

    public InputField enter_room_code;
    
    private int code_room;
    private bool join_status;
    /// <summary>
    /// Found once in Awake. game_start calls it to start play locally. It stays null if the scene
    /// has no free_chose_color.
    /// </summary>
    free_chose_color Free_Chose_Color;
    
    /// <summary>
    /// isFocus is what ShareTextInAnroid waits on. isProcessing is true from the start of a share
    /// until that wait ends.
    /// </summary>
    bool isFocus = false;
    bool isProcessing = false;

    void Awake()
    {
        Free_Chose_Color = FindObjectOfType(typeof(free_chose_color)) as free_chose_color;
    }

    void Start()
    {
        join_status = true;
        create_pop_up.SetActive(false);
        join_pop_up.SetActive(false);
        join_final_pop_up.SetActive(false);

        player1.text = player_data.player_name;
        jplayer1.text = player_data.player_name;
        //region code = india
        PhotonNetwork.PhotonServerSettings.AppSettings.FixedRegion = "in";
        PhotonNetwork.ConnectUsingSettings();
        // The loading overlay stays up until OnConnectedToMaster hides it.
        loading.SetActive(true);
    }

    public override void OnJoinedRoom()
    {
        Debug.Log( PhotonNetwork.CountOfPlayersInRooms);
        // join_status is set true by Start, OnConnectedToMaster and join_room. Only create_room
        // and OnJoinRandomFailed set it false. So true here means this client entered a room
        // someone else created.
        if (join_status)
        {
            game_controller.master = 0;
            loading.SetActive(false);
            join_pop_up.SetActive(false);
            join_final_pop_up.SetActive(true);
            // Event code 3 carries the joiner's name and id to the creator. The creator sends its
            // own details separately as event code 2 from OnPlayerEnteredRoom.
            byte EovernId = 3;
            object[] contents = new object[] { player_data.player_name , player_data.player_id};

            RaiseEventOptions raiseEventOptions = new RaiseEventOptions
            {
                Receivers = ReceiverGroup.Others
            };

            SendOptions sendOptions = new SendOptions
            {
                Reliability = true
            };

            PhotonNetwork.RaiseEvent(EovernId, contents, raiseEventOptions, sendOptions);
        }
        else
        {
            game_controller.master = 1;
            loading.SetActive(false);
            player2.text = "Waiting For Other Player";
            create_pop_up.SetActive(true);
            // code_room is the number the room was created under, shown so the creator can pass it
            // to the other player.
            room_code.text = code_room.ToString();
        }
    }
    public void create_room()
    {
        // Both balances are stored as strings in PlayerPrefs and summed, and int.Parse throws if
        // either is not a whole number. For example, 30 special plus 20 win coins allows a table
        // costing 50 but not 60.
        if ((int.Parse(PlayerPrefs.GetString("player_special_coin")) + int.Parse(PlayerPrefs.GetString("player_win_coin"))) >= player_status.coin)
        {
            loading.SetActive(true);
            join_status = false;
            // Random.Range with int bounds excludes the maximum, so codes run from 10000000 to
            // 99999998 and always have eight digits. The number doubles as the room name.
            code_room = Random.Range(10000000,99999999);
            RoomOptions roomOptions = new RoomOptions();
            roomOptions.IsVisible = true;
            roomOptions.MaxPlayers = (byte)2;
            // Only "coin" gets a value on the room. Listing "coin" and "ai" for the lobby makes
            // those keys visible to matchmaking.
            roomOptions.CustomRoomPropertiesForLobby = new string[] { "coin"  , "ai"};
            roomOptions.CustomRoomProperties = new Hashtable(){{"coin", player_status.coin}};
            PhotonNetwork.CreateRoom(code_room.ToString(), roomOptions, TypedLobby.Default);
        }
        else
        {
            pop_text.text = "You Don't Enough coin";
            pop.SetActive(true);
        }
    }
    public void join_room()
    {
        // Setting join_status before joining makes OnJoinedRoom take the joiner branch.
        join_status = true;
        join_pop_up.SetActive(true);
    }
    public void join_submit()
    {
        loading.SetActive(true);
        Debug.Log(enter_room_code.text);
        // The typed text is used unchanged as the room name, so an unknown code ends in
        // OnJoinRoomFailed.
        PhotonNetwork.JoinRoom(enter_room_code.text);
    }
    public override void OnJoinRoomFailed(short returnCode, string message)
    {
        loading.SetActive(false);
        pop.SetActive(true);
        pop_text.text = "Something Went Wrong Please try again later";
    }
    public override void OnConnectedToMaster()
    {
        loading.SetActive(false);
        // After any return to the master server, the client defaults to the joiner path until
        // create_room clears the flag.
        join_status = true;
    }
    public override void OnJoinRandomFailed(short returnCode, string message)
    {
        // Creates a room under a fixed name with a "map" property. If that name is already in use,
        // OnCreateRoomFailed shows the error popup.
        join_status = false;
        RoomOptions roomOptions = new RoomOptions();
        roomOptions.IsVisible = true;
        roomOptions.MaxPlayers = (byte)2;
        roomOptions.CustomRoomPropertiesForLobby = new string[] { "map" , "ai"};
        roomOptions.CustomRoomProperties = new Hashtable(){{"map", 1}};
        PhotonNetwork.CreateRoom("ghfgh", roomOptions, TypedLobby.Default);

    }

    
    public override void OnCreateRoomFailed(short returnCode, string message)
    {
        loading.SetActive(false);
        pop.SetActive(true);
        pop_text.text = "Something Went Wrong Please try again later";
    }
    

    //        player entered
    public override void OnPlayerEnteredRoom(Player newPlayer)
    {
        // Runs on the client already in the room when the second player arrives. Event code 2
        // sends this player's name and id to the newcomer.
        byte EovernId = 2;
        object[] contents = new object[] {player_data.player_name , player_data.player_id};

        RaiseEventOptions raiseEventOptions = new RaiseEventOptions
        {
            Receivers = ReceiverGroup.Others
        };

        SendOptions sendOptions = new SendOptions
        {
            Reliability = true
        };

        PhotonNetwork.RaiseEvent(EovernId, contents, raiseEventOptions, sendOptions);
    }
    
    //        player left
    public override void OnPlayerLeftRoom(Player otherPlayer)
    {
        // If the other player leaves at any stage, this client returns to the prize scene.
        SceneManager.LoadScene("prize_open");
    }

    public void game_start()
    {
        byte EovernId = 6;
        object[] contents = new object[] { "1" };

        RaiseEventOptions raiseEventOptions = new RaiseEventOptions
        {
            Receivers = ReceiverGroup.Others
        };

        SendOptions sendOptions = new SendOptions
        {
            Reliability = true
        };

        // Event code 6 reaches only the other player, so the sender starts its own game by calling
        // play directly on the next line.
        PhotonNetwork.RaiseEvent(EovernId, contents, raiseEventOptions, sendOptions);
        Free_Chose_Color.play();
    }

    public void game_close()
    {
        // Disconnecting before the scene change takes this client out of the room, so the other
        // client sees it leave.
        PhotonNetwork.Disconnect();
        SceneManager.LoadScene("prize_open");
    }

    public void coin_send()
    {
        // Event code 4 sends this player's table stake, player_status.coin, to the other player.
        byte EovernId = 4;
        object[] contents = new object[] { player_status.coin };

        RaiseEventOptions raiseEventOptions = new RaiseEventOptions
        {
            Receivers = ReceiverGroup.Others
        };

        SendOptions sendOptions = new SendOptions
        {
            Reliability = true
        };

        PhotonNetwork.RaiseEvent(EovernId, contents, raiseEventOptions, sendOptions);
    }

    public void coin_verify()
    {
        // The payload is the constant "1", so receivers tell this message apart only by event code
        // 5.
        byte EovernId = 5;
        object[] contents = new object[] { "1" };

        RaiseEventOptions raiseEventOptions = new RaiseEventOptions
        {
            Receivers = ReceiverGroup.Others
        };

        SendOptions sendOptions = new SendOptions
        {
            Reliability = true
        };

        PhotonNetwork.RaiseEvent(EovernId, contents, raiseEventOptions, sendOptions);
    }
    
    public void back()
    {
        PhotonNetwork.Disconnect();
        SceneManager.LoadScene("prize_open");
    }

    public void coin_chk()
    {
        // Same balance test as create_room. Only a player who can cover the stake sends event code
        // 5.
        if ((int.Parse(PlayerPrefs.GetString("player_special_coin")) + int.Parse(PlayerPrefs.GetString("player_win_coin"))) >= player_status.coin)
        {
            coin_verify();
        }
        else
        {
            pop_text.text = "You Don't Enough coin";
            pop.SetActive(true);
        }
    }

    public void dice_number_send(int number)
    {
        byte EovernId = 7;
        // The dice value travels as a string, so the receiver gets text such as "4" rather than an
        // int.
        object[] contents = new object[] { number.ToString() };

        RaiseEventOptions raiseEventOptions = new RaiseEventOptions
        {
            Receivers = ReceiverGroup.Others
        };

        SendOptions sendOptions = new SendOptions
        {
            Reliability = true
        };

        PhotonNetwork.RaiseEvent(EovernId, contents, raiseEventOptions, sendOptions);
    }
    public void send_turn()
    {
        byte EovernId = 8;
        object[] contents = new object[] { "1" };

        RaiseEventOptions raiseEventOptions = new RaiseEventOptions
        {
            Receivers = ReceiverGroup.Others
        };

        SendOptions sendOptions = new SendOptions
        {
            Reliability = true
        };

        PhotonNetwork.RaiseEvent(EovernId, contents, raiseEventOptions, sendOptions);
    }
    
    
    public void share()
    {
        StartCoroutine(ShareTextInAnroid());
    }

    public IEnumerator ShareTextInAnroid()
    {
        string subject = "Hey! Come join my game in Obvivik Ludo game";
        // code_room is set only by create_room, so sharing before creating a room sends 0 as the
        // code.
        string body = "Hey! Come join my game in Obvivik Ludo game. To join start the game & go to private table and enter my Code: "+code_room+ " \nApk link: https://www.ludo-game.example/download/app";

        isProcessing = true;

        // The Android intent calls are skipped in the editor, where no Android activity exists.
        if (!Application.isEditor)
        {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            // Builds a plain-text ACTION_SEND intent with the subject and body. It then wraps the
            // intent in a system chooser and starts that from Unity's current activity.
            intentObject.Call<AndroidJavaObject> ("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
            intentObject.Call<AndroidJavaObject> ("setType", "text/plain");
            
            intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
            intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);
            AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
            AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject> ("createChooser", intentObject, "JOIN PRIVATE ROOM");
            currentActivity.Call ("startActivity", jChooser);
        }

        // The coroutine holds here until isFocus becomes true, then clears isProcessing.
        yield return new WaitUntil(() => isFocus);
        isProcessing = false;

    }

}
