/*
 * A per-frame state machine moves the character: it runs sideways, falls under gravity once off
 * the ground, plays a landing clip, then runs again, and it freezes or resumes its animation with
 * the global pause state. Dead and Explode lower the shared GameManager goal, spawn a gib prefab
 * and set DEAD, so the next Update plays a sound and destroys the object.
 */
using UnityEngine;
using System.Collections;

public class CharcontrollerSteve : MonoBehaviour {

	public float speed = 5.0F; 
	public float gravity = 20.0F;
	//For unparenting the checkpoints
	public GameObject gCheckStart;
	public GameObject gCheckEnd;
	//Character Gibs
	public GameObject ragdoll;
	public GameObject explodeRagdoll;
	
	/// <summary>
	/// Downward speed built up while FALLING, reset to zero on each WALKING frame.
	/// </summary>
	private float vSpeed;
	private Vector3 vel = Vector3.down;

	//Components for animation
	public Animation anim;
	public GameObject audioManager;

	public CharacterController charController;
	
	//To manage states
	public State state;
	public enum State{
		IDLE,
		WALKING,
		FALLING,
		DEAD,
		PAUSED,
		UNPAUSE,
		LANDING
	};

	void Start(){
		audioManager = GameObject.FindGameObjectWithTag("Audio");
	}
	
	//The Ded
	public void Dead(){
		GameManager.goal--;
		
		Instantiate(ragdoll, transform.position, transform.rotation);
		state = State.DEAD;
	}
	//Plasma Gun engg
	public void Explode(){
		GameManager.goal--;
		
		Instantiate(explodeRagdoll, transform.position, transform.rotation);
		state = State.DEAD;
	}

	//Landing Coroutine
	IEnumerator Landing(){
		// Waits the Landing clip's length; meanwhile state stays LANDING, which Update has no case
		// for, so the character holds still.
		yield return new WaitForSeconds(anim.animation["Landing"].length);
		
		state = State.WALKING;
	}

	void CheckIfPaused(){
		if(GameManager.state == GameManager.State.PAUSED){
			state = State.PAUSED;
		}
		else if(GameManager.state == GameManager.State.UNPAUSED){
			state = State.UNPAUSE;
		}
	}

	void Update() {
		// Runs before the switch, so while GameManager stays PAUSED or UNPAUSED it overrides the
		// local state every frame.
		CheckIfPaused();
		switch(state){
		case State.IDLE:
			anim.Play("Idle");
			break;
		case State.WALKING:
			if(GameManager.state == GameManager.State.LOSE){
				state = State.IDLE;
			}
		
			vSpeed = 0.0F;
			anim.Blend("Run");
			transform.Translate(-Vector3.right * speed * Time.deltaTime);
			
			
				if(!charController.isGrounded){
					anim.Play("Falling");
					state = State.FALLING;
				}
			break;
		case State.FALLING:
		
			// With gravity 20 at 50 frames per second, vSpeed drops by 0.4 each frame.
			vSpeed -= gravity * Time.deltaTime;
			vel.y = vSpeed;
			charController.Move(vel * Time.deltaTime);
			
			
				if (charController.isGrounded){
					//Animation
					anim.Play("Landing");
					StartCoroutine(Landing());
					state = State.LANDING;
				}
			break;
		case State.DEAD:
			audioManager.SendMessage("SFX", 2);
			Destroy(this.gameObject);
			break;
		case State.PAUSED:
			//hacky
			if(anim.IsPlaying("Run")){
				anim["Run"].speed = 0.0F;	
			}else if(anim.IsPlaying("Landing")){
				anim["Landing"].speed = 0.0F;
			}else{
				anim.Stop();
			}
			rigidbody.Sleep();
			break;
		case State.UNPAUSE:
			//hacky again
			if(anim.IsPlaying("Run")){
				anim["Run"].speed = 1.0F;	
			}else if(anim.IsPlaying("Landing")){
				anim["Landing"].speed = 1.0F;
			}
			rigidbody.WakeUp();
			// Always resumes as WALKING, whatever state was held before the pause.
			state = State.WALKING;
			break;
		}
	}
}
