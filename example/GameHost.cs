/*
 * Drives the game headless through the static Host: the constructor resets Host, points it at the
 * prefs file, sets the platform to Android, sets the debug flag, loads the scene and steps one
 * frame. run turns each text command into Host input calls and, for some commands, frame steps.
 * frames advances Host and prints the state whenever it differs from lastState, the only state
 * this class keeps. click and show read the loaded scene through Host.SceneObjects and the
 * controllers' static instances, so both rely on the constructor having loaded the scene.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// The host's part of the game: registers scene 2, loads it and runs frames of 1/30 s, taking one
/// command a line. Prints every state change.
/// </summary>
public class GameHost
{
	private readonly TextWriter output;
	/// <summary>
	/// The state at the last check; frames prints only when GameState.state differs from it.
	/// </summary>
	private GameState.State lastState;

	public GameHost(TextWriter output, string prefsPath, bool debug)
	{
		this.output = output;
		Host.Reset();
		Host.PrefsPath = prefsPath;
		// Set before the scene loads, so code run while loading already sees Android.
		Application.platform = RuntimePlatform.Android;
		GameController.isDebugMode = debug;
		Host.RegisterScene(Scene2.index, Scene2.build);
		Host.LoadScene(Scene2.index);
		// Taken after loading, so the state the scene starts in is not printed; only a change made
		// by a frame is.
		lastState = GameState.state;
		frames(1);
	}

	public void frames(int count)
	{
		// A count of zero or less steps no frame.
		for (int i = 0; i < count; i++)
		{
			Host.Frame();
			Host.PostRender();
			// Checked once per frame, so a state entered and left within the same frame is never
			// printed.
			if (GameState.state != lastState)
			{
				lastState = GameState.state;
				output.WriteLine("state: " + lastState);
			}
		}
	}

	/// <summary>Runs commands, one a line; false for an unknown one.</summary>
	public bool run(string line)
	{
		// Each line runs in order, and &= does not stop at an unknown one. For "wait 2\nfoo", two
		// frames run, then the unknown line is printed and the result is false.
		if (line.Contains('\n'))
		{
			bool known = true;
			foreach (string one in line.Split('\n'))
			{
				known &= run(one);
			}
			return known;
		}
		// At most two parts, the word and the rest: "touch 10 20" gives ["touch", "10 20"]. A
		// blank or all-space line gives none.
		string[] w = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
		{
			return true;
		}
		string arg = w.Length > 1 ? w[1].Trim() : "";
		switch (w[0])
		{
			case "wait":
				// A missing or non-numeric count makes int.Parse throw; nothing here catches it.
				frames(int.Parse(arg));
				return true;
			case "press":
				Host.PressKey(key(arg));
				frames(1);
				return true;
			// hold and release only change input. The frames that see it come from a later command
			// such as wait.
			case "hold":
				Host.HoldKey(key(arg));
				return true;
			case "release":
				Host.ReleaseKey(key(arg));
				return true;
			case "touch":
				// Expects two numbers after the word, e.g. "touch 120.5 300". With only one, xy[1]
				// throws.
				string[] xy = arg.Split(' ');
				Host.Touch(number(xy[0]), number(xy[1]));
				return true;
			case "untouch":
				Host.Untouch();
				return true;
			case "tilt":
				Host.Tilt(number(arg));
				return true;
			case "click":
				click(arg);
				frames(1);
				return true;
			case "gui":
				Host.ClickGui(arg);
				frames(1);
				return true;
			case "edit":
				// The first word names the control and the second is its text, so "edit name a b"
				// passes only "a".
				string[] texts = arg.Split(' ');
				Host.EditGui(texts[0], texts.Length > 1 ? texts[1] : "");
				frames(1);
				return true;
			case "focus":
				// Any argument other than "on", including none, turns focus off.
				Host.SetFocus(arg == "on");
				frames(1);
				return true;
			case "seed":
				UnityEngine.Random.InitState(int.Parse(arg));
				return true;
			case "show":
				output.Write(show());
				return true;
		}
		output.WriteLine("unknown command: " + line);
		return false;
	}

	static KeyCode key(string name)
	{
		// Matches a KeyCode member by name, ignoring case: "w" gives KeyCode.W. An unknown name
		// throws.
		return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
	}

	static float number(string text)
	{
		// Invariant culture, so "1.5" reads the same whatever the machine's locale.
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	/// <summary>Clicks the active NGUI button of that name; a disabled one takes no click.</summary>
	public void click(string name)
	{
		// The first active object with that name wins. If it has no listener, the click does
		// nothing and nothing is printed.
		foreach (GameObject go in Host.SceneObjects())
		{
			if (go.name == name && go.activeInHierarchy)
			{
				UIButton bt = go.GetComponent<UIButton>();
				if (bt != null && !bt.isEnabled)
				{
					output.WriteLine(name + " is disabled");
					return;
				}
				UIEventListener listener = go.GetComponent<UIEventListener>();
				if (listener != null && listener.onClick != null)
				{
					listener.onClick(go);
				}
				return;
			}
		}
		output.WriteLine("no active button " + name);
	}

	/// <summary>The state, the active screens with their visible labels, sprites and buttons, the
	/// sounds playing, the debug readouts, the road, and the run's figures.</summary>
	public string show()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendLine("state: " + GameState.state);
		// Inactive screens, and active ones with nothing visible to describe, are left out.
		Transform root = GameController.instance.PageParent;
		for (int i = 0; i < root.childCount; i++)
		{
			GameObject screen = root.GetChild(i).gameObject;
			StringBuilder line = new StringBuilder();
			if (screen.activeSelf)
			{
				describe(screen.transform, line);
			}
			if (line.Length > 0)
			{
				sb.AppendLine(screen.name + ":" + line);
			}
		}
		StringBuilder sounds = new StringBuilder();
		foreach (GameObject go in Host.SceneObjects())
		{
			AudioSource source = go.GetComponent<AudioSource>();
			if (source != null && source.isPlaying && !source.mute && source.clip != null)
			{
				// Only unmuted sources that are playing a clip are listed, each by clip name
				// without "audio".
				sounds.Append(" " + source.clip.name.Replace("audio", ""));
			}
		}
		sb.AppendLine("sounds:" + sounds);
		foreach (GameObject go in Host.SceneObjects())
		{
			GUIText text = go.GetComponent<GUIText>();
			SpeedPointerRotate pointer = go.GetComponent<SpeedPointerRotate>();
			UIList list = go.GetComponent<UIList>();
			if (!go.activeInHierarchy)
			{
				continue;
			}
			if (text != null && text.enabled)
			{
				// Newlines become " | " so each readout stays on one line.
				sb.AppendLine(go.name + ": " + text.text.Replace("\n", " | "));
			}
			if (pointer != null)
			{
				sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0}: angle {1:0.0}", go.name, pointer.rotAngle));
			}
			if (list != null)
			{
				sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0}: y {1:0.000}", go.name, go.transform.position.y));
			}
		}
		sb.Append("road:");
		foreach (Road section in RoadController.instance.roads)
		{
			sb.Append(section.gameObject.activeSelf ? " " + section.name : "");
		}
		sb.Append(RoadController.isInTunnel ? " (in tunnel)" : "");
		sb.Append(RoadEx.currentRoadEx != null ? " " + RoadEx.currentRoadEx.roadex_Type + " lane " + RoadEx.currentRoadEx.laneType : "");
		sb.AppendLine(RoadController.instance.fog.gameObject.activeSelf ? " fog" : "");
		Car car = CarController.instance.currentCar;
		// Score and distance are truncated, the shown speed is rounded, and carSpeed is printed
		// raw to one decimal.
		sb.AppendLine(string.Format(CultureInfo.InvariantCulture,
			"score {0}  distance {1}  speed {2} ({3:0.0})  gold {4}  coins {5}  level {6}  lives {7}  x {8:0.0}  traffic {9}",
			(int)UIPlaying.score, (int)RoadController.distance, Mathf.RoundToInt(UIPlaying.showSpeedf),
			CarController.carSpeed, GameData.goldAmounts, UIPlaying.countCoins, RoadController.countLevel,
			car.blood, car.transform.position.x, AiController.instance.createdAis.Count));
		return sb.ToString();
	}

	static void describe(Transform t, StringBuilder line)
	{
		// Depth-first; because the skip comes before the recursion, a skipped child hides its
		// whole subtree.
		for (int i = 0; i < t.childCount; i++)
		{
			GameObject go = t.GetChild(i).gameObject;
			TweenPosition slide = go.GetComponent<TweenPosition>();
			// A caption is its button's; a banner shows only while it slides.
			if (!go.activeSelf || go.name == "caption" || (slide != null && !slide.enabled))
			{
				continue;
			}
			UIButton bt = go.GetComponent<UIButton>();
			UILabel label = go.GetComponent<UILabel>();
			UISprite sprite = go.GetComponent<UISprite>();
			if (bt != null)
			{
				line.Append(" [" + go.name + (bt.isEnabled ? "" : " disabled") + "]");
			}
			// A label that is almost fully transparent (alpha 0.01 or less) counts as hidden.
			if (label != null && label.enabled && label.color.a > 0.01f && label.text != "")
			{
				line.Append(" " + go.name + "=\"" + label.text + "\"");
			}
			if (sprite != null && sprite.enabled)
			{
				// The fill is shown only when below 1: a half-filled bar prints " 0.50".
				line.Append(" " + go.name + "<" + sprite.spriteName + (sprite.fillAmount < 1f ? string.Format(CultureInfo.InvariantCulture, " {0:0.00}", sprite.fillAmount) : "") + ">");
			}
			describe(go.transform, line);
		}
	}
}
