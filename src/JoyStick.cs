/*
 * Turns a touch or left-mouse drag into a knob displacement. Update routes input to the down, drag
 * and up handlers. The down handler records the grab offset on a camera-facing plane, the drag
 * handler moves the knob within radius of its rest position, and the up handler snaps it back.
 * GetPosition exposes the displacement for other scripts, and Start must run first because it
 * caches the rest position and the camera from cameraObject.
 */
using UnityEngine;


public class JoyStick : MonoBehaviour
{

	public float radius = 3f;

	/// <summary>
	/// -1 means no finger owns the stick; only a finger whose touch began on this object's own
	/// collider takes ownership.
	/// </summary>
	private float fingerId = -1;

	private Vector3 oldPosition;

	public bool joystickEnabled = true;
	
	// Use this for initialization
	void Start ()
	{
		oldPosition = transform.position;
		_camera = cameraObject.GetComponent<Camera> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (joystickEnabled) {
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
		
				// Drag and release are accepted only from the finger recorded at Began, so other
				// fingers on screen don't move or reset the knob.
				for (int i = 0; i < Input.touchCount; i++) {
			
					ray = _camera.ScreenPointToRay (Input.GetTouch (i).position);
			
					if (Input.GetTouch (i).phase == TouchPhase.Began && Physics.Raycast (ray, out hit)) {
				
						if (hit.collider != null && hit.collider.transform == transform) {

							fingerId = Input.GetTouch (i).fingerId;

							OnMouseDownEvent (Input.GetTouch (i).position);

						}

					}

					if (Input.GetTouch (i).phase == TouchPhase.Moved) {

						if (Input.GetTouch (i).fingerId == fingerId)
							OnMouseDragEvent (Input.GetTouch (i).position);
				
					}

					if (Input.GetTouch (i).phase == TouchPhase.Ended || Input.GetTouch (i).phase == TouchPhase.Canceled) {

						if (Input.GetTouch (i).fingerId == fingerId) {

							OnMouseUpEvent (Input.GetTouch (i).position);


							fingerId = -1;

						}

					}

				}

			} else {
			
				// Other platforms use the left mouse button without a collider test, and holding
				// the button calls the drag handler every frame.
				ray = _camera.ScreenPointToRay (Input.mousePosition);
			
				if (Input.GetMouseButtonDown (0)) {
					OnMouseDownEvent (new Vector2 (Input.mousePosition.x, Input.mousePosition.y));
				}
			
				if (Input.GetMouseButton (0)) {
					OnMouseDragEvent (new Vector2 (Input.mousePosition.x, Input.mousePosition.y));
				}
			
				if (Input.GetMouseButtonUp (0)) {
					OnMouseUpEvent (new Vector2 (Input.mousePosition.x, Input.mousePosition.y));
				}
			}
		
		}
	}

	public Vector3 GetPosition ()
	{
		// Example: with radius 3, a knob moved 1.5 to the right gives 1.5 / 3 * 2 = 1 on x; at the
		// clamp limit the magnitude is 2.
		return (transform.position - oldPosition) / radius * 2f;
	}

	void OnMouseDownEvent (Vector2 touch)
	{
		// The plane faces the camera through the knob, so screen points map to the knob's depth;
		// keeping the offset stops the knob from jumping its centre under the finger.
		plane.SetNormalAndPosition (_camera.transform.forward, transform.position);

		var Ray = _camera.ScreenPointToRay (touch);
		float dist;
		plane.Raycast (Ray, out dist);

		v3Offset = transform.position - Ray.GetPoint (dist);
	}

	void OnMouseDragEvent (Vector2 touch)
	{
		var Ray = _camera.ScreenPointToRay (touch);
		float dist;
		plane.Raycast (Ray, out dist);
		var v3Pos = Ray.GetPoint (dist);
		var v3NewPos = v3Pos + v3Offset;
		var distanceOffset = v3NewPos - oldPosition;
		// ClampMagnitude caps the offset at radius in any direction, keeping the knob on a disc
		// around oldPosition.
		transform.position = oldPosition + Vector3.ClampMagnitude (distanceOffset, radius);

	}

	void OnMouseUpEvent (Vector2 touch)
	{
		// Returning to rest makes GetPosition read zero until the next drag.
		transform.position = oldPosition;
	}




	public GameObject cameraObject;

	Camera _camera;

	private float dist;

	private Vector3 v3Offset;

	Plane plane;

	float distanceOffset;

	Ray ray;

	RaycastHit hit;
}
