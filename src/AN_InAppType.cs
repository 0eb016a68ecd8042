/// <summary>
/// Purchase item kinds (consumable, non-consumable or subscription), implicitly numbered 0 to 2.
/// </summary>
public enum AN_InAppType
{
    Consumable,
    NonConsumable,
    Subscription
}
