using UnityEngine;
using WelbeVel.Common;

public class UnionAppAdapter : Singleton<UnionAppAdapter>
{
    /// <summary>
    /// Inspector values on a serialized instance override these field defaults.
    /// </summary>
    public string InterstitialID = "ssr@debuginterstitial";
	public string BannerID = "ssr@debugbanner";
    public string WallAdID = string.Empty;
    
}
