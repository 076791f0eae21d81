using UnityEngine;

public class Lever : MonoBehaviour {
	public GameObject trap;
	public GameObject audioManager;
	public Animation anim;
	private bool used = false;
	void OnMouseDown(){
		//MAKE SURE ITS ALREADY DOWN SO THAT A USER CANT CLICK ON IT FOREVER AND FOREVER CAUSING MAJOR LAG/SPAM
		if(GameManager.state == GameManager.State.PLAYING && used == false)
		{
			anim.Play("Use");
			if(audioManager != null)
			audioManager.SendMessage("SFX", 1);	
			trap.BroadcastMessage("Activate");
			used = true;
		}
	}
	
}
