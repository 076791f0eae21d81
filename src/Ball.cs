/*
 * Freezes the ball's rigidbody whenever the game is not PLAYING and restores its saved velocity on
 * resume. Hitting a Steve- or Ground-tagged object blows it up a moment later, with an explosion
 * object and effects 3 and 5.
 */
using UnityEngine;
using System.Collections;

public class Ball : MonoBehaviour {
	public GameObject audioManager;
	public GameObject explosion;
	private Vector3 vel;
	private bool assignedOldvel;
	void OnCollisionEnter(Collision other)
	{
		if(other.collider.gameObject.tag == "Steve")
		{
			other.collider.gameObject.BroadcastMessage("Explode");
			StartCoroutine(DelayExplosion());
		}
		else if (other.collider.gameObject.tag == "Ground")
		{
			StartCoroutine(DelayExplosion());
		}
	}

	void Update ()
	{
		if (GameManager.state != GameManager.State.PLAYING)
		{
			// The velocity is saved only on the first non-PLAYING frame, so the sleeping frames
			// after it cannot overwrite the value restored on resume.
			if (!assignedOldvel)
			{
				assignedOldvel = true;
				vel = rigidbody.velocity;
			}
			rigidbody.Sleep();
		}
		else if (GameManager.state == GameManager.State.PLAYING)
		{
			if (rigidbody.IsSleeping())
			{
				rigidbody.WakeUp();
			}
			if (assignedOldvel)
			{
				assignedOldvel = false;
				rigidbody.velocity = vel;
			}
		}
		Debug.Log(rigidbody.velocity + "Vel" + vel);
	}

	IEnumerator DelayExplosion()
	{
		yield return new WaitForSeconds(0.01f);
		Instantiate(explosion, transform.position, transform.rotation);
		audioManager.SendMessage("SFX",3);
		audioManager.SendMessage("SFX",5);
		Destroy(gameObject);
	}
}
