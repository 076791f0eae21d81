/*
 * The first trigger entry plays the Pressed animation and sound 1 and broadcasts Activate to the
 * trap; used blocks all later presses.
 */
using UnityEngine;

public class Button : MonoBehaviour {

	public Animation anim;
	public AudioManager audioManager;
	public GameObject trap;
	public bool used;
	void OnTriggerEnter ()
	{
		if (!used)
		{
			anim.Play("Pressed");
			audioManager.SendMessage("SFX",1);
			trap.BroadcastMessage("Activate");
			used = true;
		}
	}
}
