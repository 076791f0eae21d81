/*
 * Clicking this object quits the running application.
 */
using UnityEngine;

public class QuitButton : MonoBehaviour {

	void OnMouseDown()
	{
		Application.Quit();
	}
}
