/// <summary>
/// In-app resolution outcomes, implicitly numbered 0 to 3 with success first.
/// </summary>
public enum GADInAppResolution
{
    RESOLUTION_SUCCESS,
    RESOLUTION_FAILURE,
    RESOLUTION_INVALID_PRODUCT,
    RESOLUTION_CANCELLED,
}
