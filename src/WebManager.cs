using UnityEngine;

/// <summary>
/// The web portal (cobrand) the game is published on, its logo and its page.
/// </summary>
public class WebManager : CustomUnitySingletonPersistent<WebManager> {

	public enum Cobrands {
		none,
		fog,
		zensaVia,
		y8
	}

	public Cobrands cobrand = Cobrands.none;

	// In the order of Cobrands; "" for none.
	public static string[] cobrandSpriteName = new string[] {
		"",
		"cobrand_fog",
		"cobrand_zensavia",
		"cobrand_y8"
	};

	private static string[] cobrandUrl = new string[] {
		"",
		"https://www.example.com/fog",
		"https://www.example.com/zensavia",
		"https://www.example.com/y8"
	};

	public void cobrandClick() {
		if (cobrand != Cobrands.none) {
			UtilParking.OpenURL(cobrandUrl[(int)cobrand]);
		}
	}
}
