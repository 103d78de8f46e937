/*
 * Empty component whose public Main method does nothing, so it adds no behaviour.
 */
using UnityEngine;

public class J_EasyButtonTemplate : MonoBehaviour {

	public void Main () {
	
	}
}
