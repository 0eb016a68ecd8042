/*
 * Button subclass with no behavior of its own, so clicks only reach onClickAction.
 */
using UnityEngine;

public class CrosspromotionInterstitial : BaseUIButtonScript {
	
}
