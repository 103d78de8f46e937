/*
 * On start, finds the main-tagged camera and moves this object to a bottom screen corner chosen by
 * type.
 */
using UnityEngine;
public partial class bord : MonoBehaviour
{
	
	public void Start ()
	{
		cam = GameObject.FindGameObjectWithTag ("MainCamera").camera;
		// Type 1 takes bottom-left, type 2 bottom-right, eight units in front; other values keep
		// position.
		if (type == 1)
			this.transform.position = cam.ScreenToWorldPoint (new Vector3 (0, 0, 8));
		else if (type == 2)
			this.transform.position = cam.ScreenToWorldPoint (new Vector3 (Screen.width, 0, 8));
	}
	public void Main ()
	{
	}
}
