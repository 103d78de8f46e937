// Replacement for the iTween library: MoveTo and ValueTo run as a component on the target
// object, move or count over "time" (scaled time unless "ignoretimescale"), and send the
// "onstart", "onupdate" (with the value) and "oncomplete" messages to their targets.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Only three ease types exist in this stub; iTween itself defines many more.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInQuad,
		easeOutQuad,
	}

	private Hashtable args;
	private bool isMove;
	private float elapsed;
	private bool started;
	private Vector3 fromPosition;
	private string tweenName;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		// With an odd count the last argument is dropped silently here, whereas iTween logs an
		// error and returns null.
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, true);
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		Launch(target, args, false);
	}

	/// <summary>Stops the tweens of that name at once, with no more messages.</summary>
	public static void StopByName(string name)
	{
		foreach (GameObject go in Engine.Objects)
		{
			foreach (Component c in go.components.ToArray())
			{
				iTween tween = c as iTween;
				if (tween != null && tween.tweenName == name)
				{
					Destroy(tween);
				}
			}
		}
	}

	private static void Launch(GameObject target, Hashtable args, bool isMove)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.isMove = isMove;
		tween.tweenName = args["name"] as string;
		tween.fromPosition = Flag(args, "islocal") ? target.transform.localPosition : target.transform.position;
	}

	private static bool Flag(Hashtable args, string key)
	{
		return args.ContainsKey(key) && (bool)args[key];
	}

	private float Number(string key, float fallback)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	private void Send(string key, object value)
	{
		string method = args[key] as string;
		if (method == null)
		{
			return;
		}
		GameObject target = args[key + "target"] as GameObject ?? gameObject;
		target.SendMessage(method, value);
	}

	private void Update()
	{
		bool unscaled = Flag(args, "ignoretimescale");
		if (!started)
		{
			started = true;
			Send("onstart", null);
		}
		float time = Number("time", 1f);
		elapsed += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
		float t = time <= 0f ? 1f : Mathf.Clamp01(elapsed / time);
		float eased = Ease(t);
		if (isMove)
		{
			Vector3 p = Vector3.Lerp(fromPosition, (Vector3)args["position"], eased);
			if (Flag(args, "islocal"))
			{
				transform.localPosition = p;
			}
			else
			{
				transform.position = p;
			}
		}
		else
		{
			float value = Mathf.Lerp(Number("from", 0f), Number("to", 0f), eased);
			Send("onupdate", args["from"] is int ? (object)(int)Math.Round(value) : value);
		}
		if (t >= 1f)
		{
			Destroy(this);
			Send("oncomplete", null);
		}
	}

	private float Ease(float t)
	{
		// Without an easetype this stub eases out quadratically, whereas iTween defaults to
		// easeOutExpo.
		switch (args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutQuad)
		{
			case EaseType.easeInQuad:
				return t * t;
			case EaseType.easeOutQuad:
				return t * (2f - t);
			default:
				return t;
		}
	}
}
