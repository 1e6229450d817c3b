/*
 * Static fields every scene shares: the current language, English by default, a language
 * dictionary, isAltPress, isBlinkMsg, blinkMsgCount, and session, member and ccsId strings.
 */
using System.Collections.Generic;

public static class GlobalData
{
    public static string strCurrLanguage = "English";
    public static Dictionary<string, string> langDictionary = new Dictionary<string, string>();
    public static bool isAltPress;
    public static bool isBlinkMsg;
    public static int blinkMsgCount;
    public static string sessionId;
    public static string memberId;
    public static string ccsId;
}
