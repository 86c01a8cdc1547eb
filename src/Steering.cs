using UnityEngine;

/// <summary>
/// On-screen wheel that writes Constants.steeringInput. The angle is in degrees, is limited to plus
/// or minus maximumAngle, and springs back toward 0 once released.
/// </summary>
public class Steering : MonoBehaviour
{
	private float wheelAngle;
	private bool wheelBeingHeld;
	private Rect wheelPosition;
	public float maximumAngle = 500f;
	private float wheelSize = 360f;
	public float wheelFreeSpeed = 200f;
	private Vector2 wheelCenter;
	private float wheelTempAngle;
	public Camera cam;
	private bool isMobile;

	private int touchId =-1;
	
	void Start()
	{
		if (Application.platform == RuntimePlatform.Android) 
		{
			isMobile=true;		
		}
		else
		{
			isMobile=false;
		}

		wheelBeingHeld= false;
		wheelSize= Screen.width*0.32f;
		// This rect uses GUI coordinates, where y points down, so its top is Screen.height minus
		// the wheel's screen y minus half its size. The hit tests below flip y to match. The side
		// is 32% of screen width, so a 1280 px wide screen gives 409.6 px.
		wheelPosition = new Rect (Screen.width * 0.01f, (Screen.height - cam.WorldToScreenPoint(transform.position).y) - wheelSize/ 2 , wheelSize, wheelSize);
		// The center stays in screen coordinates, where y points up, as touch and mouse positions
		// do, so angles use them without flipping.
		wheelCenter = new Vector2(cam.WorldToScreenPoint(transform.position).x,cam.WorldToScreenPoint(transform.position).y);
		wheelAngle = 0.0f;
		CheckforActivation ();

	}

	void CheckforActivation()
	{
		// SteeringType 1 hides this wheel's parent object, and the wheel with it.
		if(PlayerPrefs.GetInt("SteeringType",0)==1)
			transform.parent.gameObject.SetActive (false);
	}
	
	public float GetAngle()
	{
		return wheelAngle;
	}

	// Update is called once per frame
	void Update () 
	{
		if (isMobile) {
			ForMobileSteering ();		
		
		} else {
			ForComputerSteering ();		
		}
	}

	void OnGUI()
	{
	}

	void ForMobileSteering()
	{
		if (wheelBeingHeld)
		{
			Vector2 pointer = Vector2.zero;
			for (int i = 0; i < Input.touchCount; i++) 
			{
				if(Input.GetTouch(i).fingerId == touchId)
				{
					pointer = Input.GetTouch(i).position;
					if(Input.GetTouch(i).phase == TouchPhase.Canceled || Input.GetTouch(i).phase == TouchPhase.Ended)
					{
						wheelBeingHeld=false;
					}
				}
			}

			// Vector2.Angle is unsigned, from 0 to 180. The side of the center picks the turn
			// direction, and each frame's change is added up, so the wheel can turn past one
			// revolution until it is clamped.
			float newWheelAngle = Vector2.Angle(Vector2.up,pointer - wheelCenter);			
			
			// Near the center a small move swings the angle sharply, so movement within 20 px
			// turns nothing. The reference angle is still updated below.
			if(Vector2.Distance(pointer,wheelCenter) > 20)
			{
				if(pointer.x > wheelCenter.x)
					wheelAngle -= (newWheelAngle - wheelTempAngle);
				else					
					wheelAngle += (newWheelAngle - wheelTempAngle);
			}
			
			if (wheelAngle > maximumAngle) {
				wheelAngle = maximumAngle;
			} else if (wheelAngle < -maximumAngle)
				wheelAngle = -maximumAngle;
			
			wheelTempAngle = newWheelAngle;
		}
		
		//If the user have released the mouse button...
		else
		{
			
			for (int i = 0; i < Input.touchCount; i++) 
			{
				if(Input.GetTouch(i).phase == TouchPhase.Began)
				{
					if (wheelPosition.Contains (new Vector2(Input.GetTouch(i).position.x,Screen.height - Input.GetTouch(i).position.y))) 
					{
						//Set wheelBeingHeld to true, as the user is pressing the mouse then...
						wheelBeingHeld = true;
						wheelTempAngle = Vector2.Angle(Vector2.up,Input.GetTouch(i).position - wheelCenter);
						// Only the finger that started the grab turns the wheel; other touches are
						// ignored while it is held.
						touchId= Input.GetTouch(i).fingerId;
					}
				}
			}
			
			//Now, in general, when the user won't be using the steering wheel, the rotation value will be 0 (steering straight)
			if (!Mathf.Approximately (0f, wheelAngle)) {
				//Calculate the freespeed applyed this frame
				float speed = wheelFreeSpeed * Time.deltaTime;			
				
				//Check if the final angle (apply the speed euqals or goes beyond 0, so the steering wheel is straight.
				if (Mathf.Abs (speed) > Mathf.Abs (wheelAngle)) {
					// This snaps to straight when one step would overshoot 0, so the wheel never
					// wobbles around center. At 200 degrees per second and a 0.02 s frame, the
					// step is 4 degrees.
					wheelAngle = 0f;
					return;
				} else {
					//apply this frame's free speed towards straight steering...
					if (wheelAngle > 0) {
						wheelAngle -= speed;
					} else
						wheelAngle += speed;
				}
			}
		}
		
		gameObject.transform.localEulerAngles = new Vector3 (gameObject.transform.localEulerAngles.x, gameObject.transform.localEulerAngles.y, wheelAngle);
		// This maps the angle to the range -1..1 with the sign flipped. For example, an angle of
		// 250 with a maximum of 500 gives -0.5.
		Constants.steeringInput = -wheelAngle / maximumAngle;
	}



