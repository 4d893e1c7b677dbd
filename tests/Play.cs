using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	/// <summary>Loads a scene from a clean start and runs its first frame (Start, Update).</summary>
	public static void Load (string scene)
	{
		Scenes.Register();
		GameData.Reset();
		Input.touches = new Touch[0];
		Application.LoadLevel(scene);
		Application.RunFrames(2);
	}

	public static T Find<T> (string name) where T : Component => GameObject.Find(name).GetComponent<T>();
}
