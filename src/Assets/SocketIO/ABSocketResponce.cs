/*
 * Routes Andar Bahar events, already picked out by the shared receiver, to the game's singleton
 * script. It reads the event name from the "en" field with its quotes trimmed, passes the "data"
 * payload to the matching handler, and on a close event stores the returned chip balance before
 * loading FunGameScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ABSocketResponce : MonoBehaviour
{
    internal void DataReceive(JSONObject data)
    {
        string eventname = data.GetField("en").ToString().Trim('"');
        JSONObject getdata = data.GetField("data");
        // While the game is in the E_Take state, every event except close and claim returns here
        // unhandled.
        if (AndarBaharScript.Instance.gameStates == GAME_STATES.E_Take && eventname != "ANDAR_BAHAR_CLOSE_GAME" && eventname != "ANDAR_BAHAR_CLAIM")
        {
            return;
        }
        switch (eventname)
        {
            case "ANDAR_BAHAR_GAME_INFO":               // join andar bahar
                GS.Inst.LastScene_name = "AndeBahar";
                AndarBaharScript.Instance.JOIN_AB_GAME(getdata);
                break;
            case "ANDAR_BAHAR_PLACE_BET":               // place bet andar bahar
                AndarBaharScript.Instance.BetPlaceSucces();
                break;
            case "ANDAR_BAHAR_START_SPIN":             // start andar bahar
                AndarBaharScript.Instance.SpreadMainCards(getdata);
                break;
            case "ANDAR_BAHAR_WIN":             // win andar bahar
                AndarBaharScript.Instance.SetWinAmount(getdata);
                break;
            case "ANDAR_BAHAR_CLOSE_GAME":             // close andar bahar
                // Chips arrives as JSON text, so the configured trim characters are stripped
                // before parsing; a non-numeric value makes double.Parse throw.
                GS.Inst._userData.TotalChips = double.Parse(getdata.GetField("Chips").ToString().Trim(Casino_Config.Inst.trim_char_arry));
                SceneManager.LoadScene("FunGameScene");
                break;
            case "ANDAR_BAHAR_CLAIM":             // claim andar bahar
                AndarBaharScript.Instance.TakeSuccess();
                break;
        }
    }

}
