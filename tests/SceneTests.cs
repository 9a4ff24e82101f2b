/*
 * Checks scene-level behaviour through Run: the runway show started from the titai button or from
 * the app, camera zoom and figure turning by touch, the flash and loading effects, the runway
 * camera's tween, and the logging when the figure model is missing from the served folder. Taps
 * are given in screen pixels, and an optional third number makes a double tap; waits are in
 * seconds.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SceneTests
{
	[Fact]
	public void TheFigureWalksTheRunwayAndComesBack()
	{
		// A top is worn first, so the test can see the show drop the cloth components and keep the
		// count.
		Run.Start("wait 1", "send UIRoot UILoadPic " + Run.File("goods"), "wait 1", "click http://api.shop.example/models/top_a01", "wait 1");
		GameObject human = HumanUserControlInfo.humanObj;
		string printed = Run.Commands("click titai", "wait 1");
		Assert.Contains("ExternalCall TShowGameStart()", printed);
		Assert.NotNull(Run.Find("Runway"));
		Assert.True(human.GetComponent<Animation>().IsPlaying("show"));
		Assert.True(human.transform.position.z > 0.5f);
		Assert.Empty(human.GetComponentsInChildren<SkinnedCloth>());

		printed = Run.Commands("wait 10");
		Assert.Contains("ExternalCall TShowGameOver()", printed);
		Assert.Null(Run.Find("Runway"));
		// The same figure object comes back from the runway, reset to the origin and unrotated,
		// with its count label still at 1.
		Assert.Same(human, Run.Find("HumanModel"));
		Assert.Equal(Vector3.zero, human.transform.position);
		Assert.Equal(Vector3.zero, human.transform.eulerAngles);
		Assert.Equal("1", Run.Label("liulan/Labelcount"));

		// The app's TShowEvent is expected to run the whole show again within 11 s and to bring
		// UIRoot back.
		printed = Run.Commands("send 3DRoom TShowEvent", "wait 11");
		Assert.Contains("ExternalCall TShowGameStart()", printed);
		Assert.Contains("ExternalCall TShowGameOver()", printed);
		Assert.NotNull(Run.Find("UIRoot"));
	}

	[Fact]
	public void ADoubleTapZoomsOntoTheHeadADragMovesAndTurnsAndATapOnThePanelZoomsNothing()
	{
		// A double tap at 320, 800 moves the camera to y 1.51 and z -0.6.
		Run.Start("wait 1", "tap 320 800 2", "release", "wait 1");
		Transform camera = Run.Find("SceneCamera").transform;
		Assert.Equal(1.51f, camera.position.y, 2);
		Assert.Equal(-0.6f, camera.position.z, 2);

		// A tap and drag lowers the camera by 0.05 and turns the figure to 340 degrees. A further
		// double tap returns the camera to 0, 1, -3.
		Run.Commands("tap 320 500", "drag 3 3", "release");
		Assert.Equal(1.46f, camera.position.y, 2);
		Assert.Equal(340f, HumanUserControlInfo.humanObj.transform.eulerAngles.y, 1);

		Run.Commands("tap 320 500 2", "release", "wait 1");
		Assert.Equal(new Vector3(0, 1, -3), camera.position);

		// A double tap at 560, 144 falls on the panel: the status line is printed and the camera
		// does not move.
		string printed = Run.Commands("tap 560 144 2", "release", "wait 1");
		Assert.Contains("点击状态:NULL", printed);
		Assert.Equal(new Vector3(0, 1, -3), camera.position);
	}

	[Fact]
	public void TheZoomTargetFollowsTheHeightTapped()
	{
		Run.Start("wait 1", "tap 320 600 2", "release", "wait 1");
		Transform camera = Run.Find("SceneCamera").transform;
		Assert.Equal(1.08f, camera.position.y, 2);
		// The first double tap zooms back out. The tap at 200 then targets y 0.5, and the camera
		// stops at z -1.
		Run.Commands("tap 320 600 2", "release", "wait 1", "tap 320 200 2", "release", "wait 1");
		Assert.Equal(0.5f, camera.position.y, 2);
		Assert.Equal(-1f, camera.position.z, 2);
	}

	[Fact]
	public void TheUIEffectsRun()
	{
		Run.Start("wait 1", "send 3DRoom androidComeBodyInfo " + Run.File("body"));
		GameObject tip = Run.Find("TipPanel1");
		tip.SetActive(false);
		// Init copies the body-size labels from the tieshi panel into the Flash panel.
		Run.Commands("send FlashLight Init");
		Assert.Equal("M", Run.Label("Flash/shangyima"));
		Assert.Equal(Run.Label("tieshi/qunku1"), Run.Label("Flash/qunku"));

		// After 5.5 s the flash is running and the loader is turning, and Content2 can no longer
		// be found.
		Run.Commands("wait 5.5");
		Assert.True(Run.Find("FlashBG").activeSelf);
		float x = Run.Find("FlashLight").transform.localPosition.x;
		Assert.InRange(x, -0.99f, 0.99f);
		Assert.NotEqual(0f, Run.Find("Loading").transform.eulerAngles.z);
		Assert.Null(Run.Find("Content2"));

		Run.Commands("tap 100 500", "release");
		Assert.True(tip.activeSelf);

		// Double-tap zoom still reaches y 1.51 after the effects have run again.
		Run.Commands("tap 320 800 2", "release", "send FlashLight Init", "wait 1");
		Assert.Equal(1.51f, Run.Find("SceneCamera").transform.position.y, 2);
	}

	[Fact]
	public void TheRunwayCameraMovesToAPointAndBack()
	{
		Run.Start("wait 1");
		// The figure is kept across LoadScene(1), so the runway scene has it.
		Object.DontDestroyOnLoad(HumanUserControlInfo.humanObj);
		Player.LoadScene(1);
		Run.Commands("wait 0.1");
		Transform camera = Run.Find("RunwayCamera").transform;
		CameraMove.instance.ItweenMoveTo(1f, CameraMove.instance.cameraPoint1);
		// The one-second move reaches CameraPoint1 by 1.6 s. By 4.7 s the camera has returned to
		// CameraPoint0.
		Run.Commands("wait 1.6");
		Assert.Equal(Run.Find("CameraPoint1").transform.position, camera.position);
		Run.Commands("wait 3.1");
		Assert.Equal(Run.Find("CameraPoint0").transform.position, camera.position);
	}

	[Fact]
	public void AMissingFigureModelIsLoggedAndTheOverlayStays()
	{
		// The folder is kept between runs. WriteAllText overwrites android_mod, and the file is
		// deleted before the second start.
		string web = Path.Combine(Path.GetTempPath(), "fitting-room-web");
		Directory.CreateDirectory(Path.Combine(web, "api.shop.example"));
		// android_mod holds a model URL that maps to models/missing under this folder. That file
		// does not exist, so the 404 line carries the full URL.
		File.WriteAllText(Path.Combine(web, "api.shop.example", "android_mod"), "http://api.shop.example/models/missing");
		string printed = Run.StartServedFrom(web, "wait 1");
		Assert.Contains("ERROR: 404 Not Found: http://api.shop.example/models/missing", printed);
		Assert.Null(Run.Find("HumanModel"));
		Assert.True(Run.Find("pingbi").activeSelf);

		File.Delete(Path.Combine(web, "api.shop.example", "android_mod"));
		// With android_mod gone, its own request fails, the figure never finishes loading, and the
		// stored humanInfo preference is left unchanged.
		printed = Run.StartServedFrom(web, "prefs humanInfo http://api.shop.example/models/woman", "wait 1");
		Assert.Contains("ERROR: 404 Not Found: http://api.shop.example/android_mod", printed);
		Assert.DoesNotContain("LoadHumanOver", printed);
		Assert.Equal("http://api.shop.example/models/woman", PlayerPrefs.GetString("humanInfo"));
	}
}
