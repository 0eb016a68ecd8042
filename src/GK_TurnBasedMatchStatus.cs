/// <summary>
/// Turn match statuses with fixed codes 0 to 3, with Unknown as the default.
/// </summary>
public enum GK_TurnBasedMatchStatus
{
    Unknown = 0,
    Open = 1,
    Ended = 2,
    Matching = 3
}
