using UnityEngine;


/// <summary>
/// Touch steering wheel drawn with OnGUI. It exposes wheelAngle, clamped to ±100, and SteerAngle,
/// which is wheelAngle/100 and so within ±1.
/// </summary>
public class SteeringGUI : MonoBehaviour {

	public Texture2D wheelTexture;
	public float wheelSize = 128f; //size of the steering wheel on screen
	public static float wheelAngle; //wheel angle to the top. Positive means right, negative means left
	
	//--Internal
	
	private bool wheelBeingHeld; //true if the wheel is being held
	private int touchId = -1; //id of steering wheel controller
	private Rect wheelPosition; //position of the steering wheel on screen
	private Vector2 wheelCenter; //center position of the steering wheel on screen
	
	private float wheelTempAngle; //wheel angle calculated so far (while being held)
	private Vector2 touchPosition; //current position of the holding finger
	
	public Vector2 deltaPivot = Vector2.zero; //pivot offset of the steering wheel
	private float wheelFreeSpeed = 220f; //speed of the steering wheel when it comes back to its default position
	private float maximumAngle = 100f; //maximum angle the player can rotate the wheel to
	public static float SteerAngle;
	//here we initialize our variables
	void OnEnable (){
		Input.multiTouchEnabled = true; //we enable multi-touch
		wheelBeingHeld = false;
		//position of the steering wheel on screen
		wheelPosition = new Rect(Screen.width/18, Screen.height/1.8f, Screen.width/4.5f, Screen.width/4.5f);
		//center position of the steering wheel on screen
		wheelCenter = new Vector2 (wheelPosition.x+wheelPosition.width*0.5f, Screen.height-wheelPosition.y-wheelPosition.height*0.5f);
		wheelAngle = 0f;
	}

	public float GetAngle()
	{
		return wheelAngle;
	}
	
	void Update(){
		// Computed before this frame's input, so SteerAngle lags wheelAngle by one frame.
		SteerAngle = wheelAngle / maximumAngle;
		if(wheelBeingHeld){ //if the wheel is being held
			foreach(Touch touch in Input.touches){ //we check all our touches
				if(touch.fingerId==touchId){ //touch is holding the control
					touchPosition = touch.position;
					if(touch.phase==TouchPhase.Ended || touch.phase==TouchPhase.Canceled){ //we were following this finger and it just ended, so we cancel the hold
						wheelBeingHeld = false;
						print("false ");
					}
				}
			}
			// Vector2.Angle is unsigned (0..180), so the finger's side of the center decides the
			// sign of the change.
			float angle = Vector2.Angle (Vector2.up,touchPosition-wheelCenter); //find the current angle of the finger, relative to the wheel's center
			if(Vector2.Distance(touchPosition, wheelCenter)>20){ //we only register the movement if the distance of the touch with the wheel's center is greater than 20 pixels. Otherwise any small change in finger position it will affect the steering
				if(touchPosition.x>wheelCenter.x){
					wheelAngle -= angle-wheelTempAngle;
				} else{
					wheelAngle += angle-wheelTempAngle; //change the wheel angle
				}
			}
			
			if(wheelAngle>maximumAngle){ //we check we don't pass the maximum angle
				wheelAngle = maximumAngle;
			} else if(wheelAngle<-maximumAngle){
				wheelAngle = -maximumAngle;
			}
			wheelTempAngle = angle; //we store data for next update
		} else { //wheel is not being held
			foreach(Touch touch in Input.touches){
				if(touch.phase==TouchPhase.Began || touch.phase==TouchPhase.Moved){ //touch started somewhere or is being dragged
					// Touch y is flipped into GUI coordinates before testing against the rect.
					if(wheelPosition.Contains(new Vector2(touch.position.x,Screen.height-touch.position.y))){ //we check if the touch was on the wheel
						Debug.Log("steer");
						wheelBeingHeld = true; //wheel is now being held by the player
						// The angle at grab time is the baseline, so grabbing moves the wheel only
						// by the change that follows.
						wheelTempAngle = Vector2.Angle (Vector2.up,touch.position-wheelCenter); //let's find the wheel's angle relative to the touch position
						touchId = touch.fingerId; //store the finger id so we can check exactly what touch we are following
					}
				}
			}
			// A released wheel returns at 220 degrees per second, about 3.7 per frame at 60 fps.
			// It snaps to 0 when the step exceeds what remains, which avoids overshooting.
			if(!Mathf.Approximately(0,wheelAngle)){ //the wheel is not free but it is not being held, so we make it come back to its default position
				float movement = wheelFreeSpeed*Time.deltaTime;
				if(Mathf.Abs(movement) > Mathf.Abs (wheelAngle))
				{ //we don't want to go too far and pass the zero and start oscillating
					wheelAngle = 0;
				} else if(wheelAngle>0){
					wheelAngle -= movement;
				} else {
					wheelAngle += movement;
				}
			}
		}
	}
	
	void OnGUI () {
		Matrix4x4 matrix = GUI.matrix; //we get the old matrix
		GUIUtility.RotateAroundPivot(-wheelAngle, wheelPosition.center+deltaPivot); //we take into account the center of rotation, and the delta pivot
		GUI.DrawTexture(wheelPosition, wheelTexture); //we draw the wheel
		// Restoring the matrix keeps later GUI drawing unrotated.
		GUI.matrix = matrix; //we restore the matrix
	}

}
