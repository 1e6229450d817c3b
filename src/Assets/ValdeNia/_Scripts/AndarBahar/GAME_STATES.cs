/// <summary>
/// Five game phases, from betting through the running game to collecting chips.
/// </summary>
public enum GAME_STATES
{
    E_Bet,
    E_CounterState,
    E_GameRunning,
    E_Take,
    E_CollectingChips
}
