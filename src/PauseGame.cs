/*
 * Each click flips GameManager.state between PAUSED and UNPAUSED and sets the label to the action
 * the next click takes.
 */
using UnityEngine;

public class PauseGame : MonoBehaviour {

	private bool pause;
	void OnMouseDown()
	{
		pause = !pause;

		if (pause)
		{
			GameManager.state = GameManager.State.PAUSED;
			GetComponent<TextMesh>().text = "Resume";
		}
		else
		{
			GameManager.state = GameManager.State.UNPAUSED;
			GetComponent<TextMesh>().text = "Pause";
		}
	}
}
