/*
 * Dispatches one Super Golden Wheel server message by event name. Bet, odd/even and claim replies
 * go to SuperGoldenWheel.Instance, while close-game stores the chip total sent back and loads
 * FunGameScene. Any other event name is ignored.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SuperGoldenWheelResponce : MonoBehaviour
{
    internal void DataReceive(JSONObject data)
    {
        string eventname = data.GetField("en").ToString().Trim('"');
        JSONObject getdata = data.GetField("data");
        switch (eventname)
        {
            case "SUPER_GOLDEN_WHEEL_PLACE_BET":
                SuperGoldenWheel.Instance.SetPlaceBetResponce(getdata);
                break;
            case "SUPER_GOLDEN_WHEEL_ODD_EVEN":
                SuperGoldenWheel.Instance.OddAndEvenBetResponce(getdata);
                break;
            case "SUPER_GOLDEN_WHEEL_CLAIM":
                SuperGoldenWheel.Instance.TakeSuccessfully();
                break;
            case "SUPER_GOLDEN_WHEEL_CLOSE_GAME":
                // double.Parse throws on non-numeric text, and then FunGameScene is not loaded.
                GS.Inst._userData.TotalChips = double.Parse(getdata.GetField("Chips").ToString().Trim(Casino_Config.Inst.trim_char_arry));
                SceneManager.LoadScene("FunGameScene");
                break;
        }
    }
}
