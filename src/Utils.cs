using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Small helpers for showing, hiding and placing objects. The fades change the alpha of a UI
/// object (through its AlphaCollector, else its CanvasGroup and the graphics in it) and run on
/// unscaled time, so they also play while the game is paused with timeScale 0.
/// </summary>
public static class Utils {

	/// <summary>
	/// Seconds a fade lasts when the caller gives no duration.
	/// </summary>
	public const float TWEEN_DURATION = 0.3f;

	/// <summary>
	/// Whether Utils last showed or hid an object, and the alpha it last gave it.
	/// </summary>
	private class VisibilityState {
		public bool visible = true;
		public float alpha = 1f;
	}

	private static readonly ConditionalWeakTable<GameObject, VisibilityState> states = new ConditionalWeakTable<GameObject, VisibilityState>();

	private static VisibilityState getState(GameObject go) {
		return states.GetValue(go, key => new VisibilityState());
	}

	/// <summary>
	/// Fades an object in (it is activated first and goes from alpha 0 to 1) or out (to alpha 0; it
	/// stays active, callers deactivate it). number is the fade's duration in seconds (null: 0.3 s).
	/// callBack gets the object when the fade is done. A new fade on the same object replaces the
	/// running one, whose callBack is then not called.
	/// </summary>
	public static void playTween(GameObject go, bool show, float? number = null, Action<GameObject> callBack = null) {
		if (go == null) {
			if (callBack != null) callBack(go);
			return;
		}

		float duration = number.HasValue ? Mathf.Max(0f, number.Value) : TWEEN_DURATION;

		DOTween.Kill(go);

		VisibilityState state = getState(go);
		state.visible = show;

		float current;
		float end = show ? 1f : 0f;
		if (show) {
			current = 0f;
			SetAlpha(go, 0f);
			go.SetActive(true);
		} else {
			current = GetAlpha(go);
		}

		if (duration <= 0f) {
			SetAlpha(go, end);
			if (callBack != null) callBack(go);
			return;
		}

		DOTween.To(() => current, x => {
			current = x;
			if (go != null) SetAlpha(go, x);
		}, end, duration)
			.SetUpdate(true)
			.SetTarget(go)
			.OnComplete(() => {
				if (go == null) return;
				SetAlpha(go, end);
				if (callBack != null) callBack(go);
			});
	}

	/// <summary>
	/// Shows or hides at once: stops any fade, sets the active state and alpha 1.
	/// </summary>
	public static void setVisible(GameObject go, bool value) {
		if (go == null) return;

		DOTween.Kill(go);
		getState(go).visible = value;
		SetAlpha(go, 1f);
		go.SetActive(value);
	}

	/// <summary>
	/// Fades to the wanted state; only a change starts a fade, so it can be called every frame. A
	/// hidden object ends inactive.
	/// </summary>
	public static void setVisibleTween(GameObject go, bool value) {
		if (go == null) return;

		if (isShown(go) == value) return;

		if (value) {
			playTween(go, true);
		} else {
			playTween(go, false, null, a => a.SetActive(false));
		}
	}

	/// <summary>
	/// True when the object is active and was not last hidden (or being hidden) by Utils.
	/// </summary>
	internal static bool isShown(GameObject go) {
		if (go == null || !go.activeSelf) return false;

		VisibilityState state;
		return !states.TryGetValue(go, out state) || state.visible;
	}

	/// <summary>
	/// Without index every object gets value; with an index only that object gets value and all
	/// the others the opposite. Null entries are skipped.
	/// </summary>
	public static void SetActive(GameObject[] array, bool value, int? index = null) {
		if (array == null) return;

		for (int i = 0; i < array.Length; i++) {
			if (array[i] == null) continue;

			array[i].SetActive(index.HasValue ? (i == index.Value ? value : !value) : value);
		}
	}

