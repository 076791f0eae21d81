/*
 * Plays its animation on the first Activate only, and sends Dead to any Steve-tagged object it
 * hits.
 */
using UnityEngine;

public class Hammer : MonoBehaviour {

	private bool used = false;

	void Activate () {

		if(!used)
		{
			used = true;
			animation.Play();
		}

	}

	void OnCollisionEnter(Collision other){
		if(other.collider.gameObject.tag == "Steve")
			other.collider.gameObject.BroadcastMessage("Dead");
	}

}
