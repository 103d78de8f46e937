// Replacement for the NGUI plug-in's widgets, buttons, input, popup list, centring, drag and drop
// and localisation: the members the game's scripts call, doing their work on the engine
// stand-in. Widgets show their text, sprite or texture in Engine.Screen().
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class UIDrawCall
{
	public int renderQueue = 3000;
}

public class UIWidget : MonoBehaviour, IShown
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;
	public UIDrawCall drawCall = new UIDrawCall();

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	protected virtual string Shown
	{
		get { return null; }
	}

	string IShown.Shown
	{
		get
		{
			string shown = enabled ? Shown : null;
			return shown != null && color.r == 0f && color.g == 0f && color.b == 0f ? shown + " (black)" : shown;
		}
	}
}

public class UILabel : UIWidget
{
	public string text = string.Empty;

	protected override string Shown
	{
		get { return text; }
	}
}

public class UISprite : UIWidget
{
	public string spriteName = string.Empty;
	public float fillAmount = 1f;

	protected override string Shown
	{
		get { return spriteName.Length == 0 ? null : fillAmount < 1f ? spriteName + " (fill " + fillAmount.ToString("0.00") + ")" : spriteName; }
	}
}

public class UITexture : UIWidget
{
	public Texture mainTexture;

	protected override string Shown
	{
		get { return mainTexture == null ? null : "[" + mainTexture.name + "]"; }
	}
}

public class UIButtonColor : MonoBehaviour
{
	public enum State
	{
		Normal,
		Hover,
		Pressed,
		Disabled,
	}

	public State state;

	public void SetState(State state, bool instant)
	{
		this.state = state;
	}
}

/// <summary>A tap (the OnClick message) runs onClick while the button is enabled.</summary>
public class UIButton : UIButtonColor, IShown
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		if (enabled)
		{
			EventDelegate.Execute(onClick);
		}
	}

	string IShown.Shown
	{
		get { return enabled ? null : "(disabled)"; }
	}
}

/// <summary>Cycles a sprite's frames while enabled; there are no frames to draw here.</summary>
public class UISpriteAnimation : MonoBehaviour
{
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		if (go != null)
		{
			go.SetActive(state);
		}
	}
}

/// <summary>A method called by name on a script, as NGUI's inspector callbacks are.</summary>
public class EventDelegate
{
	public MonoBehaviour target;
	public string methodName;

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate del in list.ToArray())
		{
			if (del.target != null)
			{
				Engine.Invoke(del.target, del.methodName, null);
			}
		}
	}
}

public class UIInput : MonoBehaviour
{
	public string value = string.Empty;
	public int characterLimit;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();

	/// <summary>The player typed text and pressed enter.</summary>
	public void Submit(string text)
	{
		value = characterLimit > 0 && text.Length > characterLimit ? text.Substring(0, characterLimit) : text;
		EventDelegate.Execute(onSubmit);
	}
}

public class UIPopupList : MonoBehaviour
{
	private string selection = string.Empty;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	public string value
	{
		get { return selection; }
		set
		{
			selection = value;
			EventDelegate.Execute(onChange);
		}
	}
}

/// <summary>Centres a scroll view on a child; here the move is immediate.</summary>
public class UICenterOnChild : MonoBehaviour
{
	public string currentClosest = string.Empty;
	public Action onFinished;

	/// <summary>
	/// Enabled, it recentres on the nearest child. Nothing scrolls here, so that is the first child
	/// the first time and the same one after.
	/// </summary>
	void Start()
	{
		if (transform.children.Count > 0)
		{
			CenterOn(transform.children[0]);
		}
	}

	public void CenterOn(Transform target)
	{
		currentClosest = target.name;
		if (onFinished != null)
		{
			onFinished();
		}
	}
}

/// <summary>
/// An item the player drags: NGUI's OnDrag and OnPress messages lead to OnDragDropMove and
/// OnDragDropRelease.
/// </summary>
public class UIDragDropItem : MonoBehaviour
{
	protected virtual void OnDragDropMove(Vector3 delta)
	{
		transform.localPosition += delta;
	}

	protected virtual void OnDragDropRelease(GameObject surface)
	{
	}

	protected void OnDrag(Vector2 delta)
	{
		OnDragDropMove(delta);
	}

	protected void OnPress(bool isPressed)
	{
		if (!isPressed)
		{
			OnDragDropRelease(null);
		}
	}
}

/// <summary>
/// Texts by key from Localization.csv (KEY,English,Japanese) beside the program; an unknown key
/// gives the key back.
/// </summary>
public static class Localization
{
	private static Dictionary<string, string[]> table;
	private static string[] languages;
	public static string language = "English";

	public static string Get(string key)
	{
		if (table == null)
		{
			Load();
		}
		string[] values;
		int column = Array.IndexOf(languages, language);
		if (!table.TryGetValue(key, out values) || column < 1 || column >= values.Length)
		{
			return key;
		}
		return values[column];
	}

	private static void Load()
	{
		table = new Dictionary<string, string[]>();
		string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Localization.csv"));
		languages = Split(lines[0]);
		for (int i = 1; i < lines.Length; i++)
		{
			string[] values = Split(lines[i]);
			if (values.Length > 1)
			{
				table[values[0]] = values;
			}
		}
	}

	/// <summary>One CSV line; a quoted field may hold commas and doubled quotes.</summary>
	private static string[] Split(string line)
	{
		List<string> fields = new List<string>();
		System.Text.StringBuilder field = new System.Text.StringBuilder();
		bool quoted = false;
		for (int i = 0; i < line.Length; i++)
		{
			char c = line[i];
			if (quoted && c == '"' && i + 1 < line.Length && line[i + 1] == '"')
			{
				field.Append('"');
				i++;
			}
			else if (c == '"')
			{
				quoted = !quoted;
			}
			else if (c == ',' && !quoted)
			{
				fields.Add(field.ToString());
				field.Clear();
			}
			else
			{
				field.Append(c);
			}
		}
		fields.Add(field.ToString());
		return fields.ToArray();
	}
}
