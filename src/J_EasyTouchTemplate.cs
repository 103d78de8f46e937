/*
 * Component holding only an empty Main method, so attaching it changes nothing.
 */
using UnityEngine;

public class J_EasyTouchTemplate : MonoBehaviour {

	public void Main () {
	}
}
