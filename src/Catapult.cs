/*
 * Runs a launch-and-reset cycle for a catapult animation while the game is PLAYING. Activate goes
 * through Use to Fire, which plays Launch; Update then counts down until Reset plays and firing is
 * allowed again. Clip speeds freeze while not playing and are restored once on resume.
 */
using UnityEngine;

public class Catapult : MonoBehaviour {
	private enum State{FIRE, RESET};

	private State state;
	private float closeTime;
	/// <summary>
	/// Cleared by every pause, so Update restores clip speeds only on the first playing frame after
	/// it.
	/// </summary>
	private bool resumed = false;
	
	public Animation anim;
	public Rigidbody ball;

	// Use this for initialization
	void Start () {
		closeTime = 0.8f;
		state=State.RESET;
	}
	
	// Update is called once per frame
	void Update () {
		if(state==State.FIRE)
			Reset();

		if(GameManager.state != GameManager.State.PLAYING)
		{
			PauseAnimations();
		}
		else if(GameManager.state == GameManager.State.PLAYING && resumed == false)
		{
			ResumeAnimations();
			resumed = true;
		}
	}

	public void Activate(){
		if(GameManager.state == GameManager.State.PLAYING)
			Use ();
	}
	
	void Fire(){
		anim.Play("Launch");
		state = State.FIRE;
	}
	
	void Reset(){
		if(state==State.FIRE && GameManager.state == GameManager.State.PLAYING)
			closeTime-=1*Time.deltaTime;

		// The 0.8 second countdown stops during pauses; at 60 fps it ends after about 48 frames.
		if(closeTime <=0){
			closeTime = 0.8f;
			anim.Play("Reset");
			state = State.RESET;
		}
	}
	
	void Use(){
		if(state==State.RESET){
			Fire();
		}
	}
	void PauseAnimations()
	{
		//PAUSE
		if(anim.IsPlaying("Launch"))
		{
			anim["Launch"].speed = 0f;
		}
		if(anim.IsPlaying("Reset"))
		{
			anim["Reset"].speed = 0f;
		}
		resumed = false;
	}
	void ResumeAnimations()
	{
	//RESUME
		if(anim.IsPlaying("Launch"))
		{
			anim["Launch"].speed = 1f;
		}
		if(anim.IsPlaying("Reset"))
		{
			anim["Reset"].speed = 1f;
		}
	}
}
