/*
 * A trigger volume that sends Dead to any entering object tagged Steve.
 */
using UnityEngine;

public class DeathZone : MonoBehaviour {

	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "Steve")
			other.gameObject.BroadcastMessage("Dead");
	}
}
