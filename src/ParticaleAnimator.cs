using UnityEngine;

public class ParticaleAnimator : MonoBehaviour
{
	public ParticleSystem particle;

	/// <summary>
	/// true plays the particles, false stops them.
	/// </summary>
	public void Invoke(bool isPlay)
	{
		if (isPlay)
		{
			particle.Play();
		}
		else
		{
			particle.Stop();
		}
	}
}
