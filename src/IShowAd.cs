using System;

/// <summary>
/// An interstitial shown while a scene loads (LoadingScreen picks the component on its GameObject
/// that implements this). Exactly one of the two events is raised per Show: OnCloseCallBack when
/// the ad was closed, OnFailCallBack when it could not be shown.
/// </summary>
public interface IShowAd
{
	event Action OnFailCallBack;
	event Action OnCloseCallBack;

	void Show();
	void Preload();

	void ClearFailCallBack();
	void ClearCloseCallBack();
	void InvokeClose();
}
