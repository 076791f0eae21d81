/*
 * Tracks an object tagged Steve that stays in contact and sends it Dead on Activate.
 */
using UnityEngine;

public class Seesaw : MonoBehaviour
{
	private bool steveIsOnMe=false;
	GameObject objectOnMe = null;
	
	void OnCollisionStay(Collision other)
	{
		if(other.collider.gameObject.tag == "Steve")
		{
			objectOnMe = other.collider.gameObject;
			steveIsOnMe=true;
		}
	}
	
	void OnCollisionExit(Collision other)
	{
		// Only the stored object clears the flag, so other objects leaving change nothing.
		if(other.collider.gameObject == objectOnMe)
		{
			objectOnMe = null;
			steveIsOnMe=false;
		}
	}
	
	void Update()
	{
		Debug.Log (steveIsOnMe);
	}
	
	void Activate()
	{
		if(steveIsOnMe == true)
		{
			objectOnMe.BroadcastMessage("Dead");
		}
	}
}
