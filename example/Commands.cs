// What a touch or the operating system would deliver, one command a line:
//   send OBJECT METHOD [ARG]   Unity's SendMessage to a shown object (ARG int, float, true/false
//                              or text); a tap on a button is "send BUTTON OnClick"
//   drag OBJECT DX DY          a drag (a touch pressed first), release OBJECT its end (only where
//                              the collider is on)
//   type OBJECT TEXT           text typed into an input and submitted
//   pick OBJECT ITEM           an item chosen in a popup list
//   key NAME, wait SECONDS, pause, resume (no frame runs in between), screen, quit
// OBJECT is a name or an "a/b" path.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Commands
{
	/// <summary>Objects touched and not yet released.</summary>
	private static readonly HashSet<GameObject> pressed = new HashSet<GameObject>();

	/// <summary>Runs one command; false when it asks to quit.</summary>
	public static bool Run(string line)
	{
		string[] words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		string rest = words.Length > 2 ? words[2] : null;
		switch (words[0])
		{
			case "wait":
				Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
				return true;
			case "screen":
				Console.Write(Engine.Screen());
				Console.WriteLine("Ad banner: " + (ADGUnitySDK.isBannerShown ? "shown" : "hidden"));
				return true;
			case "quit":
				Engine.Quit();
				return false;
			case "pause":
				Engine.Pause(true);
				break;
			case "resume":
				Engine.Pause(false);
				break;
			case "key":
				Engine.PressKey(words[1]);
				break;
			case "send":
			case "drag":
			case "release":
			case "type":
			case "pick":
				if (!Act(words[0], words.Length > 1 ? words[1] : string.Empty, rest))
				{
					return true;
				}
				break;
			default:
				Console.WriteLine("Unknown command " + words[0]);
				return true;
		}
		Engine.Frame();
		return true;
	}

	private static bool Act(string command, string name, string rest)
	{
		GameObject go = Engine.Find(name);
		if (go == null)
		{
			Console.WriteLine("No object named " + name);
			return false;
		}
		switch (command)
		{
			case "send":
				string[] call = (rest ?? string.Empty).Split(new[] { ' ' }, 2);
				if (!Engine.SendMessage(go, call[0], call.Length > 1 ? Value(call[1]) : null))
				{
					Console.WriteLine(go.activeInHierarchy ? name + " has no method " + call[0] : name + " is not shown");
					return false;
				}
				return true;
			case "drag":
			case "release":
				if (go.collider == null || !go.collider.enabled)
				{
					Console.WriteLine(name + " takes no touch now");
					return false;
				}
				if (command == "drag")
				{
					if (pressed.Add(go))
					{
						go.SendMessage("OnPress", true);
					}
					string[] d = rest.Split(' ');
					go.SendMessage("OnDrag", new Vector2(float.Parse(d[0], CultureInfo.InvariantCulture), float.Parse(d[1], CultureInfo.InvariantCulture)));
				}
				else
				{
					pressed.Remove(go);
					go.SendMessage("OnPress", false);
				}
				return true;
			case "type":
				go.GetComponent<UIInput>().Submit(rest ?? string.Empty);
				return true;
			default:
				go.GetComponent<UIPopupList>().value = rest;
				return true;
		}
	}

	private static object Value(string text)
	{
		int i;
		float f;
		bool b;
		if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
		{
			return i;
		}
		if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
		{
			return f;
		}
		if (bool.TryParse(text, out b))
		{
			return b;
		}
		return text;
	}
}
