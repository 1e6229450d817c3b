/*
 * A component that carries only a static Instance field for other code to read.
 */
using UnityEngine;

public class TripleFun : MonoBehaviour
{
    public static TripleFun Instance;
}
