// Stand-in for the bought waypoint-walker asset (outside code that can't be had): it walks its
// object forward at speed, and Stop halts it for good.
using UnityEngine;

public class hoMove : MonoBehaviour
{
	public float speed = 1f;
	bool stopped;

	void Update ()
	{
		if (!stopped)
			transform.position += transform.forward * speed * Time.deltaTime;
	}

	public void Stop () => stopped = true;
}
