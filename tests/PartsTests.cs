/*
 * Tests single scripts, some in Level1 and others in a scene named Parts whose objects a lambda
 * builds and captures into the test's locals. Build registers that builder under the name Parts
 * and loads it like any other scene.
 */
using UnityEngine;
using Xunit;
using static Play;

public class PartsTests
{
	/// <summary>Builds a scene of its own for parts that no scene of the start holds.</summary>
	static void Build (System.Action build)
	{
		Application.AddLevel("Parts", build);
		Load("Parts");
	}

	[Fact]
	public void PassagerWrapModesPlaceTheWalkAsTheCommentGives ()
	{
		Load("Level1");
		var passager = Car.GetInstance().passagerControls[0];
		Spline path = passager.getOnSpline;
		passager.offSet = 1.3f;
		// With offSet 1.3, past the end of the path, Once clamps to 1, Loop wraps to 0.3, and
		// PingPong turns back to 2 - 1.3 = 0.7.
		foreach (var (mode, expected) in new[] { (WrapMode.Once, 1f), (WrapMode.Loop, 0.3f), (WrapMode.PingPong, 0.7f) })
		{
			passager.wrapMode = mode;
			passager.InitSpline(path, 1, path, 1);
			Assert.Equal(0, Vector3.Distance(path.GetPositionOnSpline(expected), passager.transform.position), 3);
		}
	}

	[Fact]
	public void RandomSplineGivesARotatedAssignment ()
	{
		RandomSpline random = null;
		Build(() =>
		{
			random = new GameObject("Random").AddComponent<RandomSpline>();
			random.getOnSplines = new Spline[3];
			random.passagers = new PassagerControl[3];
			for (int i = 0; i < 3; i++)
			{
				random.getOnSplines[i] = new GameObject("Path" + i).AddComponent<Spline>();
				new GameObject("Node").transform.parent = random.getOnSplines[i].transform;
				random.passagers[i] = new GameObject("Passager" + i).AddComponent<PassagerControl>();
				random.passagers[i].humanAnimator = random.passagers[i].gameObject.AddComponent<Animator>();
			}
			random.getOffSplines = random.getOnSplines;
			random.getOnSpeed = random.getOffSpeed = new[] { 0.1f, 0.2f, 0.3f };
		});
		int offset = System.Array.IndexOf(random.getOnSplines, random.passagers[0].getOnSpline);
		// The passengers' paths are the path list rotated by one offset, found from the first
		// passenger and expected to be 0 or 1.
		Assert.InRange(offset, 0, 1);
		for (int i = 0; i < 3; i++) Assert.Same(random.getOnSplines[(i + offset) % 3], random.passagers[i].getOnSpline);
	}

	[Fact]
	public void ArrowWrapsAtOneAndAutoLanSwingsWithin220To300 ()
	{
		Load("Level1");
		var arrow = Find<ArrowControl>("Arrow");
		arrow.offsetSpeed = 0.3f;
		Application.RunFrames(4);
		// The texture offset is expected back at 0 after these frames.
		Assert.Equal(0, arrow.arrow.mainTextureOffset.y);
		var lan = Find<AutoLan>("Windmill");
		lan.speed = 400;
		float least = 360, most = 0;
		for (int i = 0; i < 100; i++)
		{
			Application.RunFrames(1);
			// Clamping against the running bound on one side keeps the minimum and maximum yaw
			// over 100 frames; the ranges allow a few degrees past 220 and 300.
			least = Mathf.Clamp(lan.transform.eulerAngles.y, 0, least);
			most = Mathf.Clamp(lan.transform.eulerAngles.y, most, 360);
		}
		Assert.InRange(least, 212, 221);
		Assert.InRange(most, 299, 308);
	}

	[Fact]
	public void DemoControllersSpinByMessageAndReloadTheLevel ()
	{
		tk2dDemoButtonController spinner = null;
		Build(() =>
		{
			spinner = new GameObject("Spinner").AddComponent<tk2dDemoButtonController>();
			spinner.gameObject.AddComponent<tk2dDemoReloadController>();
		});
		spinner.gameObject.SendMessage("SpinLeft");
		Application.RunFrames(50);
		Assert.Equal(4, spinner.transform.eulerAngles.y, 2);
		spinner.gameObject.SendMessage("StopSpinning");
		Application.RunFrames(50);
		Assert.Equal(4, spinner.transform.eulerAngles.y, 2);
		var first = spinner;
		spinner.gameObject.SendMessage("Reload");
		Application.RunFrames(1);
		// The destroyed spinner equals null through the object model's equality; spinner differs
		// from it only if the builder ran again on reload.
		Assert.True(first == null);
		Assert.NotSame(first, spinner);
		Assert.Equal("Parts", Application.loadedLevelName);
	}
}
