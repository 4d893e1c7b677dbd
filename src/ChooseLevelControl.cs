/*
 * Runs the level-select screen as swipeable pages. Dragging moves the page parent with the
 * pointer. On release, a quick swipe flips one page, while a slow drag or a short swipe eases back
 * to the page under the pointer. Indicator dots refresh each frame, Escape returns to the start
 * scene, and SetLayout fits connector lines between consecutive level buttons.
 */
using UnityEngine;

public class ChooseLevelControl : MonoBehaviour {

	public tk2dSprite[] dots;
	public int currentDot;

	public GameObject pagesParent;

	public GameObject linesParent;
	public float pageInterval=3.5f;


	public int maxIndex=0;

	public LevelButtonControl[] levels;

	public tk2dSprite[] lines;
	
	private int currentPage=0;

	public tk2dUIItem b_Goback;
	//电子书部分
	
	private Vector3 begin;
	
	private Vector3 tempPos;
	
	
	private bool isTouch=false;
	
	private float deltaTime=0.05f;

	public GameObject loadingPlayerPrefs;

	public bool isEnable=true;

	int interval=100;


	private static ChooseLevelControl instance;

	public static ChooseLevelControl GetInstance()
	{
		return instance;
	}

	// Use this for initialization
	void Start () {


		b_Goback.OnClick += GameData.LoadStartSurface;


		instance=this;

		isEnable=true;

		GameData.loadingPlayerPrefs=loadingPlayerPrefs;

		Camera.main.audio.mute=!GameData.isOnBgm;
		Camera.main.audio.volume=GameData.bgmValue;
		Camera.main.audio.Play();
		
		// Time 0 snaps straight to the current page; page p sits at x = -pageInterval*p.
		iTween.MoveTo(pagesParent,new Vector3(-pageInterval*currentPage,-100.0f,0),0);

		// Sprite 8 marks an inactive dot and sprite 6 the active one, so dot 0 keeps its starting
		// sprite.
		for(int i=1;i<dots.Length;++i)
		{
			dots[i].spriteId=8;
		}

	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			Application.LoadLevel("StartSurface");
		}


		if(Input.GetMouseButtonDown(0))
		{
			begin=Camera.main.ScreenToWorldPoint(Input.mousePosition);
			tempPos=pagesParent.transform.position;
			isTouch=true;
			deltaTime=0;
		}
		
		if(isTouch)
		{
			iTween.Stop(pagesParent);
			
			// Only x follows the drag, offset by the world distance moved since the press; y stays
			// at -100 and z at 0.
			pagesParent.transform.position=new Vector3(tempPos.x+Camera.main.ScreenToWorldPoint(Input.mousePosition).x-begin.x,-100.0f,0);
			
			currentPage=GetCurrentPage();
			
			deltaTime+=Time.deltaTime;
		}
		
		
		if(Input.GetMouseButtonUp(0))
		{
			isTouch=false;
			// A release within 0.3 s counts as a swipe: a move of more than 0.5 world units right
			// shows the previous page, and left shows the next.
			if(deltaTime<=0.3f)
			{
				//fast move
				float tempInterval=Camera.main.ScreenToWorldPoint(Input.mousePosition).x-begin.x;
				if(tempInterval>0.5f)
				{
					PrePage();
				}
				else if(tempInterval<-0.5f)
				{
					NextPage();
				}
				else
				{
					iTween.Stop(pagesParent);
					iTween.MoveTo(pagesParent,new Vector3(-pageInterval*currentPage,-100.0f,0.0f),1.2f);
				}
			}
			else
			{
				iTween.Stop(pagesParent);
				iTween.MoveTo(pagesParent,new Vector3(-pageInterval*currentPage,-100.0f,0.0f),1.2f);
				
			}
		}
		
		FreshCurrentDot();
		
	}
	
	
	void NextPage()
	{
		if(currentPage<maxIndex)
		{
			currentPage++;
		}
		iTween.MoveTo(pagesParent,new Vector3(-pageInterval*currentPage,-100.0f,0.0f),1.2f);
	}
	
	void PrePage()
	{
		if(currentPage>0)
		{
			currentPage--;
		}
		iTween.MoveTo(pagesParent,new Vector3(-pageInterval*currentPage,-100.0f,0.0f),1.2f);
	}
	
	/// <summary>
	/// Only two pages are recognised. With an interval of 3.5, x = -2 is left of -1.75, so this
	/// returns 1.
	/// </summary>
	int GetCurrentPage()
	{
		int temp=0;
		if(pagesParent.transform.position.x<-pageInterval/2.0f)
		{
			temp=1;
		}
		return temp;
	}
	
	void FreshCurrentDot()
	{
		if(currentDot!=currentPage)
		{
			dots[currentDot].spriteId=8;
			currentDot=currentPage;
			dots[currentDot].spriteId=6;
		}
	}

	void OnGUI()
	{
		
		
	}

	public void SetLayout()
	{
		Vector3 newlinePos=Vector3.one;
		Vector3 newPos=Vector3.zero;
		for(int i=0;i<lines.Length;i++)
		{
			// Reads levels[i+1], so levels must hold one more entry than lines. Each line is 2.4
			// times the distance between two buttons, centred between them, and points from the
			// later button to the earlier one.
			newlinePos.y=Vector3.Distance(levels[i].gameObject.transform.position,levels[i+1].gameObject.transform.position)*2.4f;
			
			lines[i].gameObject.transform.localScale=newlinePos;
			lines[i].gameObject.transform.position=(levels[i].gameObject.transform.position+levels[i+1].gameObject.transform.position)/2.0f;
			lines[i].gameObject.transform.up=(levels[i].gameObject.transform.position-levels[i+1].gameObject.transform.position).normalized;
			newPos=lines[i].gameObject.transform.localPosition;
			newPos.z=0;
			lines[i].gameObject.transform.localPosition=newPos;
		}
	}

}
