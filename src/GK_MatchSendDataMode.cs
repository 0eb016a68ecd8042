/// <summary>
/// Send modes for match data: RELIABLE is 0 and UNRELIABLE is 1.
/// </summary>
public enum GK_MatchSendDataMode
{
    RELIABLE = 0,
    UNRELIABLE = 1
}
