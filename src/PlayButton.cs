/*
 * Clicking this object loads the Level1 scene, starting the first level.
 */
using UnityEngine;

public class PlayButton : MonoBehaviour {
	
	void OnMouseDown()
	{
		Application.LoadLevel("Level1");
	}
}
