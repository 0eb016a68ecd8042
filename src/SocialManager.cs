/*
 * Declares a persistent singleton that holds Facebook page link strings and two callback fields;
 * its CustomStart is empty, so starting it does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class SocialManager : PersistentLocalSingleton<SocialManager> {

    private Action onFacebookInit;
    private Action onFacebookLogin;
    string CALNENIA_PAGE_ANDROID = "fb://page/1000000000000000";
    string CALNENIA_PAGE_IPHONE = "fb://profile/1000000000000000";
    string CALNENIA_PAGE_URL = "http://facebook.com/Calnenia/";

    protected override void CustomStart()
    {
    }
}
