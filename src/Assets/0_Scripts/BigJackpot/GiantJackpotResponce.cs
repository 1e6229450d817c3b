/*
 * Dispatches one Giant Jackpot server message by event name. Bet, odd/even and claim replies go to
 * GiantJackpot.Instance, while close-game stores the chip total sent back and loads FunGameScene.
 * Any other event name is ignored.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GiantJackpotResponce : MonoBehaviour
{
    internal void DataReceive(JSONObject data)
    {
        // The event name's JSON text keeps its quotes, so they are trimmed to let it match the
        // case labels.
        string eventname = data.GetField("en").ToString().Trim('"');
        JSONObject getdata = data.GetField("data");
        switch (eventname)
        {
            case "GIANT_JECKPOT_PLACE_BET":
                GiantJackpot.Instance.SetPlaceBetResponce(getdata);
                break;
            case "GIANT_JECKPOT_ODD_EVEN":
                GiantJackpot.Instance.OddAndEvenBetResponce(getdata);
                break;
            case "GIANT_JECKPOT_CLAIM":
                GiantJackpot.Instance.TakeSuccessfully();
                break;
            case "GIANT_JECKPOT_CLOSE_GAME":
                GS.Inst._userData.TotalChips = double.Parse(getdata.GetField("Chips").ToString().Trim(Casino_Config.Inst.trim_char_arry));
                SceneManager.LoadScene("FunGameScene");
                break;
        }
    }
}
