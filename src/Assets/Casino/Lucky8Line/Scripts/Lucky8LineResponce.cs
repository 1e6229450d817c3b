/*
 * Dispatches one Lucky 8 Line server message by event name. Bet, small/big and claim replies go to
 * Lucky8LineScript.Instance, while close-game stores the returned chip total and loads
 * FunGameScene. Any other event name is ignored.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Lucky8LineResponce : MonoBehaviour
{
    internal void DataReceive(JSONObject data)
    {
        string eventname = data.GetField("en").ToString().Trim('"');
        JSONObject getdata = data.GetField("data");
        switch (eventname)
        {
            case "LUCKY_8_LINE_PLACE_BET":
                Lucky8LineScript.Instance.SetPlaceBetResponce(getdata);
                break;
            case "LUCKY_8_LINE_SMALL_BIG":
                Lucky8LineScript.Instance.BigAndSmallBetResponce(getdata);
                break;
            case "LUCKY_8_LINE_CLAIM":
                Lucky8LineScript.Instance.TakeSuccessfully();
                break;
            case "LUCKY_8_LINE_CLOSE_GAME":
                // The chip total is stored before LoadScene is called, and if parsing throws, no
                // load is requested.
                GS.Inst._userData.TotalChips = double.Parse(getdata.GetField("Chips").ToString().Trim(Casino_Config.Inst.trim_char_arry));
                SceneManager.LoadScene("FunGameScene");
                break;
        }
    }
}
