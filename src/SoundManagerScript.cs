/*
 * Plays five sounds through one shared instance stored in Awake. Each play is skipped while
 * AppSettings.IsSoundEnabled is false, and UnMute sets that flag back to true.
 */
using UnityEngine;

public class SoundManagerScript : MonoBehaviour
{
	public AudioSource crowd, crowdAction, buttonClick, trumpet, whistle;

	private static SoundManagerScript instance;

	void Awake ()
	{
		instance = this;
	}

	public static SoundManagerScript GetInstance ()
	{
		return instance;
	}

	public void PlayCrowd ()
	{
		Play (crowd);
	}

	public void PlayCrowdAction ()
	{
		Play (crowdAction);
	}

	public void PlayButtonClick ()
	{
		Play (buttonClick);
	}

	public void PlayTrumpet ()
	{
		Play (trumpet);
	}

	public void PlayWhistle ()
	{
		Play (whistle);
	}

	public void UnMute ()
	{
		AppSettings.IsSoundEnabled = true;
	}

	void Play (AudioSource source)
	{
		if (AppSettings.IsSoundEnabled) {
			source.Play ();
		}
	}
}
