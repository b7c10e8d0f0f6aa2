/*
 * Tests drive the viewer the way its start does: Viewer.Feed takes each line and PlayerLoop.Step
 * runs the frames, then the test reads back HomeSwitch's fields or the tagged parts. The home
 * field's initializer builds a fresh scene for every test. Dispose restores the culture captured
 * next to it.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test builds the viewer's scene through its start. The stand-in's scene is one per process, so
// the tests stay in this one class, which xunit never runs in parallel.
public class ViewerTests : IDisposable {
	/// <summary>
	/// xunit makes a new instance for each test, so this runs before each one, and NewScene drops
	/// the objects, keys and tilt that the last test left.
	/// </summary>
	readonly HomeSwitch home = Viewer.Build();
	readonly CultureInfo culture = CultureInfo.CurrentCulture;

	// A test may set a comma-decimal culture, as a German phone has; this puts the first one back.
	public void Dispose() {
		CultureInfo.CurrentCulture = culture;
	}

	// Feeds one line of input, then runs that many frames.
	static void Run(string line, int frames = 1) {
		Viewer.Feed(line);
		for (int i = 0; i < frames; i++) {
			PlayerLoop.Step();
		}
	}

	// Where the camera has nearly come to after a line and a hundred frames.
	float GlideAfter(string line) {
		Run(line, 100);
		return (float)Math.Round(home.transform.position.x, 2);
	}

	static string TextureName(GameObject part) {
		// Null when the part has had no texture set.
		return part.renderer.material.mainTexture?.name;
	}

	[Fact]
	public void StartPrintsEachFrameAndGoesOnAfterAFailingLine() {
		StringWriter output = new StringWriter();
		// Only the output is put back afterwards, so the xunit runner's console stays in use by
		// later tests.
		TextWriter console = Console.Out;
		Console.SetIn(new StringReader("NoSuchMethod x\nQ\n"));
		Console.SetOut(output);
		Viewer.Main();
		Console.SetOut(console);
		string[] lines = output.ToString().Split(Environment.NewLine);
		// No MonoBehaviour on the camera object has NoSuchMethod, so SendMessage throws; Main
		// prints the error and still runs and prints that frame.
		Assert.StartsWith("MissingMethodException", lines[0]);
		Assert.Contains("| wall - shown |", lines[1]);
		Assert.Contains("| wall bluetexture shown |", lines[2]);
	}

	[Fact]
	public void KeysRetextureTheRoomOnceAndSwitchTheAnimation() {
		Run("W");
		// The second frame has no key down, which checks that a held line does not retexture
		// again.
		Run("Q", 2);
		Run("V");
		Assert.Equal("bluetexture", TextureName(home.wall));
		Assert.Equal("door2texture", TextureName(home.door));
		Run("P");
		Assert.True(home.animcamera.animation.enabled);
		Run("O");
		Assert.False(home.animcamera.animation.enabled);
	}

	[Fact]
	public void ChangeColorMessagesRetextureEveryTaggedPartAndUnknownNamesLeaveThem() {
		GameObject[] parts = { home.right, home.left, home.wall, home.floor, home.bed, home.chair, home.door };
		// A second object under each part's tag, as a room with two walls has.
		GameObject[] seconds = parts.Select(part => Viewer.Part(part.name + "2", part.tag)).ToArray();
		Run("ChangeRightColor Pic5");
		Run("ChangeLeftColor Pic10");
		Run("ChangeWallColor Green");
		Run("ChangeFloorColor Check2");
		Run("ChangeBedColor Bed3");
		Run("ChangeChairColor Chair2");
		Run("ChangeDoorColor Door1");
		Run("ChangeWallColor Purple");
		string[] textures = { "pic5texture", "pic10texture", "greentexture", "check2texture", "bed3texture", "chair2texture", "door1texture" };
		Assert.Equal(textures, parts.Select(TextureName));
		Assert.Equal(textures, seconds.Select(TextureName));
	}

	[Fact]
	public void CameraGlidesTowardTheOffsetAndAMalformedOffsetSendsItToTheZeroStop() {
		Run("SetCamOffset 1.0");
		Assert.Equal(0.2f, home.transform.position.x, 0.001f);
		Assert.Equal(2f, GlideAfter(""));
		Assert.Equal(-2f, GlideAfter("SetCamOffset one"));
	}

	[Fact]
	public void SwipesStepOneStopAndHoldAtTheEndsOnACommaDecimalDevice() {
		// The culture is put back by Dispose after the test.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		Assert.Equal(2f, GlideAfter("SetSimulateCamOffset LEFT"));
		Assert.Equal(2f, GlideAfter("SetSimulateCamOffset LEFT"));
		Assert.Equal(0f, GlideAfter("SetSimulateCamOffset RIGHT"));
		Assert.Equal(-2f, GlideAfter("SetSimulateCamOffset RIGHT"));
		Assert.Equal(-2f, GlideAfter("SetSimulateCamOffset RIGHT"));
	}

	[Fact]
	public void SetRotationSpinsTheCubeAndNoStopsIt() {
		Transform cube = GameObject.FindGameObjectsWithTag("CubeTag")[0].transform;
		Run("SetRotation yes", 6);
		Assert.Equal(-1f, cube.eulerAngles.y, 0.001f);
		Run("SetRotation no", 6);
		Assert.Equal(-1f, cube.eulerAngles.y, 0.001f);
	}

	[Fact]
	public void AccelerometerCameraTurnsUnderATiltWhileAccelIsOn() {
		Transform camera = home.accamera1.transform;
		// Accel turns y by x times deltaTime times speed: 0.6 × 1/60 × 10 = 0.1 degrees a frame,
		// 0.6 after six frames; pitch stays still because y is 0.
		Run("tilt 0.6,0,-0.8", 6);
		float turned = camera.eulerAngles.y;
		Assert.Equal(0.6f, turned, 0.001f);
		Run("SetAccel yes", 6);
		Assert.Equal(turned, camera.eulerAngles.y);
		Run("SetAccel no", 6);
		Assert.True(camera.eulerAngles.y > turned);
	}

	[Fact]
	public void SetAnimationSwitchesTheAnimationAndCamera2Oppositely() {
		Run("SetAnimation yes");
		Assert.True(home.animcamera.animation.enabled);
		Assert.False(home.Camera2.active);
		Run("SetAnimation no");
		Assert.False(home.animcamera.animation.enabled);
		Assert.True(home.Camera2.active);
	}

	[Theory]
	[InlineData("SetAster", "AsterTag")]
	[InlineData("SetSpark", "SparkTag")]
	public void EffectsShowOnYesAndHideOnAnythingElse(string method, string tag) {
		Renderer effect = GameObject.FindGameObjectsWithTag(tag)[0].renderer;
		Run(method + " no");
		Assert.False(effect.enabled);
		Run(method + " yes");
		Assert.True(effect.enabled);
	}

	[Fact]
	public void TouchReadsFromTheBottomOfTheScreenAndNeedsAComma() {
		Run("SendTouchXY 100,100");
		// 980 is Screen.height, 1080, minus the touch's 100.
		Assert.Equal("(100,980)", home.touchCoord.text);
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		Run("SendTouchXY 100.0,100.0");
		Assert.Equal("(100,980)", home.touchCoord.text);
		// Call rethrows the method's own exception rather than TargetInvocationException, so the
		// exception this test expects reaches Feed.
		Assert.Throws<IndexOutOfRangeException>(() => Viewer.Feed("SendTouchXY 100"));
	}
}
