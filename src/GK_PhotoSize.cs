/// <summary>
/// Photo size choices: small is 0 and normal is 1 by declared order.
/// </summary>
public enum GK_PhotoSize
{
    GKPhotoSizeSmall,
    GKPhotoSizeNormal
}
