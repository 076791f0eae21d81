/*
 * Runs each level through the shared static state. PLAYING advances the timer and shows goal,
 * which Steve lowers; WIN shows the next-level button and saves progress under the Beaten key;
 * LOSE and PAUSED show a message. Start resets state and goal because statics outlive scene loads.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour {

	public enum State{PLAYING, WIN, LOSE, PAUSED, UNPAUSED};

	public TextMesh timer;
	public TextMesh Goal;
	public TextMesh message;
	public TextMesh nextLevel;
	public GameObject WinMessage;

	private float min = 0;
	private float secs = 0;

	public static int goal;
	public static State state;
	/// <summary>
	/// secs carries the fraction past 60 into the next minute. For example, min 1 and secs 5.7 show
	/// "Time: 1:05", with a 0 padded in below 10 seconds.
	/// </summary>
	void Timer()
	{
		secs += 1 * Time.deltaTime;
		if (secs >= 60)
		{
			min++;
			secs -= 60;
		}
		
		if (secs < 10)
		{
			if (min < 1)
			{
				timer.text = "Time: 0:0" + Mathf.Floor(secs).ToString();
			}
			else
			{
				timer.text = "Time: " + Mathf.Floor(min).ToString() + ":0" + Mathf.Floor(secs).ToString();
			}
		}
		else if (secs > 9)
		{
			if (min < 1)
			{
				timer.text = "Time: 0:" + Mathf.Floor(secs).ToString();
			}
			else
			{
				timer.text = "Time: " + Mathf.Floor(min).ToString() + ":" + Mathf.Floor(secs).ToString();
			}
		}

	}

	/// <summary>
	/// A scene not listed here keeps goal from the previous scene, because the static field is not
	/// reset.
	/// </summary>
	void SetGoal()
	{
		switch (Application.loadedLevelName)
		{
		case "Level1":
			goal = 1;
			break;
		case "Level2":
			goal = 2;
			break;
		case "Level3":
			goal = 5;
			break;
		case "Level4":
			goal = 13;
			break;
		case "Level5":
			goal = 30;
			break;
		}
	}

	void TrackGoal()
	{
		Goal.text = "Bad guy left: " + goal;

		// The label is written before the switch to WIN, and WIN no longer calls this, so the
		// final count stays on screen.
		if (goal <= 0)
		{	
			state = State.WIN;
		}
	}
	void Start () 
	{
		// Beaten is created at 0 on first run so that the HasKey checks in WIN and the level menu
		// find it.
		if (!PlayerPrefs.HasKey("Beaten"))
		{
			PlayerPrefs.SetInt("Beaten", 0);
		}
		state = State.PLAYING;

		SetGoal();
	}

	IEnumerator DelayUnpause()
	{
		yield return new WaitForSeconds(0.1f);
		state = State.PLAYING;
	}

	void Raycasting()
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit))
		{
			// The hit object's name is used as the scene to load. The WIN branch renames nextLevel
			// to the next scene, for example Level2 while in Level1.
			if (hit.collider.gameObject.tag == "NextLevel")
			{
				Application.LoadLevel(hit.collider.gameObject.name);
			}

		}
	}

	void Update ()
	{	
		if (state == State.PLAYING)
		{
			TrackGoal();
			Timer();
		}
		else if (state == State.WIN)
		{
			if (Input.GetMouseButtonDown(0))
			{
				Raycasting();
			}
			nextLevel.renderer.enabled = true;
			nextLevel.text = "NextLevel";
			nextLevel.GetComponent<BoxCollider>().enabled = true;
			message.renderer.enabled = true;
			message.text = "You are Winner";
			// Each frame in WIN, this stores the level number as Beaten unless a higher one is saved,
			// and names the button after the next scene.
			switch (Application.loadedLevelName)
			{
			case "Level1":
				if (PlayerPrefs.HasKey("Beaten") && PlayerPrefs.GetInt("Beaten") < 1)
				{
					PlayerPrefs.SetInt("Beaten", 1);
				}
				nextLevel.gameObject.name = "Level2";
				break;
			case "Level2":
				if (PlayerPrefs.HasKey("Beaten") && PlayerPrefs.GetInt("Beaten") < 2)
				{
					PlayerPrefs.SetInt("Beaten", 2);
				}
				nextLevel.gameObject.name = "Level3";
				break;
			case "Level3":
				if (PlayerPrefs.HasKey("Beaten") && PlayerPrefs.GetInt("Beaten") < 3)
				{
					PlayerPrefs.SetInt("Beaten", 3);
				}
				nextLevel.gameObject.name = "Level4";
				break;
			case "Level4":
				if (PlayerPrefs.HasKey("Beaten") && PlayerPrefs.GetInt("Beaten") < 4)
				{
					PlayerPrefs.SetInt("Beaten", 4);
				}
				nextLevel.gameObject.name = "Level5";
				break;
			case "Level5":
				if (PlayerPrefs.HasKey("Beaten") && PlayerPrefs.GetInt("Beaten") < 5)
				{
					PlayerPrefs.SetInt("Beaten", 5);
				}

				// Level5 has no next scene, so the message and next-level object are hidden and
				// WinMessage is shown.
				message.renderer.enabled = false;
				nextLevel.gameObject.SetActive(false);

				WinMessage.renderer.enabled = true;
			break;
			}
		}
		else if (state == State.LOSE)
		{
			message.renderer.enabled = true;
			message.text = "You are loser";
		}
		else if (state == State.PAUSED)
		{
			message.text = "Paused";
			message.renderer.enabled = true;
		}
		else if (state == State.UNPAUSED)
		{
			// While UNPAUSED, a DelayUnpause coroutine starts every frame, and the first to end
			// sets PLAYING after 0.1 s. Until then Steve.CheckIfPaused sees UNPAUSED and resumes.
			message.renderer.enabled = false;
			StartCoroutine(DelayUnpause());
		}
	}
}
