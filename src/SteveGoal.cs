/*
 * A Steve-tagged collider entering this trigger loses the game by setting GameManager.state to
 * LOSE.
 */
using UnityEngine;

public class SteveGoal : MonoBehaviour {

	void OnTriggerEnter (Collider other)
	{
		if(other.collider.gameObject.tag == "Steve")
		{
			GameManager.state = GameManager.State.LOSE;
		}
	}
	

}
