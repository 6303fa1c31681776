/// <summary>
/// Phases and outcomes of a round; Invalid, the zero value, is the default.
/// </summary>
enum GameState
{
    Invalid,
    Started,
    PlayerBusted,
    Resolving,
    DealerWins,
    PlayerWins,
    NobodyWins,
    Surrender
}
