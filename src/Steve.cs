/*
 * Drives one walker through a state machine. It walks forward while a ray finds Ground-layer
 * colliders below, falls when none are found, and returns to walking after the Landing clip. Dead
 * and Explode lower GameManager.goal and mark it DEAD, so the next Update destroys it.
 */
using UnityEngine;
using System.Collections;

public class Steve : MonoBehaviour {

	public enum State{IDLE, WALKING, FALLING, DEAD, PAUSED, UNPAUSE, LANDING};
	public float speed = 5.0f;
	
	public GameObject gCheckStart;
	public GameObject gCheckEnd;
	public GameObject ragdoll;
	public GameObject explodeRagdoll;
	public Animation anim;
	public GameObject audioManager;
	public Steve.State state;
	
	private Vector3 offset = Vector3.zero;
	private float distToGround = 2.8f;
	
	void Start ()
	{
		audioManager = GameObject.FindGameObjectWithTag("Audio");
	}

	bool Raycasting ()
	{
		// The ray starts 0.3 left or right in world x, depending on whether yaw is below or above
		// 91 degrees; exactly 91 keeps the last offset.
		if (gameObject.transform.eulerAngles.y < 91)
		{
			offset.x = -0.3f;
		}
		else if (gameObject.transform.eulerAngles.y > 91)
		{
			offset.x = 0.3f;
		}
		
		Ray ray = new Ray(gameObject.collider.bounds.center + offset, -Vector3.up);
		
		Debug.DrawRay(ray.origin, ray.direction);
		RaycastHit hit;
		// Returns true only when a Ground-layer collider lies within 2.8 units straight below that
		// start point.
		return Physics.Raycast(ray, out hit, distToGround, 1 << LayerMask.NameToLayer("Ground"));
	}
	
	public void Dead (){
		GameManager.goal--;
		Instantiate(ragdoll, transform.position, transform.rotation);
		state = State.DEAD;
	}

	public void Explode (){
		GameManager.goal--;
		Instantiate(explodeRagdoll, transform.position, transform.rotation);
		state = State.DEAD;
	}

	IEnumerator Landing(){
		yield return new WaitForSeconds(anim["Landing"].length);
		state = State.WALKING;
	}
	
	void CheckIfPaused()
	{
		if (GameManager.state == GameManager.State.PAUSED)
		{
			state = State.PAUSED;
		}
		else if (GameManager.state == GameManager.State.UNPAUSED)
		{
			state = State.UNPAUSE;
		}
	}
	
	void Update () 
	{
		// This runs before the switch, so a PAUSED game overrides any state, even DEAD or FALLING.
		// While UNPAUSED lasts, each frame goes UNPAUSE then WALKING without moving.
		CheckIfPaused();
		switch (state)
		{
		case State.IDLE:
			anim.Play("Idle");
			break;
		case State.WALKING:
			if (GameManager.state == GameManager.State.LOSE)
			{
				state = State.IDLE;
			}
			if(Raycasting())
			{
				anim.Blend("Run");
				transform.Translate(Vector3.forward * speed * Time.deltaTime);
			}
			// This second check runs after the move, so stepping off an edge starts the fall in
			// the same frame.
			if(!Raycasting())
			{
				anim.Play("Falling");
				state = State.FALLING;
			}
			break;
		case State.FALLING :
			if(Raycasting())
			{
				anim.Play("Landing");
				StartCoroutine(Landing());
				state = State.LANDING;
				
			}
			break;
		case State.DEAD :
			if (audioManager != null)
			{
				audioManager.SendMessage("SFX", 2);
			}
			Destroy(gameObject);
			break;

		case State.PAUSED :
			if (anim.IsPlaying("Run"))
			{
				anim["Run"].speed = 0;
			}
			else if (anim.IsPlaying("Landing"))
			{
				anim["Landing"].speed = 0;
			}
			else 
			{
				anim.Stop();
			}
			rigidbody.Sleep();
			break;
		case State.UNPAUSE :
			if (anim.IsPlaying("Run"))
			{
				anim["Run"].speed = 1;
			}
			else if (anim.IsPlaying("Landing"))
			{
				anim["Landing"].speed = 1;
			}
			rigidbody.WakeUp();
			state = State.WALKING;
			break;
		}
	}
}
