/*
 * Turns a steering-wheel sprite by finger drag. While no finger holds it, Update looks for a touch
 * that begins on its collider and records that finger's id and its offset from the sprite's
 * screen-space center. Each frame the held finger's new offset is compared with the previous one
 * to add a signed angle step, clamped to ±360 degrees, to the z rotation. After that finger ends
 * or is cancelled, the angle eases back toward zero at backSpeed degrees per second and the sprite
 * fades to 60% opacity.
 */
using UnityEngine;

public class PanCtrl : MonoBehaviour {
	public float angle;
	private float nowAngle;
	private Vector2 panCenter;
	private Vector2 cPoint,sPoint;
	public Camera UIcamera;
	private bool isTouch;
	private int fId;
	private Touch nowTouch;
	tk2dSprite sprite;
	int touchIndex = -1 ;
	
	public float backSpeed = 50;

	// Use this for initialization
	void Start () {
		Vector3 center = UIcamera.WorldToScreenPoint(transform.position);
		panCenter.Set(center.x,center.y);
		sprite = transform.GetComponent<tk2dSprite>();		
		sprite.color = new Color(1,1,1,0.6f);
	}
	
	// Update is called once per frame
	void Update () {
		RaycastHit hit;
		Ray ray;
		bool iscolli = false;
		if(!isTouch){
			
			for(int i = 0; i < Input.touchCount; i++){
				Touch touch = Input.GetTouch(i);
				ray = UIcamera.ScreenPointToRay(touch.position);
				iscolli = collider.Raycast(ray,out hit, 100000000f);
				if(iscolli && touch.phase == TouchPhase.Began ){
					isTouch = true;	
					sprite.color = new Color(1,1,1,1f);
					fId = touch.fingerId;
					nowTouch = touch;
					touchIndex = i;
					cPoint.Set(nowTouch.position.x,nowTouch.position.y);
					cPoint = cPoint - panCenter;
					sPoint = cPoint ;
					
					break;
				}
			}
			
		}else{
			
			for(int i = 0 ; i < Input.touchCount ; i ++ ){
				Touch touch = Input.GetTouch(i);
				if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled )
				{
					if(touch.fingerId == fId)
					{
						isTouch = false;
						sprite.color = new Color(1,1,1,0.6f);
						break;
					}
				}
			}
			
		}
	
		if(isTouch){
			
			foreach (Touch touch in Input.touches){
				if(touch.fingerId == fId)
				{
					cPoint = touch.position;
				}
			}
			
			cPoint = cPoint - panCenter;
			
			int dir = 0;
			// Vector2.Angle gives only the unsigned size of the step (0 to 180). The sign comes
			// from the cross product of the two points: positive when the finger turns counter-clockwise.
			if(sPoint.x * cPoint.y - sPoint.y * cPoint.x > 0){
				dir=1;
			}else{
				dir=-1;
			}
			nowAngle = dir * Vector2.Angle(cPoint,sPoint);
			angle = angle + nowAngle ;
			nowAngle = 0;
			sPoint = cPoint;
			if(angle > 360 ){
				angle = 360 ;
			}
			if(angle < -360 ){
				angle = -360;
			}
			
			transform.rotation = Quaternion.Euler(new Vector3(0,0,angle));		
			
		}else{
			// Mathf.Ceil makes the two tests uneven: 0.3 ceils to 1 and keeps shrinking, but -0.7
			// ceils to 0 and is left alone, so the wheel can rest slightly below zero.
			if(Mathf.Ceil(angle)>0)
			{
				angle = angle - backSpeed * Time.deltaTime;
			}
			
			if(Mathf.Ceil(angle)<0)
			{
				angle = angle + backSpeed * Time.deltaTime;
			}
			
			transform.rotation = Quaternion.Euler(new Vector3(0,0,angle));
		}
		
	}
}
