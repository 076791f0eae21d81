/*
 * Opens a trap door on Activate while the game is PLAYING, and Update closes it again after a
 * countdown that only runs during play. After it closes it can be opened again. Open and Close
 * clip speeds are frozen whenever the game is not playing and restored once on the first playing
 * frame.
 */
using UnityEngine;

public class TrapDoor : MonoBehaviour {
	private enum State{OPEN, CLOSED, PAUSED};
	
	private State state;
	/// <summary>
	/// Seconds the door stays open, reset to 3 each time it closes.
	/// </summary>
	private float closeTime = 3f;
	private bool resumed = false;
	
	public Animation anim;
	
	// Use this for initialization
	void Start () {
		state = State.CLOSED;
	}
	
	// Update is called once per frame
	void Update () {
		if(state == State.OPEN)
			Close();
		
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
	
	public void Activate()
	{
		if(GameManager.state == GameManager.State.PLAYING)
			Use();
	}
	
	void Open()
	{
		anim.Play("Open");
		state = State.OPEN;
	}
	
	void Close()
	{
		if(state == State.OPEN && GameManager.state == GameManager.State.PLAYING)
			closeTime-=1*Time.deltaTime;
		
		if(closeTime <= 0)
		{
			closeTime = 3f;
			anim.Play("Close");
			state=State.CLOSED;
		}
	}
	
	void Use()
	{
		// Activate while the door is open is ignored, so the countdown is not restarted.
		if(state == State.CLOSED)
		{
			Open();
		}
	}
	
	void PauseAnimations()
	{
		//PAUSE
		if(anim.IsPlaying("Open"))
		{
			anim["Open"].speed = 0f;
		}
		if(anim.IsPlaying("Close"))
		{
			anim["Close"].speed = 0f;
		}
		resumed = false;
	}
	void ResumeAnimations()
	{
		//RESUME
		if(anim.IsPlaying("Open"))
		{
			anim["Open"].speed = 1f;
		}
		if(anim.IsPlaying("Close"))
		{
			anim["Close"].speed = 1f;
		}
	}
}
