using UnityEngine;

/// <summary>
/// Raises TouchDown_Click_Event when the left mouse button goes down over this object's collider.
/// Unity turns touches into mouse input, so this covers phones too.
/// </summary>
public class Buttons : MonoBehaviour
{
	public delegate void TouchDown_Click_Handler (GameObject sender);

	public event TouchDown_Click_Handler TouchDown_Click_Event;

	private RaycastHit hit;

	void Update ()
	{
		if (Input.GetMouseButtonDown (0) && Physics.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out hit)) {

			if (hit.collider.gameObject == gameObject && TouchDown_Click_Event != null) {
				TouchDown_Click_Event (gameObject);
			}
		}
	}
}
