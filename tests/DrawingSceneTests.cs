/*
 * Exercises the Drawing scene: which skin and frame load for the chosen dinosaur, how taps and
 * drags stamp colour onto the dinosaur's texture, when a press turns the model instead of
 * painting, the tool and brush-size controls, clearing, patterns and saving, and how open panels
 * block painting. Pixel always reads DinoTex.RexTex, so its checks only hold while Rex, which
 * InDrawing's default of 0 picks, is the chosen dinosaur. Colours are compared through their
 * ToString forms.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Session;

public class DrawingSceneTests
{
	static Session InDrawing(int dino = 0) =>
		new Session().Do("wait 0.1", "click BT_changeDinoOn", $"click BT_Dino0{dino}", "wait 0.3", "click BT_Draw", "wait 0.3");

	static string Pixel(int x, int y) => DinoTex.RexTex.GetPixel(x, y).ToString();
	static readonly string Red = new Color(1, 0, 0).ToString(), White = Color.white.ToString(), Black = Color.black.ToString();

	[Fact]
	public void D1_ShowsTheChosenSkinItsFrameAndLabels()
	{
		InDrawing(3);
		Assert.True(Obj("Stego").activeSelf);
		Assert.Same(DinoTex.SteTex, Get<GUITexture>("Canvas").texture);
		Assert.Same(DinoTex.SteTex, Get<Renderer>("Body").material.mainTexture);
		Assert.Equal("StegoF(Clone)", Get<GUITexture>("Frame").texture.name);
		Assert.Equal("Home", Get<UILabel>("L_Home").text);
		Assert.Equal("Size:3", Get<UILabel>("L_Scale").text);
	}

	[Fact]
	public void D2_APressStampsTheChosenColourOnTheSkinShownHereAndInMain()
	{
		var s = InDrawing().Do("color 1 0 0", "tap 100 100");
		// A tap at (100, 100) at the starting size 3 covers at least the corners 92 and 107 in
		// both axes, while 108 on the tap's row stays white.
		Assert.Equal(Red, Pixel(92, 92));
		Assert.Equal(Red, Pixel(107, 107));
		Assert.Equal(White, Pixel(108, 100));
		s.Do("click BT_Home", "wait 0.3");
		Assert.Equal("Main", Engine.LoadedScene);
		// Main shows the same texture object that was painted in Drawing, so the stamp carries
		// over without a copy.
		Assert.Same(DinoTex.RexTex, Get<Renderer>("Body").material.mainTexture);
		Assert.Equal(Red, Pixel(100, 100));
	}

	[Fact]
	public void AStrokeStampsAlongThePointersPath()
	{
		InDrawing().Do("color 0 0 1", "drag 100 200 300 200");
		var blue = new Color(0, 0, 1).ToString();
		// The drag is sampled every 50 pixels along its path, and a point 30 pixels off the path
		// stays unpainted.
		foreach (var x in new[] { 100, 150, 200, 250, 300 }) Assert.Equal(blue, Pixel(x, 200));
		Assert.Equal(White, Pixel(200, 230));
	}

	[Fact]
	public void APressThatStartsRightOfTheCanvasTurnsTheModelAndPaintsNothing()
	{
		// The five-second wait lets the model settle before the drag from x 800, right of the
		// canvas, turns Root to 190 and tilts RootCam to 340.
		var s = InDrawing().Do("wait 5", "color 1 0 0", "drag 800 300 1000 400", "wait 3");
		Assert.Equal(190, Obj("Root").transform.eulerAngles.y, tolerance: 1);
		Assert.Equal(340, Obj("RootCam").transform.eulerAngles.x, tolerance: 1);
		// A drag that begins right of the canvas paints nothing, even after it moves over the
		// canvas.
		s.Do("drag 800 100 100 100");
		Assert.Equal(White, Pixel(100, 100));
	}

	[Fact]
	public void D3_ToolsSwitchSetsAndResetTheColourWhileUnpaid()
	{
		var s = InDrawing().Do("color 1 0 0", "click BT_Tool01");
		Assert.True(Obj("PaintSet").activeSelf);
		Assert.False(Obj("BrushSet").activeSelf);
		Assert.True(Get<Animator>("Paint00").GetBool("On"));
		s.Do("tap 100 100");
		// Red is still the chosen colour, yet while unpaid, switching tools resets the stamp to
		// black, and three locks are shown.
		Assert.Equal(Black, Pixel(100, 100));
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Lock").Length);
	}

	[Fact]
	public void BrushSizeCyclesOneToFive()
	{
		var s = InDrawing().Do("click BT_CBrush", "click BT_CBrush", "click BT_CBrush", "click BT_CBrush", "click BT_CBrush");
		// Starting from size 3, five clicks go 4, 5, then wrap to 1, 2 and back to 3, where the
		// brush sprite is 72 wide.
		Assert.Equal(new[] { "Size:4", "Size:5", "Size:1", "Size:2", "Size:3" }, s.Lines.Where(l => l.StartsWith("[label] L_Scale")).Select(l => l.Substring(17)));
		Assert.Equal(72, Get<UISprite>("S_Brush").width);
	}

	[Fact]
	public void D3_ClearPatternAndSave()
	{
		var s = InDrawing().Do("color 1 0 0", "tap 100 100", "click BT_Rex00");
		Assert.Equal(White, Pixel(100, 100));
		var pattern = new Texture2D(512, 512);
		for (int y = 0; y < 512; y++)
			for (int x = 0; x < 512; x++) pattern.SetPixel(x, y, y == 10 && x < 256 ? new Color(0, 1, 0) : new Color(0, 0, 0, 0));
		// The pattern has a green row at y 10 for x below 256 and fully transparent pixels
		// everywhere else.
		Get<Drawing>("Canvas").tRex0 = pattern;
		s.Do("tap 300 300", "click BT_Rex01");
		// After BT_Rex01 the green row shows, the row beyond x 256 is white, and the earlier red
		// stamp at (300, 300) is kept.
		Assert.Equal(new Color(0, 1, 0).ToString(), Pixel(100, 10));
		Assert.Equal(White, Pixel(300, 10));
		Assert.Equal(Red, Pixel(300, 300));
		s.Do("click BT_Save");
		var saved = new Texture2D(1, 1);
		// Save.png is read from the parent of Application.dataPath, which Session points into a
		// temporary folder.
		saved.LoadImage(File.ReadAllBytes(Path.Combine(Application.dataPath, "..", "Save.png")));
		Assert.Equal(Red, saved.GetPixel(300, 300).ToString());
		Assert.True(s.Saw("Save.png"));
		s.Do("wait 1");
		Assert.Equal(512, Get<GUITexture>("KK").texture.width);
	}

	[Fact]
	public void D4_StoreAndExitBoardLockTouchUntilClosed()
	{
		// While the store panel is open, a tap leaves the skin white.
		var s = InDrawing().Do("click BT_GoStore", "wait 0.4", "color 1 0 0", "tap 100 100");
		Assert.True(Obj("P_Payment").activeSelf);
		Assert.Equal(White, Pixel(100, 100));
		s.Do("click BT_ExitStore", "wait 0.3", "tap 100 100");
		Assert.False(Obj("P_Payment").activeSelf);
		Assert.Equal(Red, Pixel(100, 100));
		s.Do("key up", "tap 200 200");
		Assert.True(Obj("BD_Exit").activeSelf);
		Assert.Equal(White, Pixel(200, 200));
		// As with the store, painting only works again once the board is closed and 0.3 s have
		// passed.
		s.Do("click BT_MenuOff", "wait 0.3", "tap 200 200");
		Assert.False(Obj("BD_Exit").activeSelf);
		Assert.Equal(Red, Pixel(200, 200));
	}
}
