/*
 * Singleton that keeps HUD markers on the canvas for tracked targets. createHud registers a
 * UITrackerInfo once and instantiates its arrow, icon and tag prefabs as children. Update drops
 * entries whose target is missing or inactive and lays out the rest each frame, and removeHud
 * destroys their objects. Each part shows only inside its distance window from LocalPlayer. A
 * target in view gets the icon at its canvas point with the tag stacked above. A target out of
 * view gets its parts pushed to this panel's border along the camera-space direction, each inset
 * further toward the centre.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UITrakerManager : CustomUnitySingleton<UITrakerManager> {
	
	public Transform LocalPlayer;
	public float globalOffset = 5.0f;
	internal List<UITrackerInfo> Huds = new List<UITrackerInfo>();
	
	internal GUIStyle TextStyle;
	private Canvas _canvas;
	public Canvas canvas {
		// Cached on first access from the first Canvas found by Utils.FindInParents.
		get { return _canvas = _canvas ?? Utils.FindInParents<Canvas>(gameObject); }
	}
	
	private CanvasScaler _canvasScaler;
	public CanvasScaler canvasScaler {
		get { return _canvasScaler = _canvasScaler ?? Utils.FindInParents<CanvasScaler>(gameObject); }
	}
	
	public static Camera mCamera {
		get { return Camera.main ?? Camera.current; }
	}
	
	protected void OnDisable() {

	}
	
	protected void Update() {
		// Stepping i back after a removal keeps the entry that shifted into slot i from being
		// skipped.
		for (int i = 0; i < Huds.Count; i++) {
			if (Huds[i].target == null || !Huds[i].target.gameObject.activeInHierarchy) {
				removeHud(Huds[i]);
				i--;
			}
			else {
				updateHud(Huds[i]);
			}
		}
	}
	
	/// <summary>
	/// Destroys whichever HUD objects exist, then unregisters the entry; an entry not in the list
	/// is only cleaned up.
	/// </summary>
	public void removeHud(UITrackerInfo hud) {
		if (hud.arrow != null && hud.arrow.hudObject) {
			Destroy(hud.arrow.hudObject);
		}
		if (hud.icon != null && hud.icon.hudObject) {
			Destroy(hud.icon.hudObject);
		}
		if (hud.tag != null && hud.tag.hudObject) {
			Destroy(hud.tag.hudObject);
		}
		
		Huds.Remove(hud);
	}
	
	public void createHud(UITrackerInfo hud) {
		// A repeated call with the same info is ignored, so prefabs are instantiated once per
		// entry.
		if (Huds.IndexOf(hud) == -1) {
			Huds.Add(hud);
			
			if (hud.arrow != null && hud.arrow.hudPrefab) {
				hud.arrow.hudObject = Utils.AddChild(gameObject, hud.arrow.hudPrefab);
			}
			if (hud.icon != null && hud.icon.hudPrefab) {
				hud.icon.hudObject = Utils.AddChild(gameObject, hud.icon.hudPrefab);
			}
			if (hud.tag != null && hud.tag.hudPrefab) {
				hud.tag.hudObject = Utils.AddChild(gameObject, hud.tag.hudPrefab);
			}

			updateHud(hud);
		}
	}
	
	private void updateHud(UITrackerInfo hud) {
		// World distance from LocalPlayer, which must be assigned, drives every distance check and
		// the shown text.
		float distance = Vector3.Distance(LocalPlayer.position, hud.targetPosition);
		
		if (hud.visible && checkDistance(distance, hud.globalDistanceLimit)) {
			Vector2 _globalOffset = new Vector2(globalOffset, globalOffset);
			Vector2 _currentOffset = Vector2.zero;
			Vector2 _parentSize = new Vector2(Utils.rectTransform(this).rect.width, Utils.rectTransform(this).rect.height);
			
			Vector3 hudPosition = hud.targetPosition;
			
			if (hud.arrow != null && hud.arrow.hudObject) {
				// The arrow appears only while the target is out of view.
				hud.arrow.hudObject.SetActive(!isOnScreen(hudPosition) && checkDistance(distance, hud.arrow.distanceLimit));
			}
			if (hud.icon != null && hud.icon.hudObject) {
				hud.icon.hudObject.SetActive(checkDistance(distance, hud.icon.distanceLimit));
			}
			if (hud.tag != null && hud.tag.hudObject != null) {
				hud.tag.hudObject.SetActive(checkDistance(distance, hud.tag.distanceLimit));
				if (hud.tag.hudObject.activeInHierarchy && hud.tag.hudObject.GetComponentInChildren<Text>() != null) {
					// e.g. text Base at 1234.6 units shows Base, a line break, then 1,235m; N0
					// rounds and uses the current culture's group separator.
					if (hud.showDistance && checkDistance(distance, hud.showDistanceLimit)) {
						if (!string.IsNullOrEmpty(hud.text)) {
							hud.tag.hudObject.GetComponentInChildren<Text>().text = hud.text + "\n" + string.Format("{0:N0}m", distance);
						}
						else {
							hud.tag.hudObject.GetComponentInChildren<Text>().text = string.Format("{0:N0}m", distance);
						}
					}
					else {
						hud.tag.hudObject.GetComponentInChildren<Text>().text = hud.text;
					}
				}
			}
			
			Vector3 position;
			if (isOnScreen(hudPosition)) {
				Vector2 _position = Utils.WorldToCanvas(canvas, hudPosition, mCamera );
				if (hud.icon != null && hud.icon.hudObject && hud.icon.hudObject.activeInHierarchy) {
					position = _position + hud.icon.hudOffset;
					
					hud.icon.hudObject.transform.localPosition = new Vector3(position.x, position.y, 0.0f);
					
					// e.g. an icon 40 high with globalOffset 5 gives an offset of 25; a 20-high
					// tag adds 15, so the tag's centre sits 40 above the icon's.
					_currentOffset.y += Utils.rectTransform(hud.icon.hudObject).sizeDelta.y / 2 + _globalOffset.y;
				}
				if (hud.tag != null && hud.tag.hudObject && hud.tag.hudObject.activeInHierarchy) {
					_currentOffset.y += Utils.rectTransform(hud.tag.hudObject).sizeDelta.y / 2 + _globalOffset.y;
					// Uses the icon's offset for the tag too, so the tag moves with the icon; none
					// without an icon entry.
					position = _position + (hud.icon != null ? hud.icon.hudOffset : Vector2.zero) + _currentOffset;
					
					hud.tag.hudObject.transform.localPosition = new Vector3(position.x, position.y, 0.0f);
				}
			}
			else {
				// Out of view: the normalized direction to the target in camera space, of which
				// only x and y reach GetPivot.
				Vector3 localPoint = hudPosition - mCamera.transform.position;
				Vector3 _direction = mCamera.transform.InverseTransformDirection(localPoint).normalized;
				
				// A zero object size gives the border point itself, which is reused as the
				// direction for the inset positions below.
				Vector2 _pivot = GetPivot(_direction, _parentSize, new Vector2(0.0f, 0.0f));
				
				if (hud.arrow != null && hud.arrow.hudObject && hud.arrow.hudObject.activeInHierarchy) {
					_currentOffset += Utils.rectTransform(hud.arrow.hudObject).sizeDelta;
					
					// GetPivot depends only on its direction's slope and signs, so the border
					// point can be fed back in; the arrow is inset by half its size.
					position = GetPivot(_pivot, _parentSize, _currentOffset) + hud.arrow.hudOffset;
					
					// Adds the arrow's size again plus the gap, so the icon lands inside the
					// arrow.
					_currentOffset += Utils.rectTransform(hud.arrow.hudObject).sizeDelta + _globalOffset;
					
					hud.arrow.hudObject.SetActive(true);
					Utils.setEulerZ(hud.arrow.hudObject.transform, GetPivotRotation(_direction, _parentSize));
					hud.arrow.hudObject.transform.localPosition = new Vector3(position.x, position.y, 0.0f);
				}
				if (hud.icon != null && hud.icon.hudObject && hud.icon.hudObject.activeInHierarchy) {
					_currentOffset += Utils.rectTransform(hud.icon.hudObject).sizeDelta + _globalOffset;
					
					// Pulls the border point toward the centre per axis by the accumulated size.
					position = ScalePivot(_pivot, _parentSize, _currentOffset) + hud.icon.hudOffset;
					
					_currentOffset += Utils.rectTransform(hud.icon.hudObject).sizeDelta + _globalOffset;
					
					hud.icon.hudObject.transform.localPosition = new Vector3(position.x, position.y, 0.0f);
				}
				if (hud.tag != null && hud.tag.hudObject && hud.tag.hudObject.activeInHierarchy) {
					_currentOffset += Utils.rectTransform(hud.tag.hudObject).sizeDelta + _globalOffset; // local size

					position = ScalePivot(_pivot, _parentSize, _currentOffset) + hud.tag.hudOffset;
					
					hud.tag.hudObject.transform.localPosition = new Vector3(position.x, position.y, 0.0f);
				}
			}
		}
		else {
			if (hud.arrow != null && hud.arrow.hudObject != null) {
				hud.arrow.hudObject.SetActive(false);
			}
			if (hud.icon != null && hud.icon.hudObject != null) {
				hud.icon.hudObject.SetActive(false);
			}
			if (hud.tag != null && hud.tag.hudObject != null) {
				hud.tag.hudObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Angle in degrees from point 1 to point 2, in -90 to 270: atan covers the right half and 180
	/// is added for the left, e.g. (0,0) to (-1,-1) gives 45 + 180 = 225. Equal x gives 90 or -90.
	/// </summary>
	public static float GetRotation(float x1, float y1, float x2, float y2) {
		float rotation = Mathf.Atan((y2 - y1) / (x2 - x1)) * 180 / (float)System.Math.PI;
		
		if (x2 - x1 < 0) {
			rotation += 180;
		}
		return rotation;
	}
	
	/// <summary>
	/// Both axes end up scaled by parentSize.y, so this is the angle of direction itself; e.g.
	/// (1,1) gives 45.
	/// </summary>
	public static float GetPivotRotation(Vector2 direction, Vector2 parentSize) {
		Vector2 borderPoint = new Vector2();
		float aspect = parentSize.y / parentSize.x;
		borderPoint.x = parentSize.x * (direction.x * aspect + 0.5f);
		borderPoint.y = parentSize.y * (direction.y + 0.5f);
		
		return GetRotation((parentSize.x) / 2, (parentSize.y) / 2, borderPoint.x, borderPoint.y);
	}
	
	/// <summary>
	/// Returns where a ray from the panel centre along direction meets the border, inset by half of
	/// objectSize, in coordinates centred on the panel.
	/// </summary>
	public static Vector2 GetPivot(Vector2 direction, Vector2 parentSize, Vector2 objectSize) {
		Vector2 borderPoint = new Vector2();
		float aspect = parentSize.y / parentSize.x;
		borderPoint.x = parentSize.x * (direction.x * aspect + 0.5f);
		borderPoint.y = parentSize.y * (direction.y + 0.5f);
		
		float localX = borderPoint.x - parentSize.x * 0.5f;
		float localY = borderPoint.y - parentSize.y * 0.5f;
		
		float k = localY / localX;
		Vector2 pivot = Vector2.zero;
		float x;
		// A slope steeper than height/width hits the top or bottom edge, otherwise a side. e.g.
		// panel 800x600, direction (1,0.5), zero size: slope 0.5 < 0.75, so the pivot is
		// (400,200). A vertical direction makes the slope infinite and takes this branch.
		if (k > aspect || k < -aspect) {
			x = (parentSize.y / 2 - objectSize.y / 2) / localY;
			if (localY < 0) {
				pivot.y = objectSize.y / 2 - parentSize.y / 2;
				// Flips the negative scale so the other axis keeps the sign of its offset.
				x *= -1;
			}
			else {
				pivot.y = parentSize.y / 2 - objectSize.y / 2;
			}
			pivot.x = localX * x;
		}
		else {
			x = (parentSize.x / 2 - objectSize.x / 2) / localX;
			if (localX < 0) {
				pivot.x = objectSize.x / 2 - parentSize.x / 2;
				x *= -1;
			}
			else {
				pivot.x = parentSize.x / 2 - objectSize.x / 2;
			}
			pivot.y = localY * x;
		}
		
		return pivot;
	}
	
	/// <summary>
	/// True when distance is above x and below y, with y at zero or less meaning no upper limit;
	/// e.g. (10,100) accepts 50 but not 100.
	/// </summary>
	private static bool checkDistance(float distance, Vector2 distanceLimit) {
		return distance > distanceLimit.x && (distance < distanceLimit.y || distanceLimit.y <= 0);
	}
	
	/// <summary>
	/// e.g. pivot (400,200), panel 800x600 and size (100,100) give (350, about 166.7).
	/// </summary>
	private static Vector2 ScalePivot(Vector2 pivot, Vector2 parentSize, Vector2 objectSize) {
		pivot.x *= (parentSize.x - objectSize.x) / parentSize.x;
		pivot.y *= (parentSize.y - objectSize.y) / parentSize.y;
		
		return pivot;
	}

	private bool isOnScreen(Vector3 pos) {
		// Points behind or level with the camera count as off screen before any projection.
		if (Vector3.Dot(pos - mCamera.transform.position, mCamera.transform.forward) <= 0) {
			return false;
		}
		
		Vector2 canvasPoint = Utils.WorldToCanvas(canvas, pos, mCamera);
		 
		if (canvasPoint.x < Utils.rectTransform(this).rect.xMin ||
		    canvasPoint.x > Utils.rectTransform(this).rect.xMax ||
		    canvasPoint.y < Utils.rectTransform(this).rect.yMin ||
		    canvasPoint.y > Utils.rectTransform(this).rect.yMax ) {
			return false;
		}
		
		return true;
	}
}
