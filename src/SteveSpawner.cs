/*
 * After startTime seconds, spawns a copy of steve here every rate seconds, regardless of pause,
 * until maxSteves copies have been spawned; later repeats do nothing.
 */
using UnityEngine;

public class SteveSpawner : MonoBehaviour {


	public GameObject steve;
	public float startTime, rate;
	public int maxSteves;
	private int steveCnt;
	// Use this for initialization
	void Start () {

         InvokeRepeating("SpawnSetup", startTime, rate);
	}
	
	void SpawnSetup () {
		if (steveCnt < maxSteves)
		{
			steveCnt++;
			Instantiate(steve,transform.position,transform.rotation);
		}
	}
}
