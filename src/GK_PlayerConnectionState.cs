/// <summary>
/// Player connection states implicitly numbered 0 to 2, with Unknown first and as the default.
/// </summary>
public enum GK_PlayerConnectionState
{
    Unknown,
    Connected,
    Disconnected
}
