using UnityEngine;

/// <summary>
/// What kind of platform the game runs on.
/// </summary>
public static class GameManager {

	public static bool isMobilePlatform {
		get {
			return Application.platform == RuntimePlatform.Android ||
				Application.platform == RuntimePlatform.IPhonePlayer;
		}
	}

	/// <summary>
	/// A web build, or the editor.
	/// </summary>
	public static bool isWebPlatformOrEditor {
		get {
			return Application.platform == RuntimePlatform.WebGLPlayer ||
				Application.platform == RuntimePlatform.WindowsEditor ||
				Application.platform == RuntimePlatform.OSXEditor ||
				Application.platform == RuntimePlatform.LinuxEditor ||
				Application.isWebPlayer ||
				Application.isEditor;
		}
	}
}
