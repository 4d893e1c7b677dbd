/*
 * Reveals a picture and caption on a box: Start hides both by scaling them to zero, and OpenBox
 * plays the Open animation and, after half the given time, restores their scale and tweens them in
 * over the full time.
 */
using UnityEngine ;
using System.Collections ;

public class StartSurfaceButtonControl : MonoBehaviour {
	
	public tk2dSprite t_Pic ;
	public tk2dSprite t_txt;
	public tk2dSpriteAnimator animator ;
	
	
	public float deltaTime = 1f;
	
	// Use this for initialization
	void Start () {
		HidePic () ;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void HidePic (){
		animator.GetComponent<tk2dSpriteAnimator>().Stop();
		t_Pic.transform.localScale = Vector3.zero;
		t_txt.transform.localScale = Vector3.zero;
	}
	
	public float OpenBox (float time = 1){
		this.deltaTime = time ;
		animator.GetComponent<tk2dSpriteAnimator>().Play("Open");
		StartCoroutine(ShowPic(deltaTime));
		// With time 1 the items appear at 0.5 s and finish animating at 1.5 s.
		return deltaTime;
	}
	
	IEnumerator ShowPic (float sec){
		yield return new WaitForSeconds(sec*0.5f);
		t_txt.transform.localScale = Vector3.one;
		iTween.MoveFrom(t_txt.gameObject, new Vector3(t_txt.transform.position.x, t_txt.transform.position.y + 0.08f, t_txt.transform.position.z), sec);
		t_Pic.transform.localScale = Vector3.one;
		iTween.ScaleFrom(t_Pic.gameObject,Vector3.zero,sec);
	}
	
}
