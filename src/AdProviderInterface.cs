/*
 * Contract an ad provider implements: availability checks and show calls for banners,
 * interstitials and placement-keyed videos, with callback actions.
 */
using System;
using UnityEngine;

public interface AdProviderInterface {
	bool hasBanner();
	void showBanner(String bannerAlignment, Action onClick);
	void hideBanner();

	bool hasInterstitial();
	void showInterstitial(Action onClick, Action onClose);

	bool  hasVideo(string placement);
	void showVideo(string placement, Action onReward);
}
