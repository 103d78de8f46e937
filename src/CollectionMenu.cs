/*
 * Shows a paged book of characters, driven by unlock flags loaded from saved data. Show activates
 * the object and calls InitData. InitData counts the unlocked flags page by page and calls
 * SetPageContent for each page. SetPageContent calls SetTittle and SetSprite for each character
 * index, and both of those turn the flat index into a page and a slot. The saved array must have
 * at least pageContent.Length * pageContentNum entries.
 */
using UnityEngine;

public class CollectionMenu : MonoBehaviour
{
	public GameManager manager;
	public PopUpMenu popup;
	
	/// <summary>
	/// Number of characters per page; a flat index maps to page index / 6 and slot index - page *
	/// 6.
	/// </summary>
	public static int pageContentNum = 6;
	
	
	
	/// <summary>
	/// num is the flat character index, passed unchanged to the description popup.
	/// </summary>
	public void OnTapItem(int num)
	{
		Debug.Log("ColletionMenu OnTAp");	
		popup.ShowPopUp(PopUpType.chara_desc, num);
	}
	
	public bool[] charaUnlockedFlags;
	
	private int pageNum;
	
	/// <summary>
	/// Opens the book, rebuilt from the saved unlock flags.
	/// </summary>
	public void Show ()
	{
		NGUITools.SetActive (gameObject, true);
		InitData ();
	}
	
	public void Hide ()
	{
		NGUITools.SetActive (gameObject, false);
	}
	
	public void InitData ()
	{
		 
		
		// The flags are reloaded on every call, so the book always reflects the latest save rather
		// than an earlier load.
		charaUnlockedFlags = ES2.LoadArray<bool> (DataManager.filename + "?tag=charaUnlocked");
		string s = string.Empty;
		foreach (var isUnlocked in charaUnlockedFlags) {
			s = s + " " + isUnlocked;
		}
		
		Debug.Log(s);
		
		int flagNum =0;
				
		// Only indices covered by pageContent are read, so any flags beyond the last page are
		// ignored.
		for (int i = 0; i < pageContent.Length; i++) {
			for (int j = i * pageContentNum; j < (i + 1) * pageContentNum; j++) {
				if (charaUnlockedFlags [j]) {
					flagNum++;	
				}
			}
			SetPageContent (i);
			
		}
		
		// The float cast avoids integer division; with 3 pages of 6 and 9 unlocked, this gives 9 /
		// 18 = 0.5, shown as "50%".
		float openedRate = (float)flagNum / (pageContentNum * pageContent.Length);
		
		Debug.Log("openedNum"  + flagNum);
		
		percentLabel.text = Mathf.FloorToInt (openedRate * 100) + "%";
		
		// The fill shows the locked share: 0.5 unlocked gives 0.5, and everything unlocked gives
		// 0.
		percentSprite.fillAmount = 1 - openedRate;
		
	}
	
	private void SetTittle (int num, bool isOpened)
	{
		string name = string.Empty;
		
		// A locked character shows a placeholder instead of its localized name.
		if (!isOpened) {
			Debug.Log("SetTirtle" + isOpened);
			name = "?????";	
		} else {
			Debug.Log("SetTirtle" + isOpened);
			
			// The localization key is the manager's header followed by the character index.
			name = Localization.Get(manager.KEY_CHARA_NAME_HEADER + num);
		}
		
		
		// For example, num 14 gives page 2, slot 2.
		int page = num / pageContentNum;
		int slot = num - page * pageContentNum;
		
		Debug.Log("SetTirtle" + name);

		
		pageContent[page].SetTittle(slot,name);
		
	}
	
	private void SetSprite (int num, bool isOpened)
	{
		int page = num / pageContentNum;
		int slot = num - page * pageContentNum;

		pageContent[page].SetCharaSprite(slot,isOpened);	
	}
	
	public ContentAsigner[] pageContent;
   
	
	public UILabel percentLabel;
	public UILabel pageLabel;
	public UISprite percentSprite;
	
	
   
   
	public void SetPageHUD (int page)
	{
		// page is zero-based; with 3 pages, page 0 shows "6/18" and page 2 shows "18/18".
		pageLabel.text = (page + 1) * pageContentNum + "/" + (pageContent.Length * pageContentNum);
	}
	private void SetPageContent (int page)
	{
		// Page 1 covers indices 6 to 11.
		int firstNum = page * pageContentNum;
		for (int i = firstNum; i < firstNum + pageContentNum; i++) {
			SetTittle (i, charaUnlockedFlags [i]);
			SetSprite (i, charaUnlockedFlags [i]);
		}
	}
	
	
	
	
}
