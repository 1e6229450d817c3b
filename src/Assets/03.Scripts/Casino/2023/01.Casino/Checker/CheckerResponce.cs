/*
 * Dispatches one Checker server message by its event name. Bet, odd/even and claim replies go to
 * Checker.Instance. A close-game event stores the returned chip total and loads FunGameScene.
 * Unknown event names do nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CheckerResponce : MonoBehaviour
{
    internal void DataReceive(JSONObject data)
    {
        string eventname = data.GetField("en").ToString().Trim('"');
        JSONObject getdata = data.GetField("data");
        switch (eventname)
        {
            case "CHECKER_PLACE_BET":
                Checker.Instance.SetPlaceBetResponce(getdata);
                break;
            case "CHECKER_ODD_EVEN":
                Checker.Instance.OddAndEvenBetResponce(getdata);
                break;
            case "CHECKER_CLAIM":
                Checker.Instance.TakeSuccessfully();
                break;
            case "CHECKER_CLOSE_GAME":
                // double.Parse throws if the trimmed Chips text is not a number, and then the
                // scene is not loaded.
                GS.Inst._userData.TotalChips = double.Parse(getdata.GetField("Chips").ToString().Trim(Casino_Config.Inst.trim_char_arry));
                SceneManager.LoadScene("FunGameScene");
                break;
        }
    }
}
