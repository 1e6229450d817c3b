/*
 * Unity component holding a row and column index plus three public boolean flags.
 */
using UnityEngine;

public class Values : MonoBehaviour
{
    public int row;
    public int column;
    public bool isSelected;
    public bool isTraversed;
    public bool isSequenced;
}
