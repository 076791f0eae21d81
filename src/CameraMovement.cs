/*
 * Pans the camera with WASD at speed units per second, only while PLAYING, and clamps x and y to
 * bounds chosen by scene name at Start.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour {
	
	public float speed;
	

	private float minX, maxX, minY, maxY;
	
	void SetupBounds()
	{
		// Scenes other than Level1 and Level2 leave all four bounds at 0, so the clamp pins the
		// camera to x 0, y 0.
		switch (Application.loadedLevelName)
		{
		case "Level1":
			minX = 0.1f;
			maxX = 40f;
			minY = -1.4f;
			maxY = 5f;
			break;
		case "Level2":
			minX = -5.7f;
			maxX = 22.7f;
			minY = 0.8f;
			maxY = 7.5f;
			break;
		};
	}
	
	void MoveCamera()
	{
		if (Input.GetKey(KeyCode.A))
		{
			transform.Translate(-Vector3.right * speed * Time.deltaTime);
		}
		if (Input.GetKey(KeyCode.D))
		{
			transform.Translate(Vector3.right * speed * Time.deltaTime);
		}
		if (Input.GetKey(KeyCode.W))
		{
			transform.Translate (Vector3.up * speed * Time.deltaTime);
		}
		if (Input.GetKey(KeyCode.S))
		{
			transform.Translate (-Vector3.up * speed * Time.deltaTime);
		}
		// Clamping after all the moves keeps diagonal or overshooting steps inside the bounds; z
		// is kept as is.
		transform.position = new Vector3(Mathf.Clamp(transform.position.x, minX, maxX), Mathf.Clamp(transform.position.y, minY, maxY), transform.position.z);
	}

	void Start () 
	{
		SetupBounds();
	}
	

	void Update ()
	{
		if (GameManager.state == GameManager.State.PLAYING)
		{
			MoveCamera();
		}
	}
}
