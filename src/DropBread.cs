using System.Collections;
using UnityEngine;

/// <summary>
/// One slot of the tray. A dropped bread falls and is handed to the basket when it lands.
/// </summary>
public class DropBread : MonoBehaviour
{
	public KaishuTrigger trigger;
	public UISprite sprite;
	public Vector3 defaultPos;
	public float dropHeight = 400f;
	public float dropTime = 0.6f;

	public int id;
	public string breadName;
	public bool isRare;
	public bool isKaishued;
	public bool isDropped;

	public void Init(string spriteName)
	{
		isKaishued = false;
		isDropped = false;
		sprite.spriteName = spriteName;
		NGUITools.SetActive(gameObject, false);
	}

	public void Set(int id, string breadName, bool isRare, string spriteName)
	{
		this.id = id;
		this.breadName = breadName;
		this.isRare = isRare;
		isKaishued = false;
		isDropped = false;
		sprite.spriteName = spriteName;
		transform.localPosition = defaultPos;
		NGUITools.SetActive(gameObject, true);
	}

	public void Drop()
	{
		isDropped = true;
		AudioController.Play("drop");
		iTween.MoveTo(gameObject, iTween.Hash("position", defaultPos - new Vector3(0f, dropHeight, 0f), "time", dropTime, "islocal", true,
			"easetype", iTween.EaseType.easeInQuad, "oncomplete", "OnLanded", "oncompletetarget", gameObject));
	}

	void OnLanded()
	{
		StartCoroutine(Land());
	}

	/// <summary>
	/// A rare's reveal stops the game (timeScale 0). A bread that lands meanwhile waits for it to
	/// close, so that each bread reaches the basket in its turn.
	/// </summary>
	private IEnumerator Land()
	{
		while (Time.timeScale == 0f)
		{
			yield return null;
		}
		trigger.Kaishu(this);
	}
}
