/*
 * Dispatches one Fever Joker Bonus server message by event name. First-bet, place-bet, small/big
 * and claim replies go to FeverJokerBonus.Instance. Close-game stores the returned chip total and
 * loads FunGameScene. Unknown names do nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FeverJokerBonusResponce : MonoBehaviour
{
    internal void DataReceive(JSONObject data)
    {
        string eventname = data.GetField("en").ToString().Trim('"');
        JSONObject getdata = data.GetField("data");
        switch (eventname)
        {
            // FIRST_BET replies go to a separate handler from the later PLACE_BET replies.
            case "FEVER_J_BONUS_FIRST_BET":
                FeverJokerBonus.Instance.SetFirstPlaceBetResponce(getdata);
                break;
            case "FEVER_J_BONUS_PLACE_BET":
                FeverJokerBonus.Instance.SetPlaceBetResponce(getdata);
                break;
            case "FEVER_J_BONUS_SMALL_BIG":
                FeverJokerBonus.Instance.BigAndSmallBetResponce(getdata);
                break;
            case "FEVER_J_BONUS_CLAIM":
                FeverJokerBonus.Instance.TakeSuccessfully();
                break;
            case "FEVER_J_BONUS_CLOSE_GAME":
                GS.Inst._userData.TotalChips = double.Parse(getdata.GetField("Chips").ToString().Trim(Casino_Config.Inst.trim_char_arry));
                SceneManager.LoadScene("FunGameScene");
                break;
        }
    }
}
