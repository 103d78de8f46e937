/*
 * Shows the linked button when this renderer becomes visible.
 */
using UnityEngine;

public class OnVisible : MonoBehaviour 
{
	public AnimatedButton button;

	void OnBecameVisible( )
	{
		Debug.Log("OnVisible");
		button.Show();	   
	}
}
