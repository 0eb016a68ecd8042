/// <summary>
/// Push notification service choices, implicitly numbered 0 to 2 in declared order.
/// </summary>
public enum AN_PushNotificationService
{
    Google,
    OneSignal,
    Parse
}
