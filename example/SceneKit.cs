using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// Helpers that make scene objects the way the Unity editor saves them (the art is blank).
public static class SceneKit
{
	static GameObject Make(string name, GameObject parent, bool active, params Type[] types)
	{
		GameObject go = new GameObject(name, types);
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

	public static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		return Make(name, parent, active);
	}

	public static GameObject Obj(string name, GameObject parent, Vector3 position)
	{
		GameObject go = Make(name, parent, true);
		go.transform.position = position;
		return go;
	}

	public static GameObject UI(string name, GameObject parent, bool active = true)
	{
		return Make(name, parent, active, typeof(RectTransform));
	}

	// A screen or a panel: a UI group with a CanvasGroup.
	public static GameObject Panel(string name, GameObject parent, bool active = false)
	{
		return Make(name, parent, active, typeof(RectTransform), typeof(CanvasGroup));
	}

	public static Text Label(GameObject parent, string name, string text, bool active = true)
	{
		Text label = UI(name, parent, active).AddComponent<Text>();
		label.text = text;
		return label;
	}

	public static GameObject Picture(GameObject parent, string name, bool active = true)
	{
		GameObject go = UI(name, parent, active);
		go.AddComponent<Image>().sprite = Sprites(name, 1)[0];
		return go;
	}

	// A button with a click sound, a label child ("PlayButton" gets "PlayLabel") and onClick.
	public static GameObject Btn(GameObject parent, string name, string label, UnityAction onClick = null, bool active = true)
	{
		GameObject go = Picture(parent, name, active);
		Button button = go.AddComponent<Button>();
		go.AddComponent<ButtonSound>();
		if (label != null)
		{
			Label(go, name.Replace("Button", "") + "Label", label);
		}
		if (onClick != null)
		{
			button.onClick.AddListener(onClick);
		}
		return go;
	}

	public static void PanelBtn(GameObject parent, string name, string label, GameObject panel)
	{
		Btn(parent, name, label).AddComponent<ClickToPanel>().panel = panel;
	}

	public static void BackBtn(GameObject parent, string label = "BACK")
	{
		Btn(parent, "BackButton", label).AddComponent<BackPanelButton>();
	}

	public static Toggle Switch(GameObject parent, string name, string label, bool isOn, ToggleGroup group = null)
	{
		GameObject go = Picture(parent, name);
		Toggle toggle = go.AddComponent<Toggle>();
		toggle.isOn = isOn;
		toggle.group = group;
		go.AddComponent<ButtonSound>();
		Label(go, name.Replace("Toggle", "") + "Label", label);
		return toggle;
	}

	public static Sprite[] Sprites(string name, int count)
	{
		Sprite[] sprites = new Sprite[count];
		for (int i = 0; i < count; i++)
		{
			sprites[i] = new Sprite();
			sprites[i].name = name + i;
		}
		return sprites;
	}

	// A world object with a renderer holding a blank material.
	public static GameObject Mesh(string name, GameObject parent, bool active = true)
	{
		GameObject go = Obj(name, parent, active);
		Material material = new Material(Shader.Find("Standard"));
		material.name = name;
		go.AddComponent<MeshRenderer>().material = material;
		return go;
	}
}

// A persistent onClick call saved with a template: a clone calls its own copy of the target.
public class PersistentClick : MonoBehaviour
{
	public GameObject target;
	public string methodName;

	void Awake()
	{
		GetComponent<Button>().onClick.AddListener(() => target.SendMessage(methodName));
	}
}
