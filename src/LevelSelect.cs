/*
 * Shows a level-select panel that reveals one level object per beaten level, read from the Beaten
 * key in PlayerPrefs. Once Beaten exists, clicking this object moves the camera to the panel.
 * There, a click loads the scene named by the object hit, and Backspace returns the camera.
 */
using UnityEngine;

public class LevelSelect : MonoBehaviour {

	public GameObject[] levels;

	private bool moved;
	private bool useable;

	void OnMouseDown()
	{
		// useable turns true only after Update finds the Beaten key, which GameManager.Start
		// creates, so clicks before any level scene has started do nothing.
		if (useable)
		{
			moved = true;
			Camera.main.transform.position = new Vector3(22.0f, 1.0f, -10.0f);
		}
	}

	void RayCasting ()
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition); 
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit))
		{
			// Any collider hit loads a scene of its own name, so each clickable object on the
			// panel has to be named after a scene.
			Application.LoadLevel(hit.collider.gameObject.name);
		}
	}

	void CheckLevels ()
	{
		// Beaten n enables the renderer and collider of levels[0] to levels[n-1], so 3 reveals the
		// first three. 0 or values above 5 change nothing, and nothing here ever hides a level
		// again.
		switch (PlayerPrefs.GetInt("Beaten"))
		{
		case 1:
			levels[0].GetComponent<MeshRenderer>().enabled = true;
			levels[0].GetComponent<BoxCollider>().enabled = true;
			break;
		case 2:
			levels[0].GetComponent<MeshRenderer>().enabled = true;
			levels[0].GetComponent<BoxCollider>().enabled = true;
			levels[1].GetComponent<MeshRenderer>().enabled = true;
			levels[1].GetComponent<BoxCollider>().enabled = true;
			break;
		case 3:
			levels[0].GetComponent<MeshRenderer>().enabled = true;
			levels[0].GetComponent<BoxCollider>().enabled = true;
			levels[1].GetComponent<MeshRenderer>().enabled = true;
			levels[1].GetComponent<BoxCollider>().enabled = true;
			levels[2].GetComponent<MeshRenderer>().enabled = true;
			levels[2].GetComponent<BoxCollider>().enabled = true;
			break;
		case 4:
			levels[0].GetComponent<MeshRenderer>().enabled = true;
			levels[0].GetComponent<BoxCollider>().enabled = true;
			levels[1].GetComponent<MeshRenderer>().enabled = true;
			levels[1].GetComponent<BoxCollider>().enabled = true;
			levels[2].GetComponent<MeshRenderer>().enabled = true;
			levels[2].GetComponent<BoxCollider>().enabled = true;
			levels[3].GetComponent<MeshRenderer>().enabled = true;
			levels[3].GetComponent<BoxCollider>().enabled = true;
			break;
		case 5:
			levels[0].GetComponent<MeshRenderer>().enabled = true;
			levels[0].GetComponent<BoxCollider>().enabled = true;
			levels[1].GetComponent<MeshRenderer>().enabled = true;
			levels[1].GetComponent<BoxCollider>().enabled = true;
			levels[2].GetComponent<MeshRenderer>().enabled = true;
			levels[2].GetComponent<BoxCollider>().enabled = true;
			levels[3].GetComponent<MeshRenderer>().enabled = true;
			levels[3].GetComponent<BoxCollider>().enabled = true;
			levels[4].GetComponent<MeshRenderer>().enabled = true;
			levels[4].GetComponent<BoxCollider>().enabled = true;
			break;
		}

	}

	void Handler ()
	{
		if (Input.GetKeyDown(KeyCode.Backspace) && moved)
		{
			moved = false;
			Camera.main.transform.position = new Vector3(0.0f, 0.0f, -10.0f);
		}

	}
	void Update () 
	{
		CheckLevels();
		Handler();

		if (PlayerPrefs.HasKey("Beaten"))
		{
			useable = true;
		}

		if (moved)
		{
			if (Input.GetMouseButtonDown(0))
			{
				RayCasting();
			}
		}
	}
}
