// Stand-in for the AudioController sound plug-in: there is no sound device here, so it logs what
// would play.
using UnityEngine;

public static class AudioController
{
	public static void Play(string audioID)
	{
		Debug.Log("Sound: " + audioID);
	}

	public static void PlayMusic(string audioID)
	{
		Debug.Log("Music: " + audioID);
	}

	public static void Stop(string audioID)
	{
		Debug.Log("Sound stopped: " + audioID);
	}
}
