/*
 * Drives the Cam scene through Session commands and checks what it shows and logs: the chosen
 * dinosaur and its pose, clip playback and pause, fart effects, zoom, turn and pan limits, front
 * and rear camera switching, and the screenshot, shadow, exit board and return paths. Each test
 * starts from a fresh Session through InCam, which goes through Main and the dinosaur picker
 * before loading Cam. Session.Do clears Lines first, so each Saw checks only the output of the
 * most recent Do call, and the order of Do and Saw calls matters.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Session;

public class CamSceneTests
{
	/// <summary>Main, then the picker's dinosaur, then the Cam scene past its 0.5 s guard.</summary>
	static Session InCam(int dino = 0, params string[] settings) =>
		new Session(settings).Do("wait 0.6", "click BT_changeDinoOn", $"click BT_Dino0{dino}", "wait 0.3", "click BT_GoCam", "wait 1");

	/// <summary>
	/// Single throws when the Dino object has no clip of that name or has more than one, so a
	/// missing clip fails the test with an exception rather than an assertion.
	/// </summary>
	static AnimationState Clip(string name) => GameObject.FindGameObjectWithTag("Dino").GetComponent<Animation>().clips.Single(c => c.name == name);

	[Fact]
	public void C1_ShowsTheChosenDinosaurItsPoseAndTheMirroredFrontCamera()
	{
		var s = InCam(2);
		Assert.Equal("Cam", Engine.LoadedScene);
		Assert.Equal("Spino", GameObject.FindGameObjectWithTag("Dino").name);
		Assert.NotNull(Obj("Pose_Spino"));
		Assert.Null(Obj("Pose_Rex"));
		Assert.Equal("Idle", Get<UILabel>("L_Idle").text);
		// A positive time shows the Idle clip has been advancing during InCam's final one-second
		// wait.
		Assert.True(Clip("Idle").time > 0);
		Assert.True(s.Saw("[device] camera 'Front Camera' playing"));
		Assert.True(Obj("WebTexture").transform.localScale.x < 0);
	}

	[Fact]
	public void C2_ClipsPlayAndPauseFreezesAndResumes()
	{
		var s = InCam().Do("click BT_Walk", "wait 0.5");
		Assert.True(s.Saw("[anim] Rex plays clip Walk"));
		s.Do("click BT_Play");
		Assert.Equal("BT_PL", Get<UISprite>("S_Play").spriteName);
		// The time is read right after the pause click, so the next assertion shows it does not
		// move during half a second of paused play.
		var frozen = Clip("Walk").time;
		s.Do("wait 0.5");
		Assert.Equal(frozen, Clip("Walk").time);
		// The second BT_Play click resumes, and the footstep event is sent directly so the sound
		// check does not depend on clip timing.
		s.Do("click BT_Play", "wait 0.5", "send Rex S___Foot");
		Assert.True(Clip("Walk").time > frozen);
		Assert.True(s.Saw("[sound] Rex plays FootS"));
	}

	[Fact]
	public void C2_FartPuffsArePlacedPerSpeciesAndPauseSwapsThemForTheEmitter()
	{
		var s = InCam(1).Do("click BT_Fart", "send Tricera FX_Fart");
		// Positions are compared as formatted strings rather than as exact floats.
		Assert.Equal(new Vector3(2.23f, -1.56f, 0).ToString(), Obj("FX_Fart(Clone)").transform.localPosition.ToString());
		s.Do("click BT_Play");
		Assert.Null(Obj("FX_Fart(Clone)"));
		Assert.True(Get<ParticleEmitter>("EF_Farting").emit);
		s.Do("click BT_Play");
		Assert.False(Get<ParticleEmitter>("EF_Farting").emit);
		// After BT_Idle, the same FX_Fart event must spawn no puff.
		s.Do("click BT_Idle", "send Tricera FX_Fart");
		Assert.Null(Obj("FX_Fart(Clone)"));
	}

	[Fact]
	public void C3_PinchZoomsDragTurnsAndArrowsPanWithinLimits()
	{
		var s = InCam().Do("pinch 300 100");
		Assert.True(Camera.main.fieldOfView > 30);
		var model = Obj("DinoModel").transform;
		s.Do("wait 5");
		// Five seconds let the model settle at 180 degrees before a 300-pixel rightward drag turns
		// it to 150.
		Assert.Equal(180, model.eulerAngles.y, tolerance: 1);
		s.Do("drag 300 300 600 300", "wait 3");
		Assert.Equal(150, model.eulerAngles.y, tolerance: 1);
		s.Do("click BT_CamReset", "press BT_CamRD", "wait 10", "release BT_CamRD", "wait 2");
		// With the 1280x720 screen the first term is 6 * 1.3334 ≈ 8.0. At field of view 30 the
		// second term is 0, and at 40 it adds (40/30 - 1) * 12 = 4. The range accepts 0.1 below
		// and 0.3 above this limit.
		var limit = 6 * (1280f / 720 / 1.3333f) + (Camera.main.fieldOfView / 30 - 1) * 12;
		Assert.InRange(model.position.x, limit - 0.1f, limit + 0.3f);
		s.Do("click BT_CamReset", "wait 3");
		Assert.InRange(model.position.x, -0.05f, 0.05f);
		s.Do("drag 300 300 300 500", "wait 2");
		// With precision 1 this asserts that a vertical drag leaves the camera's x rotation
		// visibly away from zero.
		Assert.NotEqual(0, Camera.main.transform.eulerAngles.x, 1);
	}

	[Fact]
	public void C4_GoFrontSwapsCamerasWithAOneSecondLock()
	{
		var s = InCam().Do("click BT_Front");
		Assert.Equal("FRONT", Get<UILabel>("L_Front").text);
		Assert.True(s.Saw("[device] camera 'Rear Camera' playing"));
		// This second click comes within a second of the first, so the label must not change.
		s.Do("click BT_Front");
		Assert.Equal("FRONT", Get<UILabel>("L_Front").text);
		s.Do("wait 1", "click BT_Front");
		Assert.Equal("REAR", Get<UILabel>("L_Front").text);
		Assert.True(Obj("WebTexture").transform.localScale.x < 0);
	}

	[Fact]
	public void WithOneCameraTheToggleIsHiddenAndTheShadowButtonMoves()
	{
		// The "cameras 1" setting is applied in the Session constructor, before the first frame.
		InCam(0, "cameras 1");
		Assert.False(Obj("BT_Front").activeSelf);
		Assert.Equal(new Vector3(64, 424, 0).ToString(), Obj("BT_Shadow").transform.localPosition.ToString());
	}

	[Fact]
	public void C5_ScreenshotShadowExitBoardAndBackToMain()
	{
		var s = InCam(4).Do("click BT_Play_Cam");
		Assert.True(s.Saw("[file] screenshot saved to") && s.Saw("[sound] Root plays CamS"));
		s.Do("click BT_Shadow");
		Assert.False(Obj("Shadow").activeSelf);
		Assert.Equal("ON", Get<UILabel>("L_Shadow").text);
		// With the exit board open, the Walk click must start no clip.
		s.Do("key up", "click BT_Walk");
		Assert.True(Obj("BD_Exit").activeSelf);
		Assert.False(s.Saw("plays clip Walk"));
		// The 0.3 s wait after BT_MenuOff comes before input counts again.
		s.Do("click BT_MenuOff", "wait 0.3", "click BT_Walk");
		Assert.False(Obj("BD_Exit").activeSelf);
		Assert.True(s.Saw("plays clip Walk"));
		s.Do("click BT_GoMain", "wait 0.5");
		Assert.True(s.Saw("[device] camera 'Front Camera' stopped"));
		Assert.Equal("Main", Engine.LoadedScene);
		// Back in Main, the dinosaur chosen with InCam(4) stays in place.
		Assert.Equal("Brachio", GameObject.FindGameObjectWithTag("Dino").name);
	}
}
