using UnityEngine;

/// <summary>
/// Turns the light rays behind the rare bread. It turns in real time, because the game is paused
/// while the rare is shown.
/// </summary>
public class KeepRotate : MonoBehaviour
{
	public float speed = 30f;
	private bool isRotating;

	public void Init()
	{
		isRotating = false;
		transform.localEulerAngles = Vector3.zero;
	}

	public void Rotate()
	{
		isRotating = true;
	}

	void Update()
	{
		if (isRotating)
		{
			transform.localEulerAngles = transform.localEulerAngles + new Vector3(0f, 0f, speed * Time.unscaledDeltaTime);
		}
	}
}
