/*
 * Clicking this object reloads the current scene by index, restarting its level.
 */
using UnityEngine;

public class Restart : MonoBehaviour {

	void OnMouseDown ()
	{
		Application.LoadLevel(Application.loadedLevel);
	}

}
