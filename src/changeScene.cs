/*
 * Loads the scene named in the static changeSceneName asynchronously and shows its load progress,
 * from 0 to 1, as text each frame.
 */
using UnityEngine;
using System.Collections;

public class changeScene : MonoBehaviour {
			
		public static string changeSceneName = "sad";
		AsyncOperation async;
		
		public tk2dTextMesh text;
		
		
		void Start () 
	{
			
			StartCoroutine(loadScene());
	}
	
	IEnumerator loadScene(){
		
			async = Application.LoadLevelAsync(changeSceneName);
			
			yield return async;
	}
		
		// Update is called once per frame
		void Update()
		{
                text.text = ""+async.progress;
                text.Commit();
        }
}
