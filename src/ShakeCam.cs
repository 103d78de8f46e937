using UnityEngine;

/// <summary>
/// Shakes the camera for shakeTime seconds around its resting place. It runs in real time, since
/// the game is paused during the rare reveal that shakes it.
/// </summary>
public class ShakeCam : MonoBehaviour
{
	public float shakeTime = 0.5f;
	public float shakeAmount = 0.1f;

	private float remaining;
	private Vector3 defaultPos;

	public void Shake()
	{
		if (remaining <= 0)
		{
			defaultPos = transform.localPosition;
		}
		remaining = shakeTime;
	}

	void Update()
	{
		if (remaining <= 0)
		{
			return;
		}
		remaining -= Time.unscaledDeltaTime;
		if (remaining > 0)
		{
			transform.localPosition = defaultPos + new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), 0f);
		}
		else
		{
			transform.localPosition = defaultPos;
		}
	}
}
