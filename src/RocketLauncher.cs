/*
 * Each Activate spawns a copy of rocket at this object's position and rotation.
 */
using UnityEngine;

public class RocketLauncher : MonoBehaviour
{
	public enum Mode{SIDEWAYS, BACKGROUND}
	
	public GameObject rocket;
	
	public void Activate()
	{
		
		Object.Instantiate(rocket, transform.position, transform.rotation);
	}
}
