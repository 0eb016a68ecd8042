using UnityEngine;

/// <summary>
/// The web portal (cobrand) the game is published on, its logo and its page. Made on its own
/// object, with no cobrand, when no scene has one.
/// </summary>
[AutoCreateSingleton]
public class WebManager : CustomUnitySingletonPersistent<WebManager> {

	public enum Cobrands {
		none,
		fog,
		zensaVia,
		y8
	}

	public Cobrands cobrand = Cobrands.none;

	/// <summary>
	/// The logo sprite of each cobrand, in the order of Cobrands ("" for none: no logo).
	/// </summary>
	public static string[] cobrandSpriteName = new string[] {
		"",
		"cobrand_fog",
		"cobrand_zensavia",
		"cobrand_y8"
	};

	/// <summary>
	/// The page of each cobrand, in the order of Cobrands ("" for none: nothing opens).
	/// </summary>
	public static string[] cobrandUrl = new string[] {
		"",
		"https://www.example.com/fog",
		"https://www.example.com/zensavia",
		"https://www.example.com/y8"
	};

	/// <summary>
	/// Opens the cobrand's page.
	/// </summary>
	public void cobrandClick() {
		int index = (int)cobrand;
		if (index < 0 || index >= cobrandUrl.Length || string.IsNullOrEmpty(cobrandUrl[index])) {
			return;
		}

		UtilParking.OpenURL(cobrandUrl[index]);
	}
}
