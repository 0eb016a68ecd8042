using System;

/// <summary>
/// An interstitial shown while a scene loads: each Show raises OnCloseCallBack or OnFailCallBack.
/// </summary>
public interface IShowAd
{
	event Action OnFailCallBack;
	event Action OnCloseCallBack;

	void Show();
	void Preload();

	void ClearFailCallBack();
	void ClearCloseCallBack();
}
