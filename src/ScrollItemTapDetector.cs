/*
 * Tells a tap from a drag on a scroll item: a release with no drag since the press reports a tap,
 * and a release after a drag tells the ScrollPageManager that the drag ended.
 */
using UnityEngine;

public class ScrollItemTapDetector : MonoBehaviour {
	
	private bool isDragged = false;
	public ScrollPageManager scrollManager;
	private float prev;
	private float idou;
	private bool isDragging;
	public bool isButton = true;
	
	void Start () {
		scrollManager = this.gameObject.GetComponentInParent<ScrollPageManager>();
	}
	
	void OnPress(bool isDown){
		Debug.Log("onPress " + isDown);
		if(isDown){
			prev = 0.0f;
			isDragged = false;
			isDragging = false;
		}else{
			
			Debug.Log("idou==" + idou.ToString("F5") );
			if(isDragged == false){
				Debug.Log("onPress not drag");
				if(isButton){
					// The object's name must parse as an integer, which becomes the item id;
					// int.Parse throws otherwise.
					scrollManager.OnTappedItem( int.Parse( gameObject.name) );
				}
			}else{
				scrollManager.OnDragScrollView(false);
			}
			
		}
	}
	
	void OnDrag( Vector2 delta ){
		
		if(isDragged == false){
			isDragged = true;
			scrollManager.OnDragScrollView(true);
		}
	}
}
