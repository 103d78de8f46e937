/*
 * Plays a named animation clip on this object's legacy Animation component; Main is empty.
 */
using UnityEngine;
public class ninja : MonoBehaviour
{
	public void PlayAnimationClip (string anim)
	{
		animation.Play (anim);
	}
	public void Main ()
	{
	}
}
