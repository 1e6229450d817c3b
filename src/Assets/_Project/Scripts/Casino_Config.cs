/*
 * Keeps the socket server URL on a singleton and falls back to a built-in address if the inspector
 * value is empty. It then has SocketHandler create the connection on Start.
 */
using UnityEngine;

public class Casino_Config : MonoBehaviour
{
    public static Casino_Config Inst;

    [SerializeField] internal string SocketServerURL = "";
    internal char[] trim_char_arry = { '"' };
    private void Awake()
    {
        Inst = this;
    }
    private void Start()
    {
        CheckHTTPCall();
    }
    internal void CheckHTTPCall()
    {
        if (SocketServerURL == "")
            SocketServerURL = "ws://203.0.113.10:3111/socket.io/?EIO=4&transport=websocket";
        Debug.Log("URL :"+ SocketServerURL);
        SocketHandler.Inst.Create();
    }
}
