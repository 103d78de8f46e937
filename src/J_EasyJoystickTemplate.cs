/*
 * Empty component with a public Main method that has no body and no effect.
 */
using UnityEngine;

public class J_EasyJoystickTemplate : MonoBehaviour {

	public void Main () {
	
	}
}
