/// <summary>
/// Participant statuses with fixed codes 0 to 5, with Unknown as the default.
/// </summary>
public enum GK_TurnBasedParticipantStatus
{
    Unknown = 0,
    Invited = 1,
    Declined = 2,
    Matching = 3,
    Active = 4,
    Done = 5
}
