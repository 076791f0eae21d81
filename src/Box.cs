/*
 * Sleeps the box's rigidbody while the game is not PLAYING; on hitting a Trap-tagged object it
 * calls that object's Activate and destroys itself 1.5 seconds later.
 */
using UnityEngine;

public class Box : MonoBehaviour {
	
	void OnCollisionEnter (Collision other)
	{
		if (other.collider.gameObject.tag == "Trap")
		{
			other.collider.gameObject.SendMessage("Activate");
			Destroy(gameObject,1.5f);
		}
	}

	void Update ()
	{
		if (GameManager.state != GameManager.State.PLAYING)
		{
			rigidbody.Sleep();
		}
		else if (GameManager.state == GameManager.State.PLAYING)
		{
			if (rigidbody.IsSleeping())
			{
				rigidbody.WakeUp();
			}
		}
	}
}
