/*
 * Keeps this object's audio source playing only while GameManager.state is PLAYING, pauses it in
 * PAUSED, and plays numbered one-shot effects from sfxs.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
	public AudioClip[] sfxs = new AudioClip[5];

	void Update () 
	{
		if (GameManager.state == GameManager.State.PAUSED)
		{
            if (audio.isPlaying)
            {
			    audio.Pause();
            }
		}
		else if (GameManager.state == GameManager.State.PLAYING && !audio.isPlaying)
		{
			audio.Play();
		}
	}

	public void SFX(int sfxToPlay)
	{
		// Numbers 1 to 5 pick sfxs[0] to sfxs[4], so SFX(3) plays sfxs[2]; any other number plays
		// nothing.
		switch (sfxToPlay)
		{
			case 1:
			audio.PlayOneShot(sfxs[0]);
			break;

			case 2:
			audio.PlayOneShot(sfxs[1]);
			break;

			case 3:
			audio.PlayOneShot(sfxs[2]);
			break;

			case 4:
			audio.PlayOneShot(sfxs[3]);
			break;

			case 5:
			audio.PlayOneShot(sfxs[4]);
			break;
		}
	}
}
