/*
 * Sets a TextMesh's font and size, and gives its MeshRenderer that font's material.
 */
using UnityEngine;

public partial class Checker
{
    void fontChangeWithMaterial(ref TextMesh textMesh, ref Font font, int size, bool flag = false, float offset = 0f)
    {
        textMesh.font = font;
        textMesh.GetComponent<MeshRenderer>().material = font.material;
        textMesh.fontSize = size;
    }
}
