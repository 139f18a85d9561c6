/*
 * An empty component whose Start and Update callbacks contain no code at all.
 */
using UnityEngine;
using UnityEngine.UI;
using ExitGames.Client.Photon;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine.SceneManagement;
public class create_room : MonoBehaviour
{
   
    void Start()
    {
        
    }
    void Update()
    {
        
    }
}
