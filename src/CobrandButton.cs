/*
 * Shows the current cobrand's logo sprite and forwards clicks to WebManager on web builds and in
 * the editor. The image is hidden when that cobrand has no sprite name, or on any other platform.
 * In edit mode the sprite is refreshed every frame.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class CobrandButton : BaseUIButtonScript {

	public CobrandImage[] sprites;

	void Awake() {
		changeSprite();
	}
	
	protected override void OnClick(){
		base.OnClick ();

		if(GameManager.isWebPlatformOrEditor){
			CustomUnitySingletonPersistent<WebManager>.Instance.cobrandClick();
		}
	}
	
	void Update() {
		if(!Application.isPlaying && GameManager.isWebPlatformOrEditor){
			changeSprite();
		}
	}
	
	private void changeSprite(){
		gameObject.GetComponent<Image> ().enabled = !string.IsNullOrEmpty(WebManager.cobrandSpriteName[(int)CustomUnitySingletonPersistent<WebManager>.Instance.cobrand]) && GameManager.isWebPlatformOrEditor;
		if(sprites.Length > 0){
			// The index is clamped to the last entry: cobrand 4 with 3 sprites uses sprites[2].
			gameObject.GetComponent<Image> ().sprite = sprites[Mathf.Min((int)CustomUnitySingletonPersistent<WebManager>.Instance.cobrand,sprites.Length - 1)].sprite;
		}
	}
	
	[System.Serializable] public class CobrandImage {
		public string name;
		public Sprite sprite;
	}
}
