using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One alpha for a whole object: its CanvasGroup, graphics and renderer colours (Utils.SetAlpha).
/// </summary>
public class AlphaCollector : MonoBehaviour {

	public float alpha {
		set { Utils.SetAlpha(gameObject, value); }
	}
}

/// <summary>
/// An image that shows one of several sprites: index picks it (clamped to the list).
/// </summary>
public class ImageArray : MonoBehaviour {

	public Sprite[] sprites;
	public Image image;

	public int index {
		set { image.sprite = sprites[Mathf.Clamp(value, 0, sprites.Length - 1)]; }
	}
}

/// <summary>
/// A frame-by-frame animation on an image: each frame shows for frameTime seconds (unscaled time).
/// </summary>
public class FramesAnimationUI : MonoBehaviour {

	public Sprite[] frames;
	public float frameTime = 0.05f;
	public Image image;

	private int currentFrame;

	/// <summary>
	/// Plays the frames once (from the first when fromStart, else from the current one), then
	/// calls onEnd. A new play replaces a running one.
	/// </summary>
	public void play(bool fromStart, Action onEnd) {
		if (fromStart) {
			currentFrame = 0;
		}

		StopAllCoroutines();
		StartCoroutine(playFrames(onEnd));
	}

	private IEnumerator playFrames(Action onEnd) {
		for (; currentFrame < frames.Length; currentFrame++) {
			if (image != null) {
				image.sprite = frames[currentFrame];
			}
			yield return new WaitForSecondsRealtime(frameTime);
		}

		onEnd();
	}
}

/// <summary>
/// A car's ratings shown in the garage (out of 25).
/// </summary>
public class CarSpecials : MonoBehaviour {

	public float speed;
	public float acceleration;
	public float handling;
}

/// <summary>
/// One target tracked by UITrakerManager and the markers (arrow, icon, tag) shown for it.
/// </summary>
[Serializable]
public class UITrackerInfo {

	/// <summary>
	/// One marker: the prefab it is copied from, the copy, its offset on the canvas and the
	/// distance band it shows in (x: above, y: below; y of 0 or less: no upper limit).
	/// </summary>
	[Serializable]
	public class HudElement {
		public GameObject hudPrefab;
		[NonSerialized]
		public GameObject hudObject;
		public Vector2 hudOffset;
		public Vector2 distanceLimit;
	}

	public Transform target;
	public bool visible = true;
	public Vector2 globalDistanceLimit;
	public bool showDistance;
	public Vector2 showDistanceLimit;
	public string text;

	public HudElement arrow = new HudElement();
	public HudElement icon = new HudElement();
	public HudElement tag = new HudElement();

	public Vector3 targetPosition {
		get { return target.position; }
	}
}

/// <summary>
/// The siren's button.
/// </summary>
public class IsPressedButton : BaseUIButtonScript {
}

/// <summary>
/// The loading spinner: turns around its z axis on unscaled time.
/// </summary>
public class LoadingAnimation : MonoBehaviour {

	void Update() {
		transform.Rotate(0f, 0f, -180f * Time.unscaledDeltaTime);
	}
}
