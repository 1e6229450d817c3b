/*
 * Dispatches Fun Target server messages by event name to FunTargetScript.instance: game info, bet
 * confirmation, spin start, win data and claim. Close-game instead stores the returned chip total
 * and loads FunGameScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FunTargetResponce : MonoBehaviour
{
    internal void DataReceive(JSONObject data)
    {
        string eventname = data.GetField("en").ToString().Trim('"');
        JSONObject getdata = data.GetField("data");
        // While the wheel is in E_TakeCoins, every event except close-game and claim is dropped
        // before the switch, so info, spin or win messages that arrive then are lost.
        if (FunTargetScript.instance.weelState == WHEEL_STATE.E_TakeCoins && eventname != "SINGLE_CHANCE_3D_ONE_CLOSE_GAME" && eventname != "SINGLE_CHANCE_3D_ONE_CLAIM")
        {
            return;
        }
        switch (eventname)
        {
            case "SINGLE_CHANCE_3D_ONE_GAME_INFO":
                FunTargetScript.instance.JOIN_FT_GAME(getdata);
                break;
            case "SINGLE_CHANCE_3D_ONE_PLACE_BET":
                // Unlike the roulette handler, any place-bet reply counts as success, because no
                // err field is read.
                FunTargetScript.instance.BetPlaceSuccess();
                break;
            case "SINGLE_CHANCE_3D_ONE_START_SPIN":
                FunTargetScript.instance.StartWheelSpin(getdata);
                break;
            case "SINGLE_CHANCE_3D_ONE_WIN":
                FunTargetScript.instance.SetWinData(getdata);
                break;
            case "SINGLE_CHANCE_3D_ONE_CLAIM":
                FunTargetScript.instance.TakeSuccessfully();
                break;
            case "SINGLE_CHANCE_3D_ONE_CLOSE_GAME":
                GS.Inst._userData.TotalChips = double.Parse(getdata.GetField("Chips").ToString().Trim(Casino_Config.Inst.trim_char_arry));
                SceneManager.LoadScene("FunGameScene");
                break;
        }
    }
}