	/// <summary>
	/// The alpha of a UI object: its AlphaCollector's, else its CanvasGroup's, else the one Utils
	/// gave it last, else its graphic's.
	/// </summary>
	public static float GetAlpha(GameObject go) {
		if (go == null) return 0f;

		AlphaCollector collector = go.GetComponent<AlphaCollector>();
		if (collector != null) return collector.alpha;

		CanvasGroup group = go.GetComponent<CanvasGroup>();
		if (group != null) return group.alpha;

		VisibilityState state;
		if (states.TryGetValue(go, out state)) return state.alpha;

		Graphic graphic = go.GetComponentInChildren<Graphic>(true);
		return graphic != null ? graphic.color.a : 1f;
	}

	/// <summary>
	/// Sets the alpha of a UI object: through its AlphaCollector when it has one, else on its
	/// CanvasGroup and every graphic in it and its children.
	/// </summary>
	public static void SetAlpha(GameObject go, float alpha) {
		if (go == null) return;

		getState(go).alpha = alpha;

		AlphaCollector collector = go.GetComponent<AlphaCollector>();
		if (collector != null) {
			collector.alpha = alpha;
		} else {
			AlphaCollector.applyAlpha(go, alpha);
		}
	}

	/// <summary>
	/// Stops the fades on the object where they are, without their callbacks.
	/// </summary>
	public static void DisableTween(GameObject go) {
		if (go == null) return;

		DOTween.Kill(go);
	}

	/// <summary>
	/// A copy of prefab under parent, keeping the prefab's local position, rotation and scale,
	/// and active.
	/// </summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab) {
		GameObject go = UnityEngine.Object.Instantiate(prefab, parent.transform) as GameObject;

		go.transform.localPosition = prefab.transform.localPosition;
		go.transform.localRotation = prefab.transform.localRotation;
		go.transform.localScale = prefab.transform.localScale;
		go.layer = parent.layer;

		if (!go.activeSelf) {
			go.SetActive(true);
		}

		return go;
	}

	/// <summary>
	/// The first T on the object or one of its parents, or null.
	/// </summary>
	public static T FindInParents<T>(GameObject go) where T : Component {
		if (go == null) return null;

		Transform t = go.transform;
		while (t != null) {
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
			t = t.parent;
		}

		return null;
	}

	public static RectTransform rectTransform(Component component) {
		return component == null ? null : component.transform as RectTransform;
	}

	public static RectTransform rectTransform(GameObject go) {
		return go == null ? null : go.transform as RectTransform;
	}

	/// <summary>
	/// Where a world point appears on the canvas: the camera's screen point mapped onto the canvas'
	/// size, with (0, 0) at the canvas' centre.
	/// </summary>
	public static Vector2 WorldToCanvas(Canvas canvas, Vector3 worldPosition, Camera camera) {
		if (camera == null) camera = Camera.main;

		Vector3 viewport = camera.WorldToViewportPoint(worldPosition);

		Vector2 size = new Vector2(Screen.width, Screen.height);
		RectTransform canvasRect = canvas != null ? rectTransform(canvas) : null;
		if (canvasRect != null && canvasRect.rect.width > 0f && canvasRect.rect.height > 0f) {
			size = new Vector2(canvasRect.rect.width, canvasRect.rect.height);
		} else if (canvas != null && canvas.scaleFactor > 0f) {
			size /= canvas.scaleFactor;
		}

		return new Vector2(viewport.x * size.x - size.x * 0.5f, viewport.y * size.y - size.y * 0.5f);
	}

	public static void setEulerZ(Transform t, float z) {
		Vector3 euler = t.localEulerAngles;
		euler.z = z;
		t.localEulerAngles = euler;
	}

	public static void shiftEulerY(Transform t, float y) {
		Vector3 euler = t.localEulerAngles;
		euler.y += y;
		t.localEulerAngles = euler;
	}

	public static void shiftPositionY(Transform t, float y) {
		Vector3 position = t.localPosition;
		position.y += y;
		t.localPosition = position;
	}

	public static void setLocalPositionX(Transform t, float x) {
		Vector3 position = t.localPosition;
		position.x = x;
		t.localPosition = position;
	}

	public static void setLocalPositionY(Transform t, float y) {
		Vector3 position = t.localPosition;
		position.y = y;
		t.localPosition = position;
	}
}
