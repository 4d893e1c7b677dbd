/*
 * Moves one passenger along a boarding or leaving spline and keeps its animator matched to the
 * global pause and game-over flags. InitSpline stores both paths and speeds and places the
 * passenger at the boarding start; BeginGetOnCar or BeginGetOffCar starts walking, and each Update
 * advances passedTime, maps it through WrapValue and moves along that path. Past halfway it asks
 * the car to start the next passenger, and at the end it stands and reports to the car.
 */
using UnityEngine;

[AddComponentMenu( "SuperSplines/Animation/Regular Animator" )]
public class PassagerControl : MonoBehaviour {
	
	public Animator humanAnimator;
	public bool inStandState = true;

	public Spline getOnSpline;
	public bool inGetOffState = false;
	public Spline getOffSpline;
	public bool inGetOnState = false;

	public AudioSource groanSound;
	public AudioSource hitSound;
	public WrapMode wrapMode = WrapMode.Once;
	public float getOnSpeed = 0.02f;
	public float getOffSpeed = 0.02f;
	public float offSet = 0f;

	public float passedTime;
	private float clampedParam;
	
	private bool nextPassager = false;

	public bool pause;
	
	private void Start()
	{
		if (groanSound != null) {
				groanSound.volume = GameData.soundValue;
				groanSound.mute = !GameData.isOnSound;
		}

		if (hitSound != null) {
				hitSound.volume = GameData.soundValue;
				hitSound.mute = !GameData.isOnSound;
		}

		ResumeAnimation();
	}

	public void InitSpline(Spline temGetOnSpline, float temGetOnSpeed, Spline temGetOffSpline, float temGetOffSpeed) {
		getOnSpline = temGetOnSpline;
		// Speeds are scaled by the animator speed at call time: 0.02 becomes 0.03 at 1.5, and 0 if
		// PauseAnimation has set it to 0.
		getOnSpeed = temGetOnSpeed * humanAnimator.speed;
		
		getOffSpline = temGetOffSpline;
		getOffSpeed = temGetOffSpeed * humanAnimator.speed;
		
		passedTime = 0f;
		clampedParam = WrapValue( passedTime + this.offSet, 0f, 1f, this.wrapMode );
		transform.position = getOnSpline.GetPositionOnSpline(clampedParam);
		transform.rotation = getOnSpline.GetOrientationOnSpline(clampedParam);
	}
	
	private void Update()
	{
		// The pause flag makes pause and resume run only when the global state changes.
		if (GameData.isStop || GameData.isGameOver)
		{
			if (!pause) {
				PauseAnimation();
			}
		}
		else if (!GameData.isStop && !GameData.isGameOver)
		{
			if (pause) {
				ResumeAnimation();
			}
		}
		
		if (!GameData.isStop && !GameData.isGameOver) {
			if (!inStandState) {
				if (inGetOnState) {
					// With getOnSpeed 0.03 and offSet 0 in Once mode, the parameter reaches 1
					// after about 33 seconds of unpaused play.
					passedTime += getOnSpeed * Time.deltaTime;
					clampedParam = WrapValue( passedTime + this.offSet, 0f, 1f, this.wrapMode );
					transform.position = getOnSpline.GetPositionOnSpline(clampedParam);
					transform.rotation = getOnSpline.GetOrientationOnSpline(clampedParam);
					
					if(clampedParam >= 1f){
						SetStandState();
						inGetOnState = false;
						
						// The parent group, not this object, is moved under the car; this object
						// is then disabled until BeginGetOffCar enables it again.
						transform.parent.gameObject.transform.parent =	Car.GetInstance().gameObject.transform;
						gameObject.SetActive(false);
						
						Car.GetInstance().EndGetOn();
					}
					
					// nextPassager is cleared here, so each walk hands over to the next passenger
					// once.
					if(nextPassager && clampedParam > 0.5f){
						Car.GetInstance().NextPassagerGetOn();
						nextPassager = false;
					}
					
				}
				else if (inGetOffState) {
					passedTime += getOffSpeed * Time.deltaTime;
					clampedParam = WrapValue( passedTime + this.offSet, 0f, 1f, this.wrapMode );
					transform.position = getOffSpline.GetPositionOnSpline(clampedParam);
					transform.rotation = getOffSpline.GetOrientationOnSpline(clampedParam);
					
					if(clampedParam >= 1f){
						SetStandState();
						inGetOffState = false;
						
						transform.parent.gameObject.transform.parent = null;	
						
						Car.GetInstance().EndGetOff();
					}
					
					if(nextPassager && clampedParam > 0.5f){
						Car.GetInstance().NextPassagerGetOff();
						nextPassager = false;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Once and ClampForever clamp (1.2 gives 1), Loop and Default wrap (1.2 gives 0.2), PingPong
	/// bounces back (1.2 gives 0.8), and other modes return v unchanged.
	/// </summary>
	float WrapValue( float v, float start, float end, WrapMode wMode ) {
		switch( wMode ) {
		case WrapMode.Once:
		case WrapMode.ClampForever:
			return Mathf.Clamp( v, start, end );
		case WrapMode.Loop:
		case WrapMode.Default:
			return Mathf.Repeat( v, end - start ) + start;
		case WrapMode.PingPong:
			return Mathf.PingPong( v, end - start ) + start;
		default:
			return v;
		}
	}
	
	public void SetWalkState () {
		inStandState = false;
		humanAnimator.SetBool("IsStand", inStandState);
	}
	
	public void SetStandState () {
		inStandState = true;
		humanAnimator.SetBool("IsStand", inStandState);
	}
	
	public void BeginGetOnCar () {
		nextPassager = true;
		passedTime = 0f;
		SetWalkState();
		inGetOnState = true;
		inGetOffState = false;
	}
	
	public void BeginGetOffCar () {
		nextPassager = true;
		passedTime = 0f;
		clampedParam = WrapValue( passedTime + this.offSet, 0f, 1f, this.wrapMode );
		transform.position = getOffSpline.GetPositionOnSpline(clampedParam);
		transform.rotation = getOffSpline.GetOrientationOnSpline(clampedParam);
		
		gameObject.SetActive(true);
		
		SetWalkState();
		inGetOnState = false;
		inGetOffState = true;
		
	}
	
	private void OnCollisionEnter( Collision collision ) {

		// A walking passenger ignores collisions; only a standing one hit by an object named Car
		// ends the game.
		if (inGetOffState || inGetOnState)
		{
			return;
				
		}
		Debug.Log("On COllision Enter "+ collision.gameObject.name);
		if(collision.gameObject.name == "Car"){
			GameData.isGameOver = true;
			//Play the hit audio
			if (GameData.isOnSound) {

				if (hitSound != null) {
					hitSound.Play();
				}

				if (groanSound != null) {
					groanSound.Play();
				}

			}
			
			Handheld.Vibrate();
		}
		
		
	}
	
	public void PauseAnimation () {
		pause = true;
		humanAnimator.speed = 0f;
	}
	
	public void ResumeAnimation () {
		pause = false;
		// This value also scales walk speeds in InitSpline.
		humanAnimator.speed = 1.5f;
	}
	
}
