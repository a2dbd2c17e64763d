// Stand-in for the AudioController sound library: there is no sound device here, so it prints the name.
using UnityEngine;

public static class AudioController {
	public static void Play(string audioID){
		Debug.Log("Sound: " + audioID);
	}

	public static void Play(string audioID, Transform parentObj){
		Play(audioID);
	}
}
