/*
 * Declares an empty component with no fields or methods, so attaching it adds no behaviour.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;
using System.Security.Cryptography;



public class facebook_sdk : MonoBehaviour
{
}
