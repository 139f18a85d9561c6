/*
 * Handles random matchmaking for a staked two-player game, with a bot as fallback. It connects on
 * start. Once another script sets the static callfrom flag, Update triggers a random join filtered
 * on a "lvl" property equal to player_status.coin. When no room matches, it creates one and waits
 * for an opponent. If none arrives within the wait, or the room cannot be created,
 * free_chose_color.bot_assign takes over. join_status decides whether this client is the joiner
 * (master 0) or the creator (master 1).
 */
using System.Collections;
using System.Collections.Generic;
using Photon.Chat;
using UnityEngine.SceneManagement;
using Photon.Pun;
using UnityEngine.Networking;
using UnityEngine.UI;
using Photon.Realtime;
using Hashtable = ExitGames.Client.Photon.Hashtable;
using System;
using ExitGames.Client.Photon;
using UnityEngine;


public class photon_mp : MonoBehaviourPunCallbacks
{
    
    private bool join_status;
    free_chose_color Free_Chose_Color;
    /// <summary>
    /// Holds the creator's wait_for_other coroutine so OnPlayerEnteredRoom can stop it.
    /// </summary>
    Coroutine waiting;

    public static bool callfrom;

    /// <summary>
    /// Starts true and is set false by OnConnectedToMaster, so false means the client is connected
    /// and ready to matchmake.
    /// </summary>
    bool master_connection_status= true;

    void Awake()
    {
        Free_Chose_Color = FindObjectOfType(typeof(free_chose_color)) as free_chose_color;
    }

    void Start()
    {

        PhotonNetwork.PhotonServerSettings.AppSettings.FixedRegion = "in";
        PhotonNetwork.ConnectUsingSettings();
    }

    public override void OnJoinedRoom()
    {
        Debug.Log( PhotonNetwork.CountOfPlayersInRooms);
        if (join_status)
        {
            game_controller.master = 0;
            byte EovernId = 3;
            // Unlike the private table, only the name is sent with event code 3 here.
            object[] contents = new object[] { player_data.player_name };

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
            waiting = StartCoroutine(wait_for_other());
        }
    }
    public override void OnConnectedToMaster()
    {
        master_connection_status = false;
    }

    void Update()
    {
        // Polling the static flag lets other scripts request a match without a reference to this
        // component. If it is set before the connection is ready, join_room does nothing and is
        // retried every frame.
        if (callfrom == true)
        {
            join_room();
        }
    }

    public void join_room()
    {
        if (master_connection_status == false)
        {
            // Clearing callfrom first makes each request run only once.
            callfrom = false;
            join_status = true;
            Hashtable expectedCustomRoomProperties = new Hashtable() {{"lvl", player_status.coin } };
            // The second argument limits matches to two-player rooms, and a stake of 50 matches
            // only rooms whose lvl is 50.
            PhotonNetwork.JoinRandomRoom(expectedCustomRoomProperties, 2);
        }
    }

    public override void OnJoinRandomFailed(short returnCode, string message)
    {
        join_status = false;
        RoomOptions roomOptions = new RoomOptions();
        roomOptions.IsVisible = true;
        roomOptions.MaxPlayers = (byte)2;
        roomOptions.CustomRoomPropertiesForLobby = new string[] { "lvl", "ai" };
        roomOptions.CustomRoomProperties = new Hashtable() { { "lvl", player_status.coin } };
        // Room names are random numbers from 0 to 9998. A name already in use makes creation fail,
        // which OnCreateRoomFailed turns into a bot game.
        PhotonNetwork.CreateRoom(UnityEngine.Random.Range(0,9999).ToString(), roomOptions, TypedLobby.Default);

    }

    public override void OnCreateRoomFailed(short returnCode, string message)
    {
        Free_Chose_Color.bot_assign();
    }


    //        player entered
    public override void OnPlayerEnteredRoom(Player newPlayer)
    {
        StopCoroutine(waiting);   // an opponent came: no bot
        byte EovernId = 2;
        object[] contents = new object[] {player_data.player_name};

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
        SceneManager.LoadScene("prize_open");
    }

    //        wait for opponent
    IEnumerator wait_for_other()
    {
        // The creator waits 20.15 s for an opponent, then disconnects and assigns a bot.
        yield return new WaitForSeconds(20.15f);
        PhotonNetwork.Disconnect();
        Free_Chose_Color.bot_assign();
    }
    
    //      wait, then game start
    public void wait(){
        // Starts the 4.15 s delay before the start message is sent.
        StartCoroutine(wait_for_start());
    }

    IEnumerator wait_for_start()
    {
        yield return new WaitForSeconds(4.15f);

        byte EovernId = 6;
        object[] contents = new object[] { "1" };

        RaiseEventOptions raiseEventOptions = new RaiseEventOptions
        {
            Receivers = ReceiverGroup.All
        };

        SendOptions sendOptions = new SendOptions
        {
            Reliability = true
        };

        // Unlike the private table, event code 6 goes to ReceiverGroup.All, so the sender receives
        // its own start message too.
        PhotonNetwork.RaiseEvent(EovernId, contents, raiseEventOptions, sendOptions);
    }
    
    
    
}
