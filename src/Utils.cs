using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Helpers for showing, hiding and placing objects. The fades change the alpha of an object (its
/// CanvasGroup, graphics and renderer colours) on unscaled time, so they also play while paused.
/// </summary>
public static class Utils {

	public const float TWEEN_DURATION = 0.3f;

	/// <summary>
	/// Whether Utils last showed or hid an object, and the alpha it last gave it.
	/// </summary>
	private class VisibilityState {
		public bool visible = true;
		public float alpha = 1f;
	}

	private static readonly ConditionalWeakTable<GameObject, VisibilityState> states = new ConditionalWeakTable<GameObject, VisibilityState>();

	/// <summary>
	/// Fades an object in (activated, from alpha 0 to 1) or out (to alpha 0; it stays active) in
	/// number seconds (null: 0.3 s), then calls callBack. A new fade on the object replaces the
	/// running one, whose callBack is then not called.
	/// </summary>
	public static void playTween(GameObject go, bool show, float? number = null, Action<GameObject> callBack = null) {
		if (go == null) {
			if (callBack != null) callBack(go);
			return;
		}

		DOTween.Kill(go);

		VisibilityState state = states.GetOrCreateValue(go);
		state.visible = show;
		if (show) {
			SetAlpha(go, 0f);
			go.SetActive(true);
		}

		DOTween.To(() => state.alpha, x => SetAlpha(go, x), show ? 1f : 0f, number ?? TWEEN_DURATION)
			.SetUpdate(true)
			.SetTarget(go)
			.OnComplete(() => {
				if (callBack != null) callBack(go);
			});
	}

	/// <summary>
	/// Shows or hides at once: stops any fade, sets the active state and alpha 1.
	/// </summary>
	public static void setVisible(GameObject go, bool value) {
		if (go == null) return;

		DOTween.Kill(go);
		states.GetOrCreateValue(go).visible = value;
		SetAlpha(go, 1f);
		go.SetActive(value);
	}

	/// <summary>
	/// Fades to the wanted state (a hidden object ends inactive); only a change starts a fade.
	/// </summary>
	public static void setVisibleTween(GameObject go, bool value) {
		if (isShown(go) != value) {
			playTween(go, value, null, a => a.SetActive(value));
		}
	}

	/// <summary>
	/// True when the object is active and was not last hidden (or being hidden) by Utils.
	/// </summary>
	internal static bool isShown(GameObject go) {
		return go.activeSelf && states.GetOrCreateValue(go).visible;
	}

	/// <summary>
	/// Without index every object gets value; with an index only that object gets value and the
	/// others the opposite.
	/// </summary>
	public static void SetActive(GameObject[] array, bool value, int? index = null) {
		for (int i = 0; i < array.Length; i++) {
			array[i].SetActive(index.HasValue ? (i == index.Value ? value : !value) : value);
		}
	}

	public static void SetAlpha(GameObject go, float alpha) {
		states.GetOrCreateValue(go).alpha = alpha;

		CanvasGroup group = go.GetComponent<CanvasGroup>();
		if (group != null) {
			group.alpha = alpha;
		}

		foreach (Graphic graphic in go.GetComponentsInChildren<Graphic>(true)) {
			Color color = graphic.color;
			color.a = alpha;
			graphic.color = color;
		}

		foreach (Renderer renderer in go.GetComponentsInChildren<Renderer>(true)) {
			Material material = renderer.material;
			if (material != null) {
				Color color = material.color;
				color.a = alpha;
				material.color = color;
			}
		}
	}

	/// <summary>
	/// Stops the fades on the object where they are, without their callbacks.
	/// </summary>
	public static void DisableTween(GameObject go) {
		DOTween.Kill(go);
	}

	/// <summary>
	/// An active copy of prefab under parent, keeping the prefab's local pose.
	/// </summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab) {
		GameObject go = UnityEngine.Object.Instantiate(prefab, parent.transform);
		go.layer = parent.layer;
		go.SetActive(true);
		return go;
	}

	public static T FindInParents<T>(GameObject go) where T : Component {
		return go.GetComponentInParent<T>();
	}

	public static RectTransform rectTransform(Component component) {
		return component.transform as RectTransform;
	}

	public static RectTransform rectTransform(GameObject go) {
		return go.transform as RectTransform;
	}

	/// <summary>
	/// Where a world point appears on the canvas, with (0, 0) at the canvas' centre.
	/// </summary>
	public static Vector2 WorldToCanvas(Canvas canvas, Vector3 worldPosition, Camera camera) {
		if (camera == null) camera = Camera.main;

		Vector3 viewport = camera.WorldToViewportPoint(worldPosition);
		Vector2 size = rectTransform(canvas).rect.size;
		if (size.x <= 0f || size.y <= 0f) {
			size = new Vector2(Screen.width, Screen.height) / canvas.scaleFactor;
		}

		return new Vector2((viewport.x - 0.5f) * size.x, (viewport.y - 0.5f) * size.y);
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
