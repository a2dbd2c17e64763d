using UnityEngine;

public class LogoManager : MonoBehaviour 
{
	public AudioSource myAudio;
	public AudioClip logoSound;	
	
	public string nextLevelName;
	public float fallbacktimer ;

	// Use this for initialization
	void Start () 
	{		
		// Fallback of 4 seconds, set here so the inspector value is ignored.
		fallbacktimer = 4;
		
		myAudio.clip = logoSound;
		myAudio.Play();
	}
	
	// Update is called once per frame
	void Update () 
	{
		fallbacktimer -= Time.deltaTime;
		
		// Leaves when the sound ends or the timer runs out, so a missing or silent clip cannot
		// stall the logo scene.
		if (!myAudio.isPlaying || fallbacktimer <= 0)
		{
			Application.LoadLevel(nextLevelName);
		}
	}
}
