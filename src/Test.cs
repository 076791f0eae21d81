/*
 * Throws itself downward at start and sends Activate to any Trap-tagged object it hits.
 */
using UnityEngine;

public class Test : MonoBehaviour {
	
	void Start(){
	rigidbody.AddForce (-Vector3.up*1000, ForceMode.Impulse);
	}
	void OnCollisionEnter(Collision other){
		if(other.collider.gameObject.tag == "Trap")
			other.collider.gameObject.SendMessage ("Activate");
	}
}
