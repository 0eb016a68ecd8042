using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// One alpha for a whole object: setting it sets the alpha of every graphic and renderer colour
/// in the object and its children (inactive ones too) and of its CanvasGroup.
/// </summary>
public class AlphaCollector : MonoBehaviour {

	[SerializeField]
	private float _alpha = 1f;

	public float alpha {
		get { return _alpha; }
		set {
			_alpha = value;
			applyAlpha(gameObject, value);
		}
	}

	/// <summary>
	/// Sets the alpha of the object's CanvasGroup, graphics and renderer colours.
	/// </summary>
	internal static void applyAlpha(GameObject go, float value) {
		CanvasGroup group = go.GetComponent<CanvasGroup>();
		if (group != null) {
			group.alpha = value;
		}

		foreach (Graphic graphic in go.GetComponentsInChildren<Graphic>(true)) {
			Color color = graphic.color;
			color.a = value;
			graphic.color = color;
		}

		foreach (Renderer renderer in go.GetComponentsInChildren<Renderer>(true)) {
			Material material = renderer.material;
			if (material != null) {
				Color color = material.color;
				color.a = value;
				material.color = color;
			}
		}
	}
}

/// <summary>
/// An image that shows one of several sprites: index picks it (clamped to the list).
/// </summary>
public class ImageArray : MonoBehaviour {

	public Sprite[] sprites;
	public Image image;

	private int _index;

	public int index {
		get { return _index; }
		set {
			_index = value;

			Image target = image != null ? image : GetComponent<Image>();
			if (target != null && sprites != null && sprites.Length > 0) {
				target.sprite = sprites[Mathf.Clamp(value, 0, sprites.Length - 1)];
			}
		}
	}
}

/// <summary>
/// A frame-by-frame animation on an image: each frame shows for frameTime seconds (unscaled time).
/// </summary>
public class FramesAnimationUI : MonoBehaviour {

	public Sprite[] frames;
	public float frameTime = 0.05f;
	public Image image;

	internal int currentFrame;

	private Coroutine playing;

	/// <summary>
	/// Plays the frames once, from the first frame when fromStart is set (else from the current
	/// one), then calls onEnd. A new play replaces a running one.
	/// </summary>
	public void play(bool fromStart, Action onEnd) {
		if (fromStart) {
			currentFrame = 0;
		}

		if (playing != null) {
			StopCoroutine(playing);
			playing = null;
		}

		if (!isActiveAndEnabled) {
			// Can not run here: jump to the end.
			showFrame(frames != null && frames.Length > 0 ? frames.Length - 1 : 0);
			if (onEnd != null) onEnd();
			return;
		}

		playing = StartCoroutine(playFrames(onEnd));
	}

	public void stop() {
		if (playing != null) {
			StopCoroutine(playing);
			playing = null;
		}
	}

	private IEnumerator playFrames(Action onEnd) {
		int count = frames != null ? frames.Length : 0;

		while (currentFrame < count) {
			showFrame(currentFrame);

			float elapsed = 0f;
			do {
				yield return null;
				elapsed += Time.unscaledDeltaTime;
			} while (elapsed < frameTime);

			currentFrame++;
		}

		if (count == 0) {
			yield return null;
		}

		playing = null;
		if (onEnd != null) onEnd();
	}

	private void showFrame(int frame) {
		Image target = image != null ? image : GetComponent<Image>();
		if (target != null && frames != null && frame >= 0 && frame < frames.Length) {
			target.sprite = frames[frame];
		}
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
/// One target tracked by UITrakerManager: its position and the markers (arrow, icon, tag) shown
/// for it, each within a distance band.
/// </summary>
[Serializable]
public class UITrackerInfo {

	/// <summary>
	/// One marker: the prefab it is copied from, the copy on the canvas, its offset on the canvas
	/// and the distance band it shows in (x: above, y: below; y of 0 or less: no upper limit).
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

	/// <summary>
	/// Added to the target's position.
	/// </summary>
	public Vector3 offset;

	public bool visible = true;

	/// <summary>
	/// The band (as in HudElement.distanceLimit) outside of which nothing is shown.
	/// </summary>
	public Vector2 globalDistanceLimit;

	public bool showDistance;
	public Vector2 showDistanceLimit;
	public string text;

	public HudElement arrow = new HudElement();
	public HudElement icon = new HudElement();
	public HudElement tag = new HudElement();

	public Vector3 targetPosition {
		get { return target != null ? target.position + offset : offset; }
	}
}

/// <summary>
/// A button that knows whether it is held down: isPressed is true between pointer down and up.
/// </summary>
public class IsPressedButton : BaseUIButtonScript {

	public bool isPressed { get; private set; }

	public override void OnPointerDown(PointerEventData eventData) {
		base.OnPointerDown(eventData);
		isPressed = true;
	}

	public override void OnPointerUp(PointerEventData eventData) {
		base.OnPointerUp(eventData);
		isPressed = false;
	}

	protected virtual void OnDisable() {
		isPressed = false;
	}
}

/// <summary>
/// The loading spinner: turns around its z axis on unscaled time while it is shown.
/// </summary>
public class LoadingAnimation : MonoBehaviour {

	public float degreesPerSecond = -180f;

	void Update() {
		transform.Rotate(0f, 0f, degreesPerSecond * Time.unscaledDeltaTime);
	}
}
