using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Small helpers that make the objects of the scenes the way the Unity editor would have saved
/// them: named objects under a parent, UI objects with a RectTransform, labels, pictures with blank
/// art, buttons with a label and a click sound.
/// </summary>
public static class SceneKit
{
	/// <summary>
	/// A plain (world) object under parent (or at the root), inactive when asked.
	/// </summary>
	public static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.SetParent(parent.transform, false);
		}
		if (!active)
		{
			go.SetActive(false);
		}
		return go;
	}

	/// <summary>
	/// A plain object placed at a world position.
	/// </summary>
	public static GameObject Obj(string name, GameObject parent, Vector3 position, bool active = true)
	{
		GameObject go = Obj(name, parent, active);
		go.transform.position = position;
		return go;
	}

	/// <summary>
	/// A UI object (RectTransform) under parent, inactive when asked.
	/// </summary>
	public static GameObject UI(string name, GameObject parent, bool active = true)
	{
		GameObject go = new GameObject(name, typeof(RectTransform));
		if (parent != null)
		{
			go.transform.SetParent(parent.transform, false);
		}
		if (!active)
		{
			go.SetActive(false);
		}
		return go;
	}

	public static Text Label(GameObject parent, string name, string text, bool active = true)
	{
		Text label = UI(name, parent, active).AddComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// An Image with a blank sprite (the art is not part of the scripts).
	/// </summary>
	public static Image Picture(GameObject parent, string name, bool active = true)
	{
		Image image = UI(name, parent, active).AddComponent<Image>();
		image.sprite = BlankSprite(name);
		return image;
	}

	/// <summary>
	/// A full-screen UI group (a screen or a panel) with a CanvasGroup, inactive when asked.
	/// </summary>
	public static GameObject Panel(string name, GameObject parent, bool active = false)
	{
		GameObject go = UI(name, parent, active);
		go.AddComponent<CanvasGroup>();
		return go;
	}

	/// <summary>
	/// A button: Image, Button and ButtonSound on the object, a label child named after it
	/// ("PlayButton" gets "PlayLabel"), and onClick wired to the given method when there is one.
	/// </summary>
	public static Button Btn(GameObject parent, string name, string label, UnityAction onClick = null, bool active = true)
	{
		GameObject go = UI(name, parent, active);
		Image image = go.AddComponent<Image>();
		image.sprite = BlankSprite(name);
		Button button = go.AddComponent<Button>();
		go.AddComponent<ButtonSound>();
		if (label != null)
		{
			Label(go, LabelName(name), label);
		}
		if (onClick != null)
		{
			button.onClick.AddListener(onClick);
		}
		return button;
	}

	/// <summary>
	/// A button that opens a panel through UserInterface (ClickToPanel).
	/// </summary>
	public static Button PanelBtn(GameObject parent, string name, string label, GameObject panel)
	{
		Button button = Btn(parent, name, label);
		button.gameObject.AddComponent<ClickToPanel>().panel = panel;
		return button;
	}

	/// <summary>
	/// A button that goes back to the previous panel (BackPanelButton).
	/// </summary>
	public static Button BackBtn(GameObject parent, string name = "BackButton", string label = "BACK")
	{
		Button button = Btn(parent, name, label);
		button.gameObject.AddComponent<BackPanelButton>();
		return button;
	}

	/// <summary>
	/// A Toggle with a label child, off or on at start.
	/// </summary>
	public static Toggle Switch(GameObject parent, string name, string label, bool isOn = false, ToggleGroup group = null)
	{
		GameObject go = UI(name, parent);
		go.AddComponent<Image>().sprite = BlankSprite(name);
		Toggle toggle = go.AddComponent<Toggle>();
		toggle.isOn = isOn;
		if (group != null)
		{
			toggle.group = group;
		}
		go.AddComponent<ButtonSound>();
		Label(go, LabelName(name), label);
		return toggle;
	}

	/// <summary>
	/// "PlayButton" -> "PlayLabel", "MusicToggle" -> "MusicLabel", others get "Label" appended.
	/// </summary>
	public static string LabelName(string name)
	{
		foreach (string suffix in new string[] { "Button", "Toggle" })
		{
			if (name.EndsWith(suffix) && name.Length > suffix.Length)
			{
				return name.Substring(0, name.Length - suffix.Length) + "Label";
			}
		}
		return name + "Label";
	}

	public static Sprite BlankSprite(string name)
	{
		Sprite sprite = new Sprite();
		sprite.name = name;
		return sprite;
	}

	public static Material BlankMaterial(string name)
	{
		Material material = new Material(Shader.Find("Standard"));
		material.name = name;
		return material;
	}

	/// <summary>
	/// A world object with a renderer holding a blank material (what the art would be).
	/// </summary>
	public static GameObject Mesh(string name, GameObject parent, bool active = true)
	{
		GameObject go = Obj(name, parent, active);
		go.AddComponent<MeshRenderer>().material = BlankMaterial(name);
		return go;
	}
}

/// <summary>
/// The stand-in for a persistent (saved in the scene) onClick call of a Button on a template that
/// the game clones: the target is a serialized field, so a clone calls its own copy of the target.
/// </summary>
public class PersistentClick : MonoBehaviour
{
	public Component target;
	public string methodName;

	void Awake()
	{
		Button button = GetComponent<Button>();
		if (button != null)
		{
			button.onClick.AddListener(invoke);
		}
	}

	void invoke()
	{
		if (target == null || string.IsNullOrEmpty(methodName))
		{
			return;
		}
		MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
		if (method == null)
		{
			Debug.LogWarning("PersistentClick: no method " + methodName + " on " + target.GetType().Name);
			return;
		}
		try
		{
			method.Invoke(target, null);
		}
		catch (TargetInvocationException ex)
		{
			System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
		}
	}
}
