/*
 * Keeps the user's data and the last scene name on a static instance, and applies the language on
 * Awake.
 */
using UnityEngine;

public class GS : MonoBehaviour
{
    public static GS Inst;
    internal UserData _userData = new UserData();
    internal string LastScene_name;

    private void Awake()
    {
        Inst = this;
        new LanguageManager().changeLanguage();
    }
}
