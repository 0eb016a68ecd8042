/// <summary>
/// Collection scope where FRIENDS is 0 and GLOBAL is 1, the reverse of GPCollectionType.
/// </summary>
public enum GK_CollectionType
{
    GLOBAL = 1,
    FRIENDS = 0
}
