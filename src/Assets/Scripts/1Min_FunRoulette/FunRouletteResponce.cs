/*
 * Dispatches roulette server messages by event name to FunRoulette.instance: game info, bet
 * confirmation, spin start, win data and claim. Close-game instead stores the returned chip total
 * and loads FunGameScene. Unknown names fall through the switch.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FunRouletteResponce : MonoBehaviour
{
    internal void DataReceive(JSONObject data)
    {
        string eventname = data.GetField("en").ToString().Trim('"');
        JSONObject getdata = data.GetField("data");
        // While the wheel is in E_TakeCoins, every event except close-game and claim is dropped
        // here, so game info, spins or wins that arrive then are lost.
        if (FunRoulette.instance.wheelState == WHEEL_STATE.E_TakeCoins && eventname != "ROULETTE_CLOSE_GAME" && eventname != "ROULETTE_CLAIM")
        {
            return;
        }
        switch (eventname)
        {
            case "ROULETTE_GAME_INFO":
                FunRoulette.instance.JOIN_ROULETTE_GAME(getdata);
                break;
            case "ROULETTE_PLACE_BET":
                // The bet counts as placed only when the message's top-level err field reads false
                // after trimming. bool.Parse throws on any other text.
                if (!bool.Parse(data.GetField("err").ToString().Trim(Casino_Config.Inst.trim_char_arry)))
                    FunRoulette.instance.BetPlaceSuccess();
                break;
            case "ROULETTE_START_SPIN":
                FunRoulette.instance.StartSpin(getdata);
                break;
            case "ROULETTE_WIN":
                FunRoulette.instance.SetWinData(getdata);
                break;
            case "ROULETTE_CLAIM":
                FunRoulette.instance.TakeSuccessfully();
                break;
            case "ROULETTE_CLOSE_GAME":
                GS.Inst._userData.TotalChips = double.Parse(getdata.GetField("Chips").ToString().Trim(Casino_Config.Inst.trim_char_arry));
                SceneManager.LoadScene("FunGameScene");
                break;
        }
    }
}
