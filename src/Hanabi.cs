/*
 * Starts or stops the assigned ParticaleAnimator by calling its Invoke with true or false.
 */
using UnityEngine;

public class Hanabi : MonoBehaviour
{
    public ParticaleAnimator anim;

	public void StartHanabi()
	{
        Debug.Log("StartHanabi()");
        this.anim.Invoke(true);
	}

    public void StopHanabi()
    {
        this.anim.Invoke(false);
    }
}
