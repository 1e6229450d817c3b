/*
 * True when Unity reports the device reachable over carrier data or a local network.
 */
using UnityEngine;

public static class NetworkCheck
{
    public static bool IsInternetConnection()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }
}