	void ForComputerSteering()
	{
		if (wheelBeingHeld)
		{
			Vector2 pointer = Input.mousePosition;
			
			float newWheelAngle = Vector2.Angle(Vector2.up,pointer - wheelCenter);			
			
			if(Vector2.Distance(pointer,wheelCenter) > 20)
			{
				if(pointer.x > wheelCenter.x)
					wheelAngle -= (newWheelAngle - wheelTempAngle);
				else					
					wheelAngle += (newWheelAngle - wheelTempAngle);
			}
			
			if (wheelAngle > maximumAngle) {
				wheelAngle = maximumAngle;
			} else if (wheelAngle < -maximumAngle)
				wheelAngle = -maximumAngle;
			
			wheelTempAngle = newWheelAngle;
			
			if(Input.GetMouseButtonUp(0))
			{
				wheelBeingHeld=false;
			}
		}
		
		//If the user have released the mouse button...
		else
		{
			if(Input.GetMouseButtonDown(0))
			{
				if (wheelPosition.Contains (new Vector2(Input.mousePosition.x,Screen.height - Input.mousePosition.y))) 
				{
					//Set wheelBeingHeld to true, as the user is pressing the mouse then...
					wheelBeingHeld = true;
					wheelTempAngle = Vector2.Angle(Vector2.up,new Vector2(Input.mousePosition.x,Input.mousePosition.y)- wheelCenter);
				}
			}
			
			//Now, in general, when the user won't be using the steering wheel, the rotation value will be 0 (steering straight)
			if (!Mathf.Approximately (0f, wheelAngle)) {
				//Calculate the freespeed applyed this frame
				float speed = wheelFreeSpeed * Time.deltaTime;			
				
				//Check if the final angle (apply the speed euqals or goes beyond 0, so the steering wheel is straight.
				if (Mathf.Abs (speed) > Mathf.Abs (wheelAngle)) {
					wheelAngle = 0f;
					return;
				} else {
					//apply this frame's free speed towards straight steering...
					if (wheelAngle > 0) {
						wheelAngle -= speed;
					} else
						wheelAngle += speed;
				}
			}
		}
		
		gameObject.transform.localEulerAngles = new Vector3 (gameObject.transform.localEulerAngles.x, gameObject.transform.localEulerAngles.y, wheelAngle);
		// On desktop the car reads the Horizontal axis, and the wheel angle only drives the
		// visual.
		Constants.steeringInput = Input.GetAxis ("Horizontal");
	}
}
