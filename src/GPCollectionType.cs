/// <summary>
/// Collection scope where GLOBAL is 0 and FRIENDS is 1, the reverse of GK_CollectionType.
/// </summary>
public enum GPCollectionType
{
    GLOBAL = 0,
    FRIENDS = 1
}
