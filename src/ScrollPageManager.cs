/*
 * Manages a paged scroll view whose pageTranses, pageNames and pageIndicator entries match by
 * index. OnNext and OnPrev ask center to centre a neighbouring page, but pageNum changes only when
 * SetCurrentPage reads the closest child's name from centerOn and looks it up in pageNames. The
 * indicator, arrow buttons and collection HUD then follow that index. Navigation and drag handling
 * act only for the COLLECTION and ITEM menus.
 */
using UnityEngine;

public class ScrollPageManager : MonoBehaviour
{
	public ScrollMenu menuName;
	
	public Transform[] pageTranses;
	public UICenterOnChild center;
	
	public GameObject nextButton;
	public GameObject prevButton;
	
	public string[] pageNames;
	private int pageNum = 0;
	private string currentPageName;
	
	public UICenterOnChild centerOn;
	
	public string indicator_indicate;
	public string indicator_normal;
	public UISprite[] pageIndicator;
	
	public CollectionMenu collection;
	/// <summary>
	/// Hides both arrows while a drag is under way and recomputes them from pageNum when it ends.
	/// </summary>
	public void OnDragScrollView( bool isPress ){
		if(menuName == ScrollMenu.COLLECTION || menuName == ScrollMenu.ITEM){
			if(isPress){
				if(prevButton.activeSelf==true){
					NGUITools.SetActive(prevButton,false);
				}
				if(nextButton.activeSelf==true){
					NGUITools.SetActive(nextButton,false);	
				}				
			}else{
				CheckButton();
			}			
		}
	}
	
	private void CheckButton(){
		
		// The last-page test comes first, so with a single page next is hidden and prev is not shown.
		if(pageNum == pageTranses.Length-1){
			NGUITools.SetActive(nextButton,false);
			
			if(prevButton.activeSelf==false && pageNum > 0){
				NGUITools.SetActive(prevButton,true);
			}
		}else if(pageNum == 0){
			NGUITools.SetActive(prevButton,false);
			
			if(nextButton.activeSelf==false){
				NGUITools.SetActive(nextButton,true);
			}
		}else{
			
			if(prevButton.activeSelf==false){
				NGUITools.SetActive(prevButton,true);
			}
			if(nextButton.activeSelf==false){
				NGUITools.SetActive(nextButton,true);	
			}
		}		
	}
	
	public void OnNext(){
		if(menuName == ScrollMenu.COLLECTION || menuName == ScrollMenu.ITEM){
			// Relies on the pageNum set by the last SetCurrentPage; on the last page this does
			// nothing.
			if(pageNum+1 >= pageTranses.Length){
			return;
			}		
			center.CenterOn( pageTranses[pageNum+1] );	
		}		
	}
	
	public void OnPrev(){
		if(menuName == ScrollMenu.COLLECTION || menuName == ScrollMenu.ITEM){
			if(pageNum-1 < 0){
				return;
			}
			center.CenterOn(pageTranses[pageNum-1]);
		}
	}
	
	void Start(){
		pageNum = 0;
		currentPageName = pageNames[0];
		Indicate(0);
	}
	
	void Update(){
	}
	
	public void SetCurrentPage(){
		CheckCenter( centerOn.currentClosest );
	}
	
	/// <summary>
	/// Linear search by name: with pageNames {a, b, c}, the name b gives pageNum 1.
	/// </summary>
	private void CheckCenter( string name ){
		pageNum = 0;
		foreach( string pageName in pageNames ){
			if( name.Equals( pageName )  ){
				break;				
			}
			pageNum++;
		}
		
		//赤丸のインディケータ
		Indicate(pageNum );
		
		//checkButton
		if(menuName == ScrollMenu.ITEM){
			CheckButton();
		}else if(menuName == ScrollMenu.COLLECTION){
			
			CheckButton();
			
			collection.SetPageHUD(pageNum);
		}
	}
	
	private void Indicate(int page){
		foreach( UISprite indi in pageIndicator ){
			indi.spriteName = indicator_normal;
		}
		// Every indicator is reset first, so only the current page's is highlighted.
		pageIndicator[page].spriteName = indicator_indicate;
	}
	
	public void OnTappedItem(int itemID){
		Debug.Log("OnTapped" + itemID);
		// Item names are 1-based, so object 5 becomes index 4 for the collection; taps in the ITEM
		// menu are ignored.
		itemID--;
		switch( menuName ){
		
		case ScrollMenu.COLLECTION:
			
			collection.OnTapItem( itemID );
			break;
		case ScrollMenu.ITEM:
			break;				
		}
	}
}
