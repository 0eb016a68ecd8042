/// <summary>
/// Match kinds: TurnBased is 0 and RealTime is 1 by declared order.
/// </summary>
public enum GK_MatchType
{
    TurnBased,
    RealTime
}
