/*
 * Handles only the No Hold close-game event, storing the chip total from its data and loading
 * FunGameScene. Every other event name is ignored.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NoHoldResponce : MonoBehaviour
{
    internal void DataReceive(JSONObject data)
    {
        string eventname = data.GetField("en").ToString().Trim('"');
        JSONObject getdata = data.GetField("data");
        switch (eventname)
        {
            case "NO_HOLD_CLOSE_GAME":
                GS.Inst._userData.TotalChips = double.Parse(getdata.GetField("Chips").ToString().Trim(Casino_Config.Inst.trim_char_arry));
                SceneManager.LoadScene("FunGameScene");
                break;
        }
    }
}
