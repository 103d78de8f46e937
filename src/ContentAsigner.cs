using UnityEngine;

/// <summary>
/// One page of the collection: a name and a picture for each of its slots.
/// </summary>
public class ContentAsigner : MonoBehaviour
{
	public UILabel[] tittleLabels;
	public UISprite[] charaSprites;

	public void SetTittle(int num, string name)
	{
		tittleLabels[num].text = name;
	}

	/// <summary>
	/// Unlocked characters show in colour, locked ones as a black silhouette.
	/// </summary>
	public void SetCharaSprite(int num, bool isOpened)
	{
		charaSprites[num].color = isOpened ? Color.white : Color.black;
	}
}
