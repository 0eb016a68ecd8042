/*
 * Builds components on their own in an empty Android world and checks small UI and scene widgets:
 * button scripts, dynamic tables, scroll snapping, object groups, platform and cobrand visibility,
 * and screen trackers. Fields are assigned inside Host.Build, and locals declared before it let
 * the checks reach the built objects afterwards. Most checks then step or wait so the components'
 * per-frame code runs before asserting.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;

public class WidgetTests
{
	/// <summary>
	/// Creates a named child with the given components; passing false to SetParent keeps its local
	/// position, rotation and scale relative to the new parent.
	/// </summary>
	static GameObject Child(string name, Transform parent, params System.Type[] types)
	{
		GameObject go = new GameObject(name, types);
		go.transform.SetParent(parent, false);
		return go;
	}

	[Fact]
	public void AButtonScriptClicksOnlyWhileActiveAndInteractable()
	{
		Play.Empty();
		ButtonGotoUrl link = Play.Make<ButtonGotoUrl>();
		link.url = "https://example.com/page";
		Button button = link.gameObject.AddComponent<Button>();
		int clicks = 0;
		link.onClickAction = go => clicks++;
		// A non-interactable button ignores the tap: no URL and no click action. Once
		// interactable, one tap opens the URL and counts one click.
		button.interactable = false;
		Host.Tap(link.gameObject);
		Assert.Null(Host.lastOpenedUrl);
		button.interactable = true;
		Host.Tap(link.gameObject);
		Assert.Equal("https://example.com/page", Host.lastOpenedUrl);
		Assert.Equal(1, clicks);
	}

	[Fact]
	public void DynamicTableClonesItsElementToTheNumberAsked()
	{
		Play.Empty();
		UIDynamicTable table = null, outside = null;
		GameObject prefab = null;
		Host.Build(() =>
		{
			table = Play.Make<UIDynamicTable>("Table");
			GameObject row = Child("Row", table.transform);
			Child("Label", row.transform, typeof(Text)).GetComponent<Text>().text = "row";
			table.element = row;
			outside = Play.Make<UIDynamicTable>("Outside");
			prefab = new GameObject("Prefab");
			outside.element = prefab;
		});
		// Setting number rebuilds the children as clones named element00 upward, each copying the
		// label; setting it to 1 removes the extra rows.
		table.number = 3;
		Assert.Equal(new[] { "element00", "element01", "element02" }, table.elementsList.ConvertAll(e => e.name).ToArray());
		Assert.Equal(3, table.transform.childCount);
		Assert.Equal("row", table.elementsList[2].GetComponentInChildren<Text>().text);
		table.number = 1;
		Assert.Equal(1, table.transform.childCount);
		// An element that is not under the table is cloned into it, while the prefab itself stays
		// without a parent.
		outside.number = 2;
		Assert.Equal(2, outside.transform.childCount);
		Assert.Null(prefab.transform.parent);
	}

	[Fact]
	public void ScrollSnapMovesPageByPage()
	{
		Play.Empty();
		ScrollSnap snap = null;
		RectTransform content = null;
		GameObject next = null, prev = null, dots = null;
		Host.Build(() =>
		{
			// The view is 400 wide and the content 1600 with a left pivot, so the four pages are
			// one view width each.
			GameObject view = new GameObject("View", typeof(RectTransform));
			((RectTransform)view.transform).sizeDelta = new Vector2(400, 300);
			view.AddComponent<ScrollRect>().content = content = (RectTransform)Child("Content", view.transform, typeof(RectTransform)).transform;
			content.pivot = new Vector2(0, 0.5f);
			content.sizeDelta = new Vector2(1600, 300);
			dots = new GameObject("Dots");
			for (int i = 0; i < 4; i++)
			{
				Child("Page" + i, content, typeof(RectTransform));
				Child("Dot" + i, dots.transform, typeof(Toggle), typeof(BaseUIButtonScript));
			}
			next = Play.Make<Button>("Next").gameObject;
			prev = Play.Make<Button>("Prev").gameObject;
			snap = view.AddComponent<ScrollSnap>();
			snap.Pagination = dots;
			snap.NextButton = next;
			snap.PrevButton = prev;
		});
		// After one frame the first page is current and Prev is not interactable.
		Host.Step();
		Assert.Equal(0, snap.CurrentScreen());
		Assert.False(prev.GetComponent<Button>().interactable);
		// Next moves one page and the pagination toggles follow, with only dot 1 on.
		Host.Tap(next);
		Host.Wait(1.5f);
		Assert.Equal(1, snap.CurrentScreen());
		Assert.True(dots.transform.GetChild(1).GetComponent<Toggle>().isOn);
		Assert.False(dots.transform.GetChild(0).GetComponent<Toggle>().isOn);
		// Tapping a pagination dot jumps to its page; on the last page Next is not interactable.
		Host.Tap(dots.transform.GetChild(3).gameObject);
		Host.Wait(1.5f);
		Assert.Equal(3, snap.CurrentScreen());
		Assert.False(next.GetComponent<Button>().interactable);

		// A 150-unit drag right over 5 frames moves back from page 3 to page 2; a 150-unit drag
		// left over 40 frames then leaves it on page 2.
		PointerEventData drag = new PointerEventData(null);
		snap.OnBeginDrag(drag);
		content.localPosition += new Vector3(150, 0, 0);
		Host.Step(5);
		snap.OnEndDrag(drag);
		Host.Wait(1.5f);
		Assert.Equal(2, snap.CurrentScreen());
		snap.OnBeginDrag(drag);
		content.localPosition += new Vector3(-150, 0, 0);
		Host.Step(40);
		snap.OnEndDrag(drag);
		Host.Wait(1.5f);
		Assert.Equal(2, snap.CurrentScreen());
	}

	[Fact]
	public void GroupsShowTheirChosenObjects()
	{
		Play.Empty();
		GameObject[] three = { new GameObject("A"), new GameObject("B"), new GameObject("C") };
		CustomToggleElements toggle = null;
		EnableGameObjects enabler = null;
		ParkingBar bar = null;
		Host.Build(() =>
		{
			toggle = Play.Make<CustomToggleElements>();
			toggle.activeObjects = new[] { three[0] };
			toggle.disabledObjects = new[] { three[1] };
			enabler = Play.Make<EnableGameObjects>();
			enabler.gObjects = new[] { three[2] };
			enabler.enableGameObjects = false;
			Play.Make<SetDisabledChildren>().childrenGameObjects = new[] { three[1] };
			bar = Play.Make<ParkingBar>();
			bar.countDownObject = new GameObject("Countdown");
		});
		// After half a second the toggle shows A and hides B, the enabler with enableGameObjects
		// false hides C, SetDisabledChildren also hides B, and the parking bar's countdown is
		// hidden.
		Host.Wait(0.5f);
		Assert.Equal(new[] { true, false, false }, System.Array.ConvertAll(three, g => g.activeSelf));
		Assert.False(bar.countDownObject.activeSelf);
		// Turning the toggle off swaps A and B, and disabling the enabler shows C.
		toggle.value = false;
		enabler.enabled = false;
		Host.Wait(0.5f);
		Assert.Equal(new[] { false, true, true }, System.Array.ConvertAll(three, g => g.activeSelf));

		// Setting index shows only that object and makes it currentObject. A SimpleContainerButton
		// given index 7 for three items shows only the last one.
		GameObjectGroup group = Play.Make<GameObjectGroup>();
		group.gameObjects = three;
		group.index = 1;
		Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(three, g => g.activeSelf));
		Assert.Same(three[1], group.currentObject);
		SimpleContainerButton container = Play.Make<SimpleContainerButton>();
		container.items = three;
		container.activeItemIndex = 7;
		Assert.Equal(new[] { false, false, true }, System.Array.ConvertAll(three, g => g.activeSelf));

		// setFocus(false) on an inactive spot turns the spot back on, shows its disabled object
		// and hides its focus object.
		ParkingSpot spot = Play.Make<ParkingSpot>();
		spot.gameObject.AddComponent<AlphaCollector>();
		spot.focusGameObject = three[0];
		spot.disabledGameObject = three[1];
		spot.gameObject.SetActive(false);
		spot.setFocus(false);
		Assert.True(spot.gameObject.activeSelf && three[1].activeSelf && !three[0].activeSelf);
	}

	[Fact]
	public void PlatformAndCobrandDecideWhatShows()
	{
		Play.Empty();
		// With cobrand y8 on Android, a ButtonHidePlatform with defaults stays active, while one
		// with hideOnWeb false is no longer found after a frame.
		Play.Make<WebManager>().cobrand = WebManager.Cobrands.y8;
		Assert.True(Play.Make<ButtonHidePlatform>().gameObject.activeSelf);
		ButtonHidePlatform web = Play.Make<ButtonHidePlatform>("Web");
		web.hideOnWeb = false;
		Host.Step();
		Assert.True(Host.Find("ButtonHidePlatform") != null && Host.Find("Web") == null);

		ActiveOnCobrand shown = null, hidden = null;
		TutorialPanel tutorial = null;
		Host.Build(() =>
		{
			shown = Play.Make<ActiveOnCobrand>("Shown");
			shown.cobrands = new[] { WebManager.Cobrands.y8 };
			hidden = Play.Make<ActiveOnCobrand>("Hidden");
			hidden.cobrands = new[] { WebManager.Cobrands.fog };
			tutorial = Play.Make<TutorialPanel>();
			tutorial.moreGamesObject = new GameObject("MoreGames");
			tutorial.moreGamesObject2 = new GameObject("MoreGames2");
			tutorial.moreGamesObject2.SetActive(false);
		});
		// Cobrand visibility is settled right after the build: the object listing y8 shows and the
		// one listing only fog hides. The tutorial swaps its two more-games objects a frame later,
		// and clickExit hides the panel.
		Assert.True(shown.gameObject.activeSelf);
		Assert.False(hidden.gameObject.activeSelf);
		Host.Step();
		Assert.False(tutorial.moreGamesObject.activeSelf);
		Assert.True(tutorial.moreGamesObject2.activeSelf);
		tutorial.clickExit();
		Assert.False(tutorial.gameObject.activeSelf);

		// On WebGL with an empty sprite list, the cobrand image stays enabled and a tap opens the
		// y8 cobrand's link.
		Application.platform = RuntimePlatform.WebGLPlayer;
		CobrandButton cobrand = null;
		Host.Build(() =>
		{
			cobrand = Play.Make<Image>("Cobrand").gameObject.AddComponent<CobrandButton>();
			cobrand.sprites = new CobrandButton.CobrandImage[0];
		});
		Assert.True(cobrand.GetComponent<Image>().enabled);
		Host.Tap(cobrand.gameObject);
		Assert.Equal("https://www.example.com/y8", Host.lastOpenedUrl);
	}

	[Fact]
	public void TrackerMarkersFollowTheTargetOnAndOffScreen()
	{
		Play.Empty();
		Camera cam = Play.Make<Camera>("Camera");
		// The MainCamera tag makes this camera Camera.main.
		cam.gameObject.tag = "MainCamera";
		UITrakerManager markers = null;
		GameObject target = new GameObject("Target");
		target.transform.position = new Vector3(0, 0, 50);
		UITrackerInfo info = new UITrackerInfo { target = target.transform, showDistance = true, text = "Spot" };
		Host.Build(() =>
		{
			GameObject canvas = new GameObject("Canvas", typeof(RectTransform));
			canvas.AddComponent<Canvas>();
			((RectTransform)canvas.transform).sizeDelta = new Vector2(1280, 720);
			GameObject layer = Child("Markers", canvas.transform, typeof(RectTransform));
			((RectTransform)layer.transform).sizeDelta = new Vector2(1280, 720);
			markers = layer.AddComponent<UITrakerManager>();
			markers.LocalPlayer = cam.transform;
			info.icon.hudPrefab = new GameObject("Icon", typeof(RectTransform));
			info.arrow.hudPrefab = new GameObject("Arrow", typeof(RectTransform));
			info.tag.hudPrefab = new GameObject("Tag", typeof(Text));
		});
		// Calling createHud twice with the same info still gives three children (icon, arrow,
		// tag). With the target 50 units straight ahead, the tag reads the text and 50m, the arrow
		// is hidden and the icon sits near the centre.
		markers.createHud(info);
		markers.createHud(info);
		Assert.Equal(3, markers.transform.childCount);
		Assert.Equal("Spot\n50m", info.tag.hudObject.GetComponent<Text>().text);
		Assert.False(info.arrow.hudObject.activeSelf);
		Assert.InRange(info.icon.hudObject.transform.localPosition.magnitude, 0, 1);
		// An info with no icon puts its tag above the centre rather than on it.
		UITrackerInfo tagOnly = new UITrackerInfo { target = target.transform, icon = null };
		tagOnly.tag.hudPrefab = info.tag.hudPrefab;
		markers.createHud(tagOnly);
		Assert.True(tagOnly.tag.hudObject.transform.localPosition.y > 0);

		// A target behind and below the camera brings up the arrow, placed more than 250 units off
		// centre vertically.
		target.transform.position = new Vector3(0, -20, -50);
		Host.Step();
		Assert.True(info.arrow.hudObject.activeSelf);
		Assert.True(System.Math.Abs(info.arrow.hudObject.transform.localPosition.y) > 250);

		// The target is about 54 units away (the square root of 20² + 50²), past the 40 limit, so
		// every marker hides.
		info.globalDistanceLimit = new Vector2(0, 40);
		Host.Step();
		Assert.False(info.icon.hudObject.activeSelf || info.tag.hudObject.activeSelf || info.arrow.hudObject.activeSelf);
		// Destroying the target removes its entry from Huds and all marker children within two
		// frames.
		Object.Destroy(target);
		Host.Step(2);
		Assert.Empty(markers.Huds);
		Assert.Equal(0, markers.transform.childCount);
	}
}
