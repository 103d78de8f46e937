/*
 * Draggable item that, only while the manager is in shukaku mode, reports its accumulated drag
 * distance to the manager; on release it snaps back to defaultPos.
 */
using UnityEngine;

public class MyDragDropItem : UIDragDropItem{
	
	public UITexture sprite;
	public GameManager manager;
	public float moveAmount;
	public Vector3 defaultPos;
	
	protected override void OnDragDropMove(Vector3 delta){
		OnMove(delta);
		base.OnDragDropMove(delta);
	}
	
	void OnMove(Vector3 delta){
		if(manager.isShukakuMode == false){
			// Outside shukaku mode the first drag step turns the collider off, and only
			// EnableCollider turns it back on.
			this.gameObject.collider.enabled = false;
			return ;	
		}
		// Adds Manhattan distance: a delta of (3, -4) adds 7; moveAmount is never reset in this
		// class.
		moveAmount += Mathf.Abs(delta.x);
		moveAmount += Mathf.Abs(delta.y);
		manager.OnMoveBreadContainer(moveAmount);
	}
	
	public void EnableCollider(bool isOn){
		sprite.color = Color.white;
		gameObject.collider.enabled = isOn;
	}
		
	protected override void OnDragDropRelease(GameObject surface){
		transform.localPosition = defaultPos;
		base.OnDragDropRelease(surface);
	}
}
