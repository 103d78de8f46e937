// Replacement for the HUDText plug-in: Add shows the floating number ("+10") in a label on this
// object for its stay time and a second more.
using UnityEngine;

public class HUDText : MonoBehaviour
{
	private float hideAt;

	public void Add(object obj, Color c, float stayDuration)
	{
		UILabel label = GetComponent<UILabel>();
		if (label == null)
		{
			label = gameObject.AddComponent<UILabel>();
		}
		label.text = (System.Convert.ToSingle(obj) > 0f ? "+" : string.Empty) + obj;
		label.color = c;
		hideAt = Time.unscaledTime + stayDuration + 1f;
	}

	void Update()
	{
		UILabel label = GetComponent<UILabel>();
		if (label != null && Time.unscaledTime >= hideAt)
		{
			label.text = string.Empty;
		}
	}
}
