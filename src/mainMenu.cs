/*
 * Clicking this object loads the mainMenu scene.
 */
using UnityEngine;

public class mainMenu : MonoBehaviour {

	void OnMouseDown()
	{
		Application.LoadLevel("mainMenu");
	} 
}
