/*
 * Drives a CharacterController from an on-screen joystick. Each frame the larger absolute joystick
 * axis scales speed, the sign of the vertical axis picks forward or backward along the facing, and
 * the horizontal axis turns the object by that many degrees. A jump, from the Jump key or
 * JumbButton_OnClick, sets an upward velocity that a gravity of 13 units per second wears down
 * through Move. Two raycasts share the hit field: a downward one that slows Time.timeScale to 0.9
 * over water, which Update eases back to 1, and a forward one that plays a bite on obstacles.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class PlayerScript : MonoBehaviour
{
	public GameObject moveJoystickObject;
	JoyStick moveJoystick; // moving joystick

	public float speed = 5f; // player's speed

	public GameObject PlayerObject;

	float finalSpeed;
	public float jumpSpeed = 1f; // player's jumping speed

	CharacterController character;
	Vector3 velocity;
	bool canJump = true;
	Vector3 moveDirection = Vector3.zero;
	private int hitCount;

	float distance;
	public int chek;
	RaycastHit hit;

	public float radius = 5f;

	void Start()
	{
		// Start must run before Update, which uses moveJoystick and character on its first line.
		moveJoystick = moveJoystickObject.GetComponent<JoyStick>();
		character = GetComponent<CharacterController>(); // get component from object for moving character
	}
	public void JumbButton_OnClick(GameObject sender)
	{
		// Only sets the upward velocity here; Update applies it on the following frames through
		// Move.
		if (moveJoystick.joystickEnabled)
		{
			moveDirection.y = jumpSpeed;
			PlayerObject.GetComponent<Animation>().CrossFade("2LegsBiteAttack");
		}
	}
	void Update()
	{
		Vector2 joystickPosition = new Vector2(Mathf.Abs(moveJoystick.GetPosition().x), Mathf.Abs(moveJoystick.GetPosition().y));
		// Example: joystick (0.3, -0.8) gives 5 * 0.8 = 4, and the negative y then makes it
		// backward.
		finalSpeed = speed * ((joystickPosition.x > joystickPosition.y) ? joystickPosition.x : joystickPosition.y);

		if(Time.timeScale < 1.0f)
		{
			// After the water ray sets 0.9, four frames of +0.03 reach 1.02, which is clamped back
			// to 1.
			Time.timeScale += 0.03f;
			if(Time.timeScale > 1)
			{
				Time.timeScale = 1;
			}
		}
		RayCastWater_Colision();

		Vector3 relativePos = transform.TransformDirection(Vector3.forward);
		if (moveJoystick.GetPosition().y < 0.0f)
			character.SimpleMove(relativePos * -finalSpeed); // simple movement, no need to calculate movement on frame update
		else
			character.SimpleMove(relativePos * finalSpeed); // simple movement, no need to calculate movement on frame update	
		
		//  rotation
		transform.Rotate(0, moveJoystick.GetPosition().x, 0);

		
		//  jumping
		if (Input.GetButtonDown("Jump"))
		{
			moveDirection.y = jumpSpeed;
			PlayerObject.GetComponent<Animation>().CrossFade("2LegsBiteAttack");
		}
		// Gravity is subtracted every frame, even when grounded, then reset to 0 after Move if the
		// controller lands.
		moveDirection.y -= 13f * Time.deltaTime;
		
		character.Move(moveDirection * Time.deltaTime);
		if (character.isGrounded)
			moveDirection.y = 0;
		if(Mathf.Abs(moveJoystick.GetPosition().y) > 0.0f)
		{
			if(Mathf.Abs(moveJoystick.GetPosition().y) < 0.5f)
			{
				if(moveDirection.y <= 0)
				{
					PlayerObject.GetComponent<Animation>().CrossFade("run");	
				}
			}
				
		}
		// At half deflection or more the run clip plays at 0.6 speed and is held back while
		// CheckRaycasting sees a Hurdle or Enemy, so its bite animation is not overridden.
		if(Mathf.Abs(moveJoystick.GetPosition().y) >= 0.5f)
		{
			PlayerObject.GetComponent<Animation>()["run"].speed = 0.6f;
			
			if(moveDirection.y <= 0 && !CheckRaycasting())
			{
				PlayerObject.GetComponent<Animation>().CrossFade("run");
			}
		}
		
		else if(moveJoystick.GetPosition().y == 0.0f)
		{
			if(moveDirection.y <= 0)
			{
				PlayerObject.GetComponent<Animation>().CrossFade("idle2");
			}
		}
	}
	
/// <summary>
/// Casts 6 units forward from 0.2 above the pivot and returns true for Hurdle or Enemy tags,
/// playing bite and restoring normal time as a side effect.
/// </summary>
public bool CheckRaycasting()
    {

        
        Vector3 center = new Vector3(transform.position.x, transform.position.y + 0.2f, transform.position.z);

        Debug.DrawRay(center, transform.forward * 6, Color.red);

        if (Physics.Raycast(center, transform.TransformDirection(Vector3.forward), out hit, 6))
        {
			if(hit.transform.tag == "Hurdle")
			{
				
				PlayerObject.GetComponent<Animation>().Play("bite");
				Time.timeScale = 1;
				return true;
			}
			if(hit.transform.tag == "Enemy")
			{
				PlayerObject.GetComponent<Animation>().Play("bite");
				Time.timeScale = 1;
                return true;
			}

           

        }
        return false;
    }
    public bool RayCastWater_Colision()
    {
          Vector3 watchColl = new Vector3(transform.position.x, transform.position.y +0.45f , transform.position.z);

        // Casts 2.5 units down from 0.45 above the pivot, so only ground close under the player
        // counts as water.
        if (Physics.Raycast(watchColl, transform.TransformDirection(Vector3.down), out hit, 2.5f))
        {
            if (hit.transform.tag == "water")
            {
                Time.timeScale = 0.9f;
                return true;
            }
            
        }
        return false;
    }
	
}
