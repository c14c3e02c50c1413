/*
 * Drives the debug overlay and the stand-alone debug components through a GameHost started with
 * debug: true. It sends text scripts of gui, edit, touch and wait commands, then reads component
 * state, often private fields through reflection. Several tests set static values, such as
 * AiCreator.minCreateDistance, AiMap.limitLane, the screen size and Console.Error, and put them
 * back in finally blocks. The last tests build AiMap, Road.TimeQueen, BW_Slider and
 * CT_Progress_bar directly and check their arithmetic.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The debug overlay (debug mode only) and the stand-alone components.</summary>
public class DebugTests
{
	/// <summary>
	/// Looks a scene object up by name through Game.find and returns its component of type T; a
	/// missing object or component is not checked here.
	/// </summary>
	static T get<T>(string name) where T : Component
	{
		return Game.find(name).GetComponent<T>();
	}

	/// <summary>
	/// Reads a non-public instance field through reflection, so tests can see internal state such
	/// as a slider's layout rects. Only fields declared on the object's own runtime type are found,
	/// not private fields of a base class.
	/// </summary>
	static T field<T>(object o, string name)
	{
		return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
	}

	[Fact]
	public void PanelSliderFieldSetsTheValue()
	{
		// Saved because the script's minS edit writes this static, which outlives the test.
		float min = AiCreator.minCreateDistance;
		try
		{
			// A lone minus sign or a number not yet typed to its end stays in the field; the second
			// click on Scale opens its range field.
			Game.start(debug: true).run("gui False\ngui Scale\nedit 1 -\nedit - 0.\nedit 0. 0.5\nedit 0.5 -1\ngui minS\nedit 30 45"
				+ "\ngui Scale\nedit 2 -\nedit - 3");
			// The engine refuses a scale below 0.
			Assert.Equal(0.5f, Time.timeScale);
			Assert.Equal(45f, AiCreator.minCreateDistance);
			// After the second click on Scale, "edit 2 -" then "edit - 3" go into the range field,
			// so the private static SLD_Time_Scale slider ends with a range of 3.
			Assert.Equal(3f, ((BW_Slider)typeof(BW_GUI_Controler).GetField("SLD_Time_Scale", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).range);
		}
		finally
		{
			// Restores the static the script changed, even when an assertion above fails.
			AiCreator.minCreateDistance = min;
		}
	}

	[Fact]
	public void NormalModeHoldsNoDebugObject()
	{
		// Started without debug, so each name in the list must be absent from the whole scene.
		Game.start();
		string[] debug = { "BW_GUI_Controler", "BW_Info_Controler", "BW_Info_Printer", "BW_Info_Camera", "BW_Info_Screen_Path",
			"FPS", "FpsTest", "SpeedPointerRotate", "ProgressBar", "CT_Progress_bar", "UIList", "Tool_PackAtlaTextures" };
		Assert.DoesNotContain(Host.SceneObjects(), go => debug.Contains(go.name));
	}

	[Fact]
	public void ReadoutsPickTheirFontAndScaleToTheScreenAndTheModelIsMeasured()
	{
		TextWriter error = System.Console.Error;
		StringWriter log = new StringWriter();
		// The font, offset and inset expected below hold for this 400×240 screen; the finally
		// block puts the 800×480 size back.
		Host.SetScreen(400, 240);
		try
		{
			// Error output is captured, so any error written during the start and first frame
			// makes the empty-string check fail.
			System.Console.SetError(log);
			Game.start(debug: true).run("wait 1");
			GUIText fps = get<GUIText>("FPS");
			Assert.Equal("font_middle", fps.font.name);
			Assert.Equal(new Vector2(2f, -2f), fps.pixelOffset);
			Assert.Equal(new Rect(5, 5, 64, 8), get<GUITexture>("CT_Progress_bar").pixelInset);
			Assert.Equal("", log.ToString());
		}
		finally
		{
			Host.SetScreen(800, 480);
			System.Console.SetError(error);
		}
	}

	[Fact]
	public void ReadoutsFollowTheGame()
	{
		GameHost host = Game.start(debug: true);
		host.run("click btPlay\nwait 150");
		BW_Info_Controler.display("hello");
		Assert.Equal("BW_Info_Printer\nhello\n", get<GUIText>("BW_Info_Printer").text);
		GUIText fps = get<GUIText>("FPS");
		// After 150 frames the readout is expected at 30 or just under, so the pattern accepts
		// values starting 29.9 or 30.
		Assert.Matches("^(29\\.9|30)[0-9.]*  FPS$", fps.text);
		// The frame readout is 1/deltaTime truncated toward zero by the int cast.
		Assert.Equal("frame:" + (int)(1f / Time.deltaTime), get<GUIText>("FpsTest").text);
		Assert.Equal(Color.yellow, get<GUIText>("FpsTest").material.color);
		Assert.True(UIPlaying.showSpeedf > 0);
		// The needle maps a speed of 0 to 300 onto -160 to 68.6 degrees. At a speed of 150 it is
		// -160 + 0.5 × 228.6 = -45.7, compared to 3 decimal places.
		Assert.Equal(-160f + UIPlaying.showSpeedf / 300 * 228.6f, get<SpeedPointerRotate>("SpeedPointerRotate").rotAngle, 3);
	}

	[Fact]
	public void PrinterKeepsItsLast15LinesAndTakesItsButtons()
	{
		GameHost host = Game.start(debug: true);
		// Scene2 is loaded and given two frames, so its printer exists before lines are sent.
		Application.LoadLevel(Scene2.index);
		host.frames(2);
		GUIText text = get<GUIText>("BW_Info_Printer");
		// Twenty lines go into a printer that keeps 15, so l0 to l4 drop out and l5 to l19 remain
		// under the title line.
		for (int i = 0; i < 20; i++)
		{
			BW_Info_Controler.display("l" + i);
		}
		// Addressed to another printer, so this printer's text must stay unchanged.
		BW_Info_Controler.display("other printer", "x");
		Assert.Equal("BW_Info_Printer\n" + string.Join("", Enumerable.Range(5, 15).Select(i => "l" + i + "\n")), text.text);
		// gui P pauses the printer, so the "paused" line is not added and the text still ends with
		// l19.
		host.run("gui P");
		BW_Info_Controler.display("BW_Info_Printer", "paused");
		Assert.EndsWith("l19\n", text.text);
		// P again ends the pause, and C then clears the printer down to its title line.
		host.run("gui P\ngui C");
		Assert.Equal("BW_Info_Printer\n", text.text);
		host.run("gui H");
		Assert.False(text.enabled);
	}

	[Fact]
	public void TouchPathKeepsPointsAStepApartFromTheLastOne()
	{
		GameHost host = Game.start(debug: true);
		// Touches at x 400, 404 and 420, one frame apart. The test expects the 4-pixel move to be
		// dropped and the 16-pixel move to be kept, leaving 420,300 as the second point.
		host.run("touch 400 300\nwait 1\ntouch 404 300\nwait 1\ntouch 420 300\nwait 1");
		// screenPoints is a private buffer; its tail property and points array are read through
		// reflection, and tail is expected to be 2.
		object points = field<object>(get<BW_Info_Screen_Path>("BW_Info_Screen_Path"), "screenPoints");
		Assert.Equal(2, (int)points.GetType().GetProperty("tail").GetValue(points));
		Assert.Equal(new Vector2(420, 300), ((Vector2[])points.GetType().GetField("points").GetValue(points))[1]);
	}

	[Fact]
	public void ListFollowsADragAndReturnsFromPastItsTop()
	{
		GameHost host = Game.start(debug: true);
		Transform list = Game.find("UIList").transform;
		float top = list.position.y;
		// A 96-pixel drag on the 480-pixel screen moves the list down by 96 / 480 = 0.2.
		host.run("touch 400 300\nwait 1\ntouch 400 204\nwait 1");
		Assert.Equal(top - 0.2f, list.position.y, 4);
		// Released past its top, the list is back at its starting y within 10 frames.
		host.run("untouch\nwait 10");
		Assert.Equal(top, list.position.y, 4);
	}

	[Fact]
	public void ReleasedListCoastsThenStopsOrBouncesOffItsBottom()
	{
		GameHost host = Game.start(debug: true);
		Transform list = Game.find("UIList").transform;
		float top = list.position.y;
		// A 60-pixel drag, then release: the list keeps moving after the touch ends and has come
		// to rest within 30 frames.
		host.run("touch 400 100\nwait 1\ntouch 400 160\nwait 1\nuntouch\nwait 1");
		float released = list.position.y;
		host.run("wait 30");
		float stopped = list.position.y;
		host.run("wait 5");
		Assert.True(stopped > released);
		Assert.Equal(stopped, list.position.y);
		// A 150-pixel drag carries the list past its bottom. It settles at top + 220/480, that is
		// 220 pixels of travel on the 480-pixel screen.
		host.run("touch 400 100\nwait 1\ntouch 400 250\nwait 1\nuntouch\nwait 30");
		Assert.Equal(top + 220 / 480f, list.position.y, 4);
	}

	[Fact]
	public void AtlasToolWritesAPngOfThePackedSize()
	{
		string file = Application.dataPath + "/SavedScreen.png";
		// The tool writes this file when the game starts, so it is deleted first and the read
		// below sees only this run's output.
		File.Delete(file);
		Game.start(debug: true);
		Texture2D atlas = get<Tool_PackAtlaTextures>("Tool_PackAtlaTextures").textureAtla;
		Assert.Equal(new[] { 226, 64 }, new[] { atlas.width, atlas.height });
		byte[] png = File.ReadAllBytes(file);
		Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, png.Take(8));
		// The words at 16 and 20 must hold the packed size, 226 by 64.
		Assert.Equal(new[] { 226, 64 }, new[] { word(png, 16), word(png, 20) });
		MemoryStream pixels = new MemoryStream();
		// Inflates the compressed block, which starts at byte 41 and whose length is the word at
		// byte 33, to count its raw bytes.
		new ZLibStream(new MemoryStream(png, 41, word(png, 33)), CompressionMode.Decompress).CopyTo(pixels);
		// 64 rows, each of one leading byte plus 226 four-byte pixels: 64 × 905 = 57920 bytes.
		Assert.Equal(64 * (1 + 226 * 4), pixels.Length);
	}

	/// <summary>
	/// Reads four bytes as a big-endian int, so 0,0,0,226 gives 226; a first byte of 128 or more
	/// gives a negative result.
	/// </summary>
	static int word(byte[] b, int at)
	{
		return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3];
	}

	/// <summary>
	/// Covers no closed lane (-1) and each lane from 0 to 2, over 30 seeds. The array must match
	/// the count written back through ref, hold 5 to 10 distinct pairs and pass isIndexsCanWork.
	/// </summary>
	[Theory]
	[InlineData(-1)]
	[InlineData(0)]
	[InlineData(1)]
	[InlineData(2)]
	public void AiMapDealsWorkableIndexesOutsideTheLimitedLane(int limit)
	{
		AiMap.limitLane = limit;
		try
		{
			for (int seed = 0; seed < 30; seed++)
			{
				Random.InitState(seed);
				// 12 goes in, and the ref argument comes back holding the number of pairs actually
				// dealt.
				int count = 12;
				Pair[] indexs = AiMap.getRandomIndexs(ref count);
				Assert.Equal(count, indexs.Length);
				Assert.InRange(count, 5, 10);
				Assert.Equal(count, indexs.Distinct().Count());
				Assert.True(new AiMap().isIndexsCanWork(indexs));
			}
		}
		finally
		{
			AiMap.limitLane = -1;
		}
	}

	/// <summary>
	/// The steer fails off either road edge (0 Left, 2 Right), into the closed lane (1 Left with
	/// limit 0), and into the other car's lane (2 Left beside 1). Only 1 Right beside 0 succeeds,
	/// and the car in lane 0 can then also steer right.
	/// </summary>
	[Theory]
	[InlineData(0, Ai.SteeringType.Left, -1, 2, false)]
	[InlineData(2, Ai.SteeringType.Right, -1, 0, false)]
	[InlineData(1, Ai.SteeringType.Left, 0, 2, false)]
	[InlineData(2, Ai.SteeringType.Left, -1, 1, false)]
	[InlineData(1, Ai.SteeringType.Right, -1, 0, true)]
	public void AiMapSteersOnlyIntoAFreeLane(int lane, Ai.SteeringType steer, int limit, int other, bool can)
	{
		AiMap map = new AiMap();
		// Both pairs share row 0, placing the other car beside the steering one; the returned
		// value is not asserted.
		map.isIndexsCanWork(new[] { new Pair(0, lane), new Pair(0, other) });
		AiMap.limitLane = limit;
		try
		{
			Assert.Equal(can, map.isCanSteering(new Pair(0, lane), steer));
			if (can)
			{
				Assert.True(map.isCanSteering(new Pair(0, other), Ai.SteeringType.Right));
			}
		}
		finally
		{
			AiMap.limitLane = -1;
		}
	}

	[Fact]
	public void TimeQueenHolds63AndDropsTheOldestWhenFull()
	{
		// Inserting 1 to 63 fills the queue. Inserting 100 drops the 1, so the sum goes from 2016
		// to 2016 - 1 + 100 = 2115, head moves to 1 and tail wraps to 0.
		Road.TimeQueen queue = new Road.TimeQueen();
		for (int i = 1; i <= 63; i++)
		{
			queue.insert(i);
		}
		Assert.True(queue.full());
		queue.insert(100);
		Assert.Equal(63 * 64 / 2 - 1 + 100, queue.sum);
		Assert.Equal(new[] { 1, 0, 63 }, new[] { queue.head, queue.tail, queue.front(0) });
		queue.clear();
		Assert.True(queue.empty());
	}

	/// <summary>
	/// Each row gives x, y, vertical and length, then the expected slider rect and the x and y of
	/// zeroPos. The rows at 700 and 780 sit near the edges of the 800×480 screen.
	/// </summary>
	[Theory]
	[InlineData(false, 0, 2, 300, 40, 2, 200, 20, 40, 22)]
	[InlineData(false, 700, 470, 300, 740, 470, 0, 20, 740, 450)]
	[InlineData(true, 100, 400, 300, 100, 420, 20, 40, 140, 420)]
	[InlineData(true, 780, 0, 300, 780, 20, 20, 260, 740, 20)]
	public void SliderLaysItselfOutInsideTheScreen(bool vertical, float x, float y, float length, float sx, float sy, float sw, float sh, float ox, float oy)
	{
		BW_Slider slider = new BW_Slider();
		slider.init(x, y, vertical, length, 10, "t");
		Assert.Equal(new Rect(sx, sy, sw, sh), field<Rect>(slider, "sliderPos"));
		Rect zero = field<Rect>(slider, "zeroPos");
		Assert.Equal(new[] { ox, oy }, new[] { zero.x, zero.y });
	}

	[Fact]
	public void ProgressBarFillsFromItsTextureByPercent()
	{
		Game.start(debug: true);
		CT_Progress_bar bar = get<CT_Progress_bar>("CT_Progress_bar");
		// Paints the 128×16 source texture, reached through TT_get, red; setPercent copies from it
		// into the GUITexture's own texture.
		bar.TT_get.SetPixels(Enumerable.Repeat(Color.red, 128 * 16).ToArray());
		Texture2D drawn = (Texture2D)bar.GetComponent<GUITexture>().texture;
		// 64 of 128 covers 8 of the 16 rows, so row 7 is the last red row and row 8 stays clear.
		bar.setPercent_Y(64);
		Assert.Equal(Color.red, drawn.GetPixels(0, 7, 128, 1)[127]);
		Assert.Equal(default(Color), drawn.GetPixels(0, 8, 128, 1)[0]);
		bar.setPercent_Y(0);
		// With Y at 0, setting X to its full 128, even five times over, must leave no red pixel.
		for (int i = 0; i < 5; i++)
		{
			bar.setPercent_X(128);
		}
		Assert.DoesNotContain(Color.red, drawn.GetPixels());
		// 32 of 128 fills 32 of the 128 columns, so column 31 is red and column 32 is clear.
		bar.setPercent_X(32);
		Assert.Equal(Color.red, drawn.GetPixels(31, 15, 1, 1)[0]);
		Assert.Equal(default(Color), drawn.GetPixels(32, 0, 1, 1)[0]);
	}
}
