/*
 * Builds the JSON request messages that the client sends to its game server, one method per server
 * event. Every builder creates a new JSONObject, sets "en" to the event name and "data" to either
 * a nested object of fields or an empty string, and returns it without sending it. The component
 * registers itself as a static instance in Awake so other scripts can reach the builders. A few
 * builders read shared state when they are called: the login request reads the assigned location
 * handler, and account requests read the current user's Id or Name from GS.Inst._userData.
 */
using UnityEngine;

/// <summary>
/// Holds no request state of its own. Each builder call is independent and returns a fresh object,
/// so callers may build several requests in any order.
/// </summary>
public class SocketEventManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it is null until that has run. If a second instance wakes, it
    /// overwrites the first and later calls go to the newer one.
    /// </summary>
    public static SocketEventManager Inst;

    /// <summary>
    /// Has to be assigned before AppLunchDetails is called, because that method reads four values
    /// from it without a null check.
    /// </summary>
    public GKLocationHendler locationHendler;
    /// <summary>
    /// Publishes this instance as soon as Unity creates it, so other scripts should use Inst only
    /// after this component has been loaded.
    /// </summary>
    private void Awake()
    {
        Inst = this;
    }
    /// <summary>
    /// Builds the login request. The payload carries the credentials as given, a platform tag, the
    /// device identifier and the location handler's latitude, longitude, altitude and accuracy as
    /// they are at the moment of the call.
    /// </summary>
    internal JSONObject AppLunchDetails(string userName, string Password)
    {
        JSONObject request = new JSONObject();

        JSONObject dataObj = new JSONObject();

        request.AddField("en", "AppLunchDetails");

        dataObj.AddField("user_name", userName);

        dataObj.AddField("password", Password);

        // Only an Android player reports "android". A Windows player, the editor and every other
        // platform fall through to "pc", so an iOS build would also be tagged "pc".
        switch (Application.platform)
        {
            case RuntimePlatform.WindowsPlayer:
                {
                    dataObj.AddField("device_type", "pc");
                    break;
                }
            case RuntimePlatform.Android:
                {
                    dataObj.AddField("device_type", "android");
                    break;
                }
            default:
                {
                    dataObj.AddField("device_type", "pc");
                    break;
                }
        }

        // Uses Unity's SystemInfo.deviceUniqueIdentifier, which is read fresh on each call rather
        // than cached here.
        dataObj.AddField("deviceid", SystemInfo.deviceUniqueIdentifier);

        // The four location fields are copied from the handler's current values. If the handler
        // has not updated yet, whatever it currently holds is what gets sent.
        dataObj.AddField("latitude", locationHendler.latitude);

        dataObj.AddField("longitude", locationHendler.longitude);

        dataObj.AddField("altitude", locationHendler.altitude);

        dataObj.AddField("accuracy", locationHendler.accuracy);

        request.AddField("data", dataObj);

        return request;
    }

    /// <summary>
    /// Sends only the new password under the key "New_password". It carries no user id, so the
    /// request does not say whose password to change.
    /// </summary>
    internal JSONObject ResetPassword(string Password)
    {
        JSONObject request = new JSONObject();

        JSONObject dataObj = new JSONObject();

        request.AddField("en", "ResetPassword");

        dataObj.AddField("New_password", Password);

        request.AddField("data", dataObj);

        return request;
    }

    /// <summary>
    /// Dates are passed through as strings with no format check. The payload also includes the
    /// logged-in user's Id, read from GS.Inst at call time.
    /// </summary>
    internal JSONObject GAME_HISTORY(string FromDate, string EndDate)
    {
        JSONObject request = new JSONObject();

        JSONObject dataObj = new JSONObject();

        request.AddField("en", "GAME_HISTORY");

        // GS.Inst and its _userData must already exist, or this line throws before the request is
        // built. The same holds for every builder that reads _userData.
        dataObj.AddField("_id", GS.Inst._userData.Id);

        dataObj.AddField("from", FromDate);

        dataObj.AddField("to", EndDate);

        request.AddField("data", dataObj);

        return request;
    }

    /// <summary>
    /// Requests withdraw details for the current user only, identified by _userData.Id.
    /// </summary>
    internal JSONObject WITHDRAW_DETAILS()
    {
        JSONObject request = new JSONObject();

        JSONObject dataObj = new JSONObject();

        request.AddField("en", "WITHDRAW_DETAILS");

        dataObj.AddField("_id", GS.Inst._userData.Id);  

        request.AddField("data", dataObj);

        return request;
    }

    /// <summary>
    /// The amount stays a string and is not parsed or range-checked here, so "10.50" or an empty
    /// string reaches the payload unchanged.
    /// </summary>
    internal JSONObject PLACE_WITHDRAW_REQUEST(string amount)
    {
        JSONObject request = new JSONObject();

        JSONObject dataObj = new JSONObject();

        request.AddField("en", "PLACE_WITHDRAW_REQUEST");

        dataObj.AddField("amount", amount);

        request.AddField("data", dataObj);

        return request;
    }

    /// <summary>
    /// Identifies the withdrawal to cancel only by the "wid" value the caller passes in.
    /// </summary>
    internal JSONObject CANCEL_WITHDRAW_REQUEST(string wid)
    {
        JSONObject request = new JSONObject();

        JSONObject dataObj = new JSONObject();

        request.AddField("en", "CANCEL_WITHDRAW_REQUEST");

        dataObj.AddField("wid", wid);

        request.AddField("data", dataObj);

        return request;
    }

    /// <summary>
    /// Shares the event name "TRANSACTIONS" with TRANSACTIONS_LIST. This one sends a fixed filter,
    /// while the other sends the user's name.
    /// </summary>
    internal JSONObject TRANSACTIONS()
    {
        JSONObject request = new JSONObject();

        JSONObject dataObj = new JSONObject();

        request.AddField("en", "TRANSACTIONS");

        // The filter value is hard-coded, so every call asks for the same type regardless of the
        // caller.
        dataObj.AddField("type", "All");

        request.AddField("data", dataObj);

        return request;
    }
    /// <summary>
    /// The sender is taken from the current user's Name, not passed in. Receiver, amount and PIN
    /// are passed through as strings, and the payload key is spelled "reciever".
    /// </summary>
    internal JSONObject TRANSFER(string reciever, string amount, string pin)
    {
        JSONObject request = new JSONObject();

        JSONObject dataObj = new JSONObject();

        request.AddField("en", "TRANSFER");

        // Uses Name, where the history and withdraw requests use Id, so the two fields must both
        // be populated for all account requests to work.
        dataObj.AddField("sender", GS.Inst._userData.Name);

        dataObj.AddField("reciever", reciever);

        dataObj.AddField("amount", amount);

        dataObj.AddField("pin", pin);

        request.AddField("data", dataObj);

        return request;
    }

    /// <summary>
    /// Same event name as TRANSACTIONS, but the payload carries "user_name" instead of "type".
    /// </summary>
    internal JSONObject TRANSACTIONS_LIST()
    {
        JSONObject request = new JSONObject();

        JSONObject dataObj = new JSONObject();

        // The event string is identical to the one in TRANSACTIONS. Only the data fields tell the
        // two requests apart.
        request.AddField("en", "TRANSACTIONS");

        dataObj.AddField("user_name", GS.Inst._userData.Name);

        request.AddField("data", dataObj);

        return request;
    }
    /// <summary>
    /// Passes both the record id and a caller-chosen type through without validation.
    /// </summary>
    internal JSONObject ApproveTransfer(string id, string type)
    {
        JSONObject request = new JSONObject();

        JSONObject dataObj = new JSONObject();

        // Unlike the other event names, this one is written in camel case. It must stay exactly as
        // written to match what the server expects.
        request.AddField("en", "approveTransfer");

        dataObj.AddField("_id", id);

        dataObj.AddField("type", type);


        request.AddField("data", dataObj);

        return request;
    }
    /// <summary>
    /// The session check needs no fields. Here "data" is set to a string instead of an object, as
    /// in every other builder without a payload.
    /// </summary>
    internal JSONObject CHECK_SESSION()
    {
        JSONObject request = new JSONObject();

        request.AddField("en", "CHECK_SESSION");

        // Receivers see "data" as an empty string here, not an empty object, so code that reads
        // this message must accept both shapes.
        request.AddField("data", "");

        return request;
    }
    /// <summary>
    /// The TRIPLE, ROULETTE, FUN and ANDAR_BAHAR groups each have an info request and a close
    /// request with string data, plus a claim request.
    /// </summary>
    internal JSONObject TRIPLE_GAME_INFO()
    {
        JSONObject request = new JSONObject();

        request.AddField("en", "TRIPLE_GAME_INFO");

        request.AddField("data", "");


        return request;
    }
    internal JSONObject TRIPLE_CLOSE_GAME()
    {
        JSONObject request = new JSONObject();

        request.AddField("en", "TRIPLE_CLOSE_GAME");

        request.AddField("data", "");

        return request;
    }

    /// <summary>
    /// This claim takes no ticket argument. Its payload uses the key "ticketID", unlike the later
    /// games, which use "ticket_id".
    /// </summary>
    internal JSONObject TRIPLE_CLAIM()
    {
        JSONObject request = new JSONObject();

        JSONObject dataObj = new JSONObject();

        request.AddField("en", "TRIPLE_CLAIM");

        // The ticket value is fixed in code, so every claim built here is identical whatever the
        // game state.
        dataObj.AddField("ticketID", "");

        request.AddField("data", dataObj);

        return request;
    }

    /// <summary>
    /// Follows the same shape as TRIPLE_CLAIM, with a fixed "ticketID" value and no argument.
    /// </summary>
    internal JSONObject ROULETTE_CLAIM()
    {
        JSONObject request = new JSONObject();

        JSONObject dataObj = new JSONObject();

        request.AddField("en", "ROULETTE_CLAIM");

        dataObj.AddField("ticketID", "");

        request.AddField("data", dataObj);

        return request;
    }

    internal JSONObject ROULETTE_GAME_INFO()
    {

        JSONObject request = new JSONObject();

        request.AddField("en", "ROULETTE_GAME_INFO");

        request.AddField("data", "");
        return request;
    }
    internal JSONObject ROULETTE_CLOSE_GAME()
    {
        JSONObject request = new JSONObject();

        request.AddField("en", "ROULETTE_CLOSE_GAME");

        request.AddField("data", "");

        return request;
    }
    /// <summary>
    /// The method names use "FUN", but all three FUN builders send events named
    /// SINGLE_CHANCE_3D_ONE_*. Search for the event string, not the method name, when tracing
    /// server handling.
    /// </summary>
    internal JSONObject FUN_CLAIM()
    {
        JSONObject request = new JSONObject();

        JSONObject dataObj = new JSONObject();

        // The claim carries the same fixed "ticketID" field as the TRIPLE, ROULETTE and
        // ANDAR_BAHAR claims.
        request.AddField("en", "SINGLE_CHANCE_3D_ONE_CLAIM");

        dataObj.AddField("ticketID", "");

        request.AddField("data", dataObj);

        return request;
    }

    /// <summary>
    /// This info request, like the other info and close requests, sends "data" as an empty string.
    /// </summary>
    internal JSONObject FUN_GAME_INFO()
    {
        JSONObject request = new JSONObject();

        request.AddField("en", "SINGLE_CHANCE_3D_ONE_GAME_INFO");

        request.AddField("data", "");


        return request;
    }

    internal JSONObject FUN_CLOSE_GAME()
    {
        JSONObject request = new JSONObject();

        request.AddField("en", "SINGLE_CHANCE_3D_ONE_CLOSE_GAME");

        request.AddField("data", "");

        return request;
    }

    internal JSONObject ANDAR_BAHAR_GAME_INFO()
    {
        JSONObject request = new JSONObject();

        request.AddField("en", "ANDAR_BAHAR_GAME_INFO");

        request.AddField("data", "");


        return request;
    }

    internal JSONObject ANDAR_BAHAR_CLOSE_GAME()
    {
        JSONObject request = new JSONObject();

        request.AddField("en", "ANDAR_BAHAR_CLOSE_GAME");

        request.AddField("data", "");

        return request;
    }
    internal JSONObject ANDAR_BAHAR_CLAIM()
    {
        JSONObject request = new JSONObject();

        JSONObject dataObj = new JSONObject();

        request.AddField("en", "ANDAR_BAHAR_CLAIM");

        dataObj.AddField("ticketID", "");

        request.AddField("data", dataObj);

        return request;
    }

    /// <summary>
    /// The method name is abbreviated, but the event sent is SUPER_GOLDEN_WHEEL_GAME_INFO.
    /// </summary>
    internal JSONObject SGW_GAME_INFO()
    {
        JSONObject request = new JSONObject();

        request.AddField("en", "SUPER_GOLDEN_WHEEL_GAME_INFO");

        request.AddField("data", "");

        return request;
    }

    /// <summary>
    /// From here on, each game has four builders: info, claim, close, and a side choice. The claim
    /// and side-choice builders take the ticket id from the caller and send it as "ticket_id".
    /// </summary>
    internal JSONObject SUPER_GOLDEN_WHEEL_CLAIM(string ticketID)
    {

        JSONObject request = new JSONObject();

        JSONObject dataObj = new JSONObject();

        request.AddField("en", "SUPER_GOLDEN_WHEEL_CLAIM");

        // The caller's ticket string is inserted as is. A null or empty value is not rejected
        // here.
        dataObj.AddField("ticket_id", ticketID);

        request.AddField("data", dataObj);

        return request;
    }

    internal JSONObject SUPER_GOLDEN_WHEEL_CLOSE_GAME()
    {

        JSONObject request = new JSONObject();

        request.AddField("en", "SUPER_GOLDEN_WHEEL_CLOSE_GAME");

        request.AddField("data", "");

        return request;
    }

    /// <summary>
    /// Sends a ticket id plus a "type" that this code never checks. The accepted values for type
    /// are whatever the server's ODD_EVEN handler understands.
    /// </summary>
    internal JSONObject SUPER_GOLDEN_WHEEL_ODD_EVEN(string ticketID, string type)
    {
        JSONObject request = new JSONObject();

        JSONObject dataObj = new JSONObject();

        request.AddField("en", "SUPER_GOLDEN_WHEEL_ODD_EVEN");

        dataObj.AddField("ticket_id", ticketID);

        // The same two-field payload, "ticket_id" and "type", is used by every ODD_EVEN, SMALL_BIG
        // and BIG_SMALL builder below.
        dataObj.AddField("type", type);

        request.AddField("data", dataObj);

        return request;
    }

    /// <summary>
    /// The CHECKER group repeats the SUPER_GOLDEN_WHEEL pattern, with only the event prefix
    /// changed.
    /// </summary>
    internal JSONObject CHECKER_GAME_INFO()
    {
        JSONObject request = new JSONObject();

        request.AddField("en", "CHECKER_GAME_INFO");

        request.AddField("data", "");


        return request;
    }

    internal JSONObject CHECKER_CLAIM(string ticketID)
    {
        JSONObject request = new JSONObject();

        JSONObject dataObj = new JSONObject();

        request.AddField("en", "CHECKER_CLAIM");

        dataObj.AddField("ticket_id", ticketID);

        request.AddField("data", dataObj);

        return request;
    }

    internal JSONObject CHECKER_CLOSE_GAME()
    {
        JSONObject request = new JSONObject();

        request.AddField("en", "CHECKER_CLOSE_GAME");

        request.AddField("data", "");

        return request;
    }

    /// <summary>
    /// The type value is passed straight through, as in SUPER_GOLDEN_WHEEL_ODD_EVEN.
    /// </summary>
    internal JSONObject CHECKER_ODD_EVEN(string ticketID, string type)
    {
        JSONObject request = new JSONObject();

        JSONObject dataObj = new JSONObject();

        request.AddField("en", "CHECKER_ODD_EVEN");

        dataObj.AddField("ticket_id", ticketID);

        dataObj.AddField("type", type);

        request.AddField("data", dataObj);

        return request;
    }

    /// <summary>
    /// The BINGO group uses the same four-builder shape, but its side choice is named BIG_SMALL
    /// rather than ODD_EVEN or SMALL_BIG.
    /// </summary>
    internal JSONObject BINGO_CLAIM(string ticketID)
    {

        JSONObject request = new JSONObject();

        JSONObject dataObj = new JSONObject();

        request.AddField("en", "BINGO_CLAIM");

        dataObj.AddField("ticket_id", ticketID);

        request.AddField("data", dataObj);

        return request;
    }

    internal JSONObject BINGO_GAME_INFO()
    {
        JSONObject request = new JSONObject();

        request.AddField("en", "BINGO_GAME_INFO");

        request.AddField("data", "");


        return request;
    }

    internal JSONObject BINGO_CLOSE_GAME()
    {
        JSONObject request = new JSONObject();

        request.AddField("en", "BINGO_CLOSE_GAME");

        request.AddField("data", "");

        return request;
    }

    /// <summary>
    /// The word order in the event name differs from the SMALL_BIG events used by later games. Keep
    /// it as written, since only the event string identifies the request.
    /// </summary>
    internal JSONObject BINGO_BIG_SMALL(string ticketID, string type)
    {
        JSONObject request = new JSONObject();

        JSONObject dataObj = new JSONObject();

        // The event is "BINGO_BIG_SMALL", so a shared helper that assumed a "_SMALL_BIG" suffix
        // would produce the wrong name for this game.
        request.AddField("en", "BINGO_BIG_SMALL");

        dataObj.AddField("ticket_id", ticketID);

        dataObj.AddField("type", type);

        request.AddField("data", dataObj);

        return request;
    }

    /// <summary>
    /// The GIANT_JECKPOT prefix is spelled this way in all four of its event names, and each
    /// builder must send it exactly as written.
    /// </summary>
    internal JSONObject GIANT_JECKPOT_GAME_INFO()
    {
        JSONObject request = new JSONObject();

        request.AddField("en", "GIANT_JECKPOT_GAME_INFO");

        request.AddField("data", "");


        return request;
    }

    internal JSONObject GIANT_JECKPOT_CLAIM(string ticketID)
    {
        JSONObject request = new JSONObject();

        JSONObject dataObj = new JSONObject();

        request.AddField("en", "GIANT_JECKPOT_CLAIM");

        dataObj.AddField("ticket_id", ticketID);

        request.AddField("data", dataObj);

        return request;
    }

    internal JSONObject GIANT_JECKPOT_CLOSE_GAME()
    {
        JSONObject request = new JSONObject();

        request.AddField("en", "GIANT_JECKPOT_CLOSE_GAME");

        request.AddField("data", "");

        return request;
    }

    /// <summary>
    /// GIANT_JECKPOT uses an ODD_EVEN side choice, like SUPER_GOLDEN_WHEEL and CHECKER.
    /// </summary>
    internal JSONObject GIANT_JECKPOT_ODD_EVEN(string ticketID, string type)
    {
        JSONObject request = new JSONObject();

        JSONObject dataObj = new JSONObject();

        request.AddField("en", "GIANT_JECKPOT_ODD_EVEN");

        dataObj.AddField("ticket_id", ticketID);

        dataObj.AddField("type", type);

        request.AddField("data", dataObj);

        return request;
    }

    /// <summary>
    /// LUCKY_8_LINE starts the run of games whose side choice is SMALL_BIG. The same shape
    /// continues through NO_HOLD, CP_POKER, JOKER_BONUS, FEVER_J_BONUS and KENO.
    /// </summary>
    internal JSONObject LUCKY_8_LINE_GAME_INFO()
    {
        JSONObject request = new JSONObject();

        request.AddField("en", "LUCKY_8_LINE_GAME_INFO");

        request.AddField("data", "");


        return request;
    }

    internal JSONObject LUCKY_8_LINE_CLAIM(string ticketID)
    {
        JSONObject request = new JSONObject();

        JSONObject dataObj = new JSONObject();

        request.AddField("en", "LUCKY_8_LINE_CLAIM");

        dataObj.AddField("ticket_id", ticketID);

        request.AddField("data", dataObj);

        return request;
    }

    internal JSONObject LUCKY_8_LINE_CLOSE_GAME()
    {
        JSONObject request = new JSONObject();

        request.AddField("en", "LUCKY_8_LINE_CLOSE_GAME");

        request.AddField("data", "");

        return request;
    }

    /// <summary>
    /// Payload fields match the ODD_EVEN builders. Only the event name differs.
    /// </summary>
    internal JSONObject LUCKY_8_LINE_SMALL_BIG(string ticketID, string type)
    {
        JSONObject request = new JSONObject();

        JSONObject dataObj = new JSONObject();

        request.AddField("en", "LUCKY_8_LINE_SMALL_BIG");

        dataObj.AddField("ticket_id", ticketID);

        dataObj.AddField("type", type);

        request.AddField("data", dataObj);

        return request;
    }

    /// <summary>
    /// The NO_HOLD builders differ from LUCKY_8_LINE only in the event prefix.
    /// </summary>
    internal JSONObject NO_HOLD_GAME_INFO()
    {
        JSONObject request = new JSONObject();

        request.AddField("en", "NO_HOLD_GAME_INFO");

        request.AddField("data", "");


        return request;
    }

    internal JSONObject NO_HOLD_CLAIM(string ticketID)
    {
        JSONObject request = new JSONObject();

        JSONObject dataObj = new JSONObject();

        request.AddField("en", "NO_HOLD_CLAIM");

        dataObj.AddField("ticket_id", ticketID);

        request.AddField("data", dataObj);

        return request;
    }

    internal JSONObject NO_HOLD_CLOSE_GAME()
    {
        JSONObject request = new JSONObject();

        request.AddField("en", "NO_HOLD_CLOSE_GAME");

        request.AddField("data", "");

        return request;
    }

    internal JSONObject NO_HOLD_SMALL_BIG(string ticketID, string type)
    {
        JSONObject request = new JSONObject();

        JSONObject dataObj = new JSONObject();

        request.AddField("en", "NO_HOLD_SMALL_BIG");

        dataObj.AddField("ticket_id", ticketID);

        dataObj.AddField("type", type);

        request.AddField("data", dataObj);

        return request;
    }

    /// <summary>
    /// The CP_POKER group follows the same info, claim, close and SMALL_BIG pattern.
    /// </summary>
    internal JSONObject CP_POKER_GAME_INFO()
    {
        JSONObject request = new JSONObject();

        request.AddField("en", "CP_POKER_GAME_INFO");

        request.AddField("data", "");


        return request;
    }

    internal JSONObject CP_POKER_CLAIM(string ticketID)
    {
        JSONObject request = new JSONObject();

        JSONObject dataObj = new JSONObject();

        request.AddField("en", "CP_POKER_CLAIM");

        dataObj.AddField("ticket_id", ticketID);

        request.AddField("data", dataObj);

        return request;
    }

    internal JSONObject CP_POKER_CLOSE_GAME()
    {
        JSONObject request = new JSONObject();

        request.AddField("en", "CP_POKER_CLOSE_GAME");

        request.AddField("data", "");

        return request;
    }

    internal JSONObject CP_POKER_SMALL_BIG(string ticketID, string type)
    {
        JSONObject request = new JSONObject();

        JSONObject dataObj = new JSONObject();

        request.AddField("en", "CP_POKER_SMALL_BIG");

        dataObj.AddField("ticket_id", ticketID);

        dataObj.AddField("type", type);

        request.AddField("data", dataObj);

        return request;
    }

    /// <summary>
    /// The JOKER_BONUS group follows the same four-builder pattern, with "ticket_id" taken from the
    /// caller.
    /// </summary>
    internal JSONObject JOKER_BONUS_GAME_INFO()
    {
        JSONObject request = new JSONObject();

        request.AddField("en", "JOKER_BONUS_GAME_INFO");

        request.AddField("data", "");


        return request;
    }

    internal JSONObject JOKER_BONUS_CLAIM(string ticketID)
    {
        JSONObject request = new JSONObject();

        JSONObject dataObj = new JSONObject();

        request.AddField("en", "JOKER_BONUS_CLAIM");

        dataObj.AddField("ticket_id", ticketID);

        request.AddField("data", dataObj);

        return request;
    }

    internal JSONObject JOKER_BONUS_CLOSE_GAME()
    {
        JSONObject request = new JSONObject();

        request.AddField("en", "JOKER_BONUS_CLOSE_GAME");

        request.AddField("data", "");

        return request;
    }

    internal JSONObject JOKER_BONUS_SMALL_BIG(string ticketID, string type)
    {
        JSONObject request = new JSONObject();

        JSONObject dataObj = new JSONObject();

        request.AddField("en", "JOKER_BONUS_SMALL_BIG");

        dataObj.AddField("ticket_id", ticketID);

        dataObj.AddField("type", type);

        request.AddField("data", dataObj);

        return request;
    }

    /// <summary>
    /// The FEVER_J_BONUS prefix appears unchanged in all four of its event names.
    /// </summary>
    internal JSONObject FEVER_J_BONUS_GAME_INFO()
    {
        JSONObject request = new JSONObject();

        request.AddField("en", "FEVER_J_BONUS_GAME_INFO");

        request.AddField("data", "");


        return request;
    }

    internal JSONObject FEVER_J_BONUS_CLAIM(string ticketID)
    {
        JSONObject request = new JSONObject();

        JSONObject dataObj = new JSONObject();

        request.AddField("en", "FEVER_J_BONUS_CLAIM");

        dataObj.AddField("ticket_id", ticketID);

        request.AddField("data", dataObj);

        return request;
    }

    internal JSONObject FEVER_J_BONUS_CLOSE_GAME()
    {
        JSONObject request = new JSONObject();

        request.AddField("en", "FEVER_J_BONUS_CLOSE_GAME");

        request.AddField("data", "");

        return request;
    }

    internal JSONObject FEVER_J_BONUS_SMALL_BIG(string ticketID, string type)
    {
        JSONObject request = new JSONObject();

        JSONObject dataObj = new JSONObject();

        request.AddField("en", "FEVER_J_BONUS_SMALL_BIG");

        dataObj.AddField("ticket_id", ticketID);

        dataObj.AddField("type", type);

        request.AddField("data", dataObj);

        return request;
    }

    /// <summary>
    /// KENO is the last game group and has the same four builders as the groups above it.
    /// </summary>
    internal JSONObject KENO_GAME_INFO()
    {
        JSONObject request = new JSONObject();

        request.AddField("en", "KENO_GAME_INFO");

        request.AddField("data", "");


        return request;
    }

    internal JSONObject KENO_CLAIM(string ticketID)
    {
        JSONObject request = new JSONObject();

        JSONObject dataObj = new JSONObject();

        request.AddField("en", "KENO_CLAIM");

        dataObj.AddField("ticket_id", ticketID);

        request.AddField("data", dataObj);

        return request;
    }

    internal JSONObject KENO_CLOSE_GAME()
    {
        JSONObject request = new JSONObject();

        request.AddField("en", "KENO_CLOSE_GAME");

        request.AddField("data", "");

        return request;
    }

    /// <summary>
    /// Like every side-choice builder, this one copies the ticket id and type into "data" and
    /// returns the new request without sending it.
    /// </summary>
    internal JSONObject KENO_SMALL_BIG(string ticketID, string type)
    {
        JSONObject request = new JSONObject();

        JSONObject dataObj = new JSONObject();

        request.AddField("en", "KENO_SMALL_BIG");

        dataObj.AddField("ticket_id", ticketID);

        dataObj.AddField("type", type);

        request.AddField("data", dataObj);

        return request;
    }

}
