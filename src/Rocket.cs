/*
 * Moves along its local x axis at 20 units per second while PLAYING and blows up on any collision.
 * It spawns explosion and plays effects 3 and 5 when an Audio-tagged object was found.
 */
using UnityEngine;
using System.Collections;

public class Rocket : MonoBehaviour {

	public GameObject explosion;
	public GameObject audioManager;

	private float speed = 20.0f;

	void Start ()
	{
		audioManager = GameObject.FindGameObjectWithTag("Audio");
	}

	public void RocketMovement()
	{
		transform.Translate(Vector3.right * speed	* Time.deltaTime);
	}
	
	void OnCollisionEnter(Collision other)
	{
		// Every collision blows the rocket up; a Steve-tagged target also has Explode broadcast to
		// it and its children.
		if(other.collider.gameObject.tag == "Steve")
		{
			other.collider.gameObject.BroadcastMessage("Explode");
			StartCoroutine(BlowUp());
		}
		else	
		{
			StartCoroutine(BlowUp());
		}
	}

	IEnumerator BlowUp()
	{
		yield return new WaitForSeconds(0.01f);
		Instantiate(explosion, transform.position, transform.rotation);
		if (audioManager != null)
		{
			audioManager.SendMessage("SFX",3);
			audioManager.SendMessage("SFX",5);
		}
		Destroy(gameObject);
	}

	void Update ()
	{
		if (GameManager.state == GameManager.State.PLAYING)
		{
			RocketMovement();
		}
	}
}
