/*
 * Drives the menu screen. It shows the member id and chip total, and each game button sends that
 * game's info request to the server. TransferButton sends the receiver, amount and PIN as typed.
 * tranferSuccess clears those inputs and requests the transaction list, which DisplayTransaction
 * renders as numbered lines while keeping their ids in the same order. AcceptButton and
 * RejectButton take one of those 1-based numbers and send the matching id with the decision.
 * ApproveTransferSuccess then requests the list again, so the numbers follow the newest list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GKManuManager : MonoBehaviour
{
    public static GKManuManager Instance;
    public Text membIdText, pointText, pointTransferResponse, page_2_ResponseText, transactionText;
    public InputField recieverInput, amountInput, pinInput;
    /// <summary>
    /// Index i holds the id of the line shown as number i+1. It is rebuilt by each
    /// DisplayTransaction call.
    /// </summary>
    List<string> transactionIds = new List<string>();

    private void Awake()
    {
        // The last menu to wake becomes Instance, and a second one would replace the first.
        Instance = this;
    }

    private void Start()
    {
        // The texts are filled only when GS exists and the user id is not empty; otherwise they
        // keep their editor values.
        if (GS.Inst != null && GS.Inst._userData.Id != "")
        {
            membIdText.text = "GK" + GS.Inst._userData.Name;
            // The ".00" format gives two decimals with no leading zero below 1, so 0.5 shows ".50"
            // and 1234.5 shows "1234.50".
            pointText.text = GS.Inst._userData.TotalChips.ToString(".00");
        }
    }

    public void AndarBaharButton()
    {
        SocketHandler.Inst.SendData(SocketEventManager.Inst.ANDAR_BAHAR_GAME_INFO());
    }

    public void FunTargetButton()
    {
        SocketHandler.Inst.SendData(SocketEventManager.Inst.FUN_GAME_INFO());
    }

    public void FunRouletteButton()
    {
        SocketHandler.Inst.SendData(SocketEventManager.Inst.ROULETTE_GAME_INFO());
    }

    public void TripleFunButton()
    {
        SocketHandler.Inst.SendData(SocketEventManager.Inst.TRIPLE_GAME_INFO());
    }

    public void BingoButton()
    {
        SocketHandler.Inst.SendData(SocketEventManager.Inst.BINGO_GAME_INFO());
    }

    public void SuperGoldenWheelButton()
    {
        SocketHandler.Inst.SendData(SocketEventManager.Inst.SGW_GAME_INFO());
    }

    public void NoHoldButton()
    {
        SocketHandler.Inst.SendData(SocketEventManager.Inst.NO_HOLD_GAME_INFO());
    }

    public void KenoButton()
    {
        SocketHandler.Inst.SendData(SocketEventManager.Inst.KENO_GAME_INFO());
    }

    public void Lucky8LineButton()
    {
        SocketHandler.Inst.SendData(SocketEventManager.Inst.LUCKY_8_LINE_GAME_INFO());
    }

    public void JokerBonusButton()
    {
        SocketHandler.Inst.SendData(SocketEventManager.Inst.JOKER_BONUS_GAME_INFO());
    }

    public void GiantJackpotButton()
    {
        SocketHandler.Inst.SendData(SocketEventManager.Inst.GIANT_JECKPOT_GAME_INFO());
    }

    public void FeverJokerBonusButton()
    {
        SocketHandler.Inst.SendData(SocketEventManager.Inst.FEVER_J_BONUS_GAME_INFO());
    }

    public void ChampionPokerButton()
    {
        SocketHandler.Inst.SendData(SocketEventManager.Inst.CP_POKER_GAME_INFO());
    }

    public void CheckerButton()
    {
        SocketHandler.Inst.SendData(SocketEventManager.Inst.CHECKER_GAME_INFO());
    }

    public void TransactionsButton()
    {
        SocketHandler.Inst.SendData(SocketEventManager.Inst.TRANSACTIONS());
    }

    public void TransferButton()
    {
        // The old result is cleared before sending, so a message from an earlier transfer does not
        // linger while this one is pending.
        pointTransferResponse.text = "";
        SocketHandler.Inst.SendData(SocketEventManager.Inst.TRANSFER(recieverInput.text, amountInput.text, pinInput.text));
    }

    internal void tranferSuccess()
    {
        pointTransferResponse.text = "Transfer Successfull";
        recieverInput.text = "";
        amountInput.text = "";
        pinInput.text = "";
        // The list is requested again so the new transfer shows up and the numbers match the ids.
        SocketHandler.Inst.SendData(SocketEventManager.Inst.TRANSACTIONS_LIST());
    }

    // one line a transfer, numbered as AcceptButton and RejectButton take them
    internal void DisplayTransaction(JSONObject data)
    {
        // The ids are cleared first so that numbers refer only to the latest list; an empty list
        // leaves no ids and an empty text.
        transactionIds.Clear();
        string list = "";
        for (int i = 0; i < data.Count; i++)
        {
            JSONObject item = data[i];
            transactionIds.Add(item.GetField("_id").ToString().Trim('"'));
            // Trim removes the quotes that JSON strings keep. Each line reads as "1. sender >
            // reciever amount status", numbered from 1 to match ApproveButton.
            list += (i + 1) + ". " + item.GetField("sender").ToString().Trim('"') + " > " + item.GetField("reciever").ToString().Trim('"')
                + " " + item.GetField("amount").ToString().Trim('"') + " " + item.GetField("status").ToString().Trim('"') + "\n";
        }
        transactionText.text = list;
    }

    public void AcceptButton(int number)
    {
        ApproveButton(number, "accept");
    }

    public void RejectButton(int number)
    {
        ApproveButton(number, "reject");
    }

    void ApproveButton(int number, string type)
    {
        page_2_ResponseText.text = "";
        // Numbers outside 1..Count, including 0 or a number from a longer earlier list, send
        // nothing and only clear the response text. For example, with three lines listed, 3 sends
        // transactionIds[2] and 4 sends nothing.
        if (number >= 1 && number <= transactionIds.Count)
        {
            SocketHandler.Inst.SendData(SocketEventManager.Inst.ApproveTransfer(transactionIds[number - 1], type));
        }
    }

    internal void ApproveTransferSuccess()
    {
        page_2_ResponseText.text = "Transfer Updated";
        // The list is requested again so each transfer's changed status is shown and the numbering
        // is rebuilt.
        SocketHandler.Inst.SendData(SocketEventManager.Inst.TRANSACTIONS_LIST());
    }
}
