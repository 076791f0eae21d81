/*
 * Awake finds pelvis as the first child's first child before Start pushes it with an explosion
 * force.
 */
using UnityEngine;

public class RagdollSteve : MonoBehaviour {
	public GameObject pelvis;

	// Use this for initialization
	void Awake () {
		pelvis = transform.GetChild(0).transform.GetChild(0).gameObject;
	}
	
	void Start () {
		pelvis.rigidbody.AddExplosionForce(4000f,transform.position, 2f);
	}
}
