/// <summary>
/// Board time ranges with fixed codes: TODAY is 0, WEEK is 1 and ALL_TIME is 2.
/// </summary>
public enum GPBoardTimeSpan
{
    TODAY = 0,
    WEEK = 1,
    ALL_TIME = 2
}
