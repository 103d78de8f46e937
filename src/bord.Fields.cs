using UnityEngine;
public partial class bord : MonoBehaviour
{
	/// <summary>
	/// 1 pins the object to the camera's bottom-left, 2 to its bottom-right.
	/// </summary>
	public int type;
	private Camera cam;
}
