/// <summary>
/// Invite reply outcomes with fixed codes from 0 (Accepted) to 5 (NoAnswer).
/// </summary>
public enum GK_InviteRecipientResponse
{
    Accepted = 0,
    Declined = 1,
    Failed = 2,
    Incompatible = 3,
    UnableToConnect = 4,
    NoAnswer = 5
}
