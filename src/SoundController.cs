/*
 * Plays named effect clips over two sources and controls a background source. PlaySoundFromName
 * finds the name in ClipsName and plays the clip at the same index in Clips, so both arrays must
 * stay aligned. An unknown name gives index -1.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
	public static SoundController instance;
	public AudioClip[] Clips;
	public AudioSource[] audioSources;
	public AudioSource BG;
	
	public string[] ClipsName;
	public AudioListener listener;
    private void OnEnable()
    {
        instance = this;
		BG.Play();
	}
    private void Start()
	{
		

	}

	public void PlaySoundFromName(string Name)
	{
		SwitchSources(Clips[System.Array.IndexOf(ClipsName, Name)]);
	}

	public void SwitchSources(AudioClip clip)
	{
		// If the first source is busy, the clip goes to the second, whether or not that one is
		// playing too.
		if (audioSources[0].isPlaying)
		{
			audioSources[1].PlayOneShot(clip);
		}
		else
		{
			audioSources[0].PlayOneShot(clip);
		}
	}

	public void resetSounds()
	{
		BG.enabled = true;
	}
	public void MuteSounds()
	{
		BG.Pause();
	}
	public void ResumeSounds()
	{
		BG.Play();
	}
}
