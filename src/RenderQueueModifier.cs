/*
 * Keeps the renderers under this object drawn just in front of or behind an NGUI widget. It sets
 * their material render queue to the widget's draw-call queue plus 1 for FRONT or minus 1 for
 * BACK. FixedUpdate repeats this every physics step, and InvokeModify does it on demand.
 */
using UnityEngine;

public class RenderQueueModifier : MonoBehaviour {

	public enum RenderType{
		FRONT,
		BACK
	}
	
	public UIWidget m_target;
	public RenderType m_type;
	Renderer[] _renderers;
	/// <summary>
	/// Last queue written; materials are updated only when the computed queue changes, e.g. a draw
	/// call at 3000 with FRONT writes 3001 once.
	/// </summary>
	int _lastQueue;

	void Start () {
		_renderers = this.GetComponentsInChildren<Renderer>();
	}
	
	public void InvokeModify(){
		int drawCall = m_target.drawCall.renderQueue;
		drawCall += m_type == RenderType.FRONT ? 1 : -1;
		if(_lastQueue != drawCall){
			_lastQueue = drawCall;
			foreach(Renderer renderer in _renderers){
				renderer.material.renderQueue = _lastQueue;
			}
		}
	}
	
	public void InvokeModify( UIWidget target, RenderType type ){
		this.m_target = target;
		this.m_type = type;
		int drawCall = this.m_target.drawCall.renderQueue;
		drawCall += this.m_type == RenderType.FRONT ? 1 : -1;
		if(_lastQueue != drawCall){
			_lastQueue = drawCall;
			foreach(Renderer renderer in _renderers){
				renderer.material.renderQueue = _lastQueue;
			}
		}
	}
	
	void FixedUpdate () {
		if(m_target == null || m_target.drawCall == null)
			return;
		
		int drawCall = m_target.drawCall.renderQueue;
		drawCall += m_type == RenderType.FRONT ? 1 : -1;
		if(_lastQueue != drawCall){
			_lastQueue = drawCall;
			foreach(Renderer renderer in _renderers){
				renderer.material.renderQueue = _lastQueue;
			}
		}
	}
}
