/*
 * Holds a location's latitude, longitude, altitude and accuracy as four public strings.
 */
using UnityEngine;

public class GKLocationHendler : MonoBehaviour
{
    public string latitude, longitude, altitude, accuracy;
}
