/*
 * Builds the menu-and-run scene in a fixed order. The game controller, the item store and the
 * sounds come first, then a UIRoot holding the UIController, the AI, the car and the road, and
 * then every screen under that root. The tutorial prefabs and the debug overlay come last. Small
 * helpers create named objects, labels, sprites, buttons and inactive screens. Each helper returns
 * the component it made so the caller can wire it into the fields the scripts read. The static
 * gameCtrl is shared between build and the screen builders, so build has to set it before any of
 * them runs.
 */
using UnityEngine;

/// <summary>
/// Builds scene 2, the menu and the run, in code as the scene file would: every object the scripts
/// expect, named after the field that holds it, with the public fields that they read and never
/// set wired. Art and sound are blank placeholders with a name (and a length). Templates are kept
/// as prefabs. The host registers build() as scene 2.
/// </summary>
public partial class Scene2
{
	public const int index = 2;

	/// <summary>
	/// Set at the top of build and read by buildPlaying for readyGo.gameCtrl; a builder called
	/// before that assignment would wire null.
	/// </summary>
	static GameController gameCtrl;

	public static void build()
	{
		// A root object with no parent; its PageParent is pointed at the UIRoot a few steps below.
		gameCtrl = add<GameController>("GameController", null);
		add<GameProp>("GameProp", null);
		buildAudios();

		GameObject uiRoot = new GameObject("UIRoot");
		gameCtrl.PageParent = uiRoot.transform;
		// The UIController exists before the car is built, because buildCar takes it, and before
		// every screen builder wires itself into it.
		UIController uiCtrl = uiRoot.AddComponent<UIController>();

		// The AI comes first because buildRoad needs both the AI controller and the car
		// controller.
		AiController aiCtrl = buildAi(gameCtrl);
		CarController carCtrl = buildCar(gameCtrl, uiCtrl);
		buildRoad(gameCtrl, aiCtrl, carCtrl);

		// Every screen is created under UIRoot's transform, which is also the controller's
		// PageParent.
		buildMenus(uiCtrl, uiRoot.transform);
		buildPlaying(uiCtrl, uiRoot.transform);
		buildGameOver(uiCtrl, uiRoot.transform);
		buildScreens(uiCtrl, uiRoot.transform);
		buildRunScreens(uiCtrl, uiRoot.transform);
		buildHints(uiCtrl, uiRoot.transform);
		// Two tutorial prefabs from one builder; the object name decides whether the step texts
		// get the left-hand suffix.
		gameCtrl.tutorialPrefab = buildTutorial("tutorialPrefab");
		gameCtrl.tutorialPrefab_LeftHand = buildTutorial("tutorialPrefab_LeftHand");
		// Does nothing unless debug mode is on.
		buildDebug();
	}

	// ---------------------------------------------------------------- helpers
	static GameObject make(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		// A null parent leaves the object at the scene root, as GameController, GameProp and
		// Audios are.
		if (parent != null)
		{
			go.transform.parent = parent;
		}
		return go;
	}

	/// <summary>
	/// Returns the new component rather than the object; callers reach the object through its
	/// gameObject or transform.
	/// </summary>
	static T add<T>(string name, Transform parent) where T : Component
	{
		return make(name, parent).AddComponent<T>();
	}

	static UILabel label(string name, Transform parent, string text)
	{
		UILabel l = add<UILabel>(name, parent);
		l.text = text;
		return l;
	}

	static UISprite sprite(string name, Transform parent)
	{
		UISprite s = add<UISprite>(name, parent);
		// The sprite name is the object name, so sprite("life1", …) shows the sprite named
		// "life1".
		s.spriteName = name;
		return s;
	}

	/// <summary>An NGUI button: a UIButton with its caption as a label.</summary>
	static GameObject button(string name, Transform parent, string caption)
	{
		GameObject go = make(name, parent);
		go.AddComponent<UIButton>();
		// Every button gets a child label named "caption" holding its text.
		label("caption", go.transform, caption);
		return go;
	}

	static GameObject screen<T>(string name, Transform parent, out T ui) where T : Component
	{
		GameObject go = make(name, parent);
		ui = go.AddComponent<T>();
		// Screens start inactive. Unity runs a component's Awake only once its object is first
		// activated, so the screen scripts wake when the UI shows them.
		go.SetActive(false);
		return go;
	}

	static Animator animator(GameObject go, string state, float length)
	{
		Animator ani = go.AddComponent<Animator>();
		// One state of the given length; for example, ReadyGo is given 1 s and New_Best 2 s.
		ani.AddState(state, length);
		return ani;
	}

	static Animation animation(GameObject go, string clip, float length)
	{
		// Reuses an existing Animation, so a second call on the same object adds a clip instead of
		// a second component.
		Animation ani = go.GetComponent<Animation>();
		if (ani == null)
		{
			ani = go.AddComponent<Animation>();
		}
		AnimationClip c = new AnimationClip(clip, length);
		ani.AddClip(c, clip);
		// Only the first clip added becomes the default clip; later ones are added but leave it as
		// it is.
		if (ani.clip == null)
		{
			ani.clip = c;
		}
		return ani;
	}

	/// <summary>
	/// Numbering is zero-based: names("frame", 3) gives "frame0", "frame1" and "frame2".
	/// </summary>
	static string[] names(string prefix, int count)
	{
		string[] list = new string[count];
		for (int i = 0; i < count; i++)
		{
			list[i] = prefix + i;
		}
		return list;
	}

	// ---------------------------------------------------------------- sound
	static void buildAudios()
	{
		GameObject go = make("Audios", null);
		Audios audios = go.AddComponent<Audios>();
		// Goes over every public field of Audios by reflection and fills it by its type; fields
		// that are neither clips nor objects are left untouched.
		foreach (System.Reflection.FieldInfo f in typeof(Audios).GetFields())
		{
			if (f.FieldType == typeof(AudioClip))
			{
				// Music, engine and car sounds loop, so they get 60 s clips, and every other clip
				// gets 1 s. For example, audioCarEngine gets 60 s and audioMusic_Menu gets 60 s.
				bool loop = f.Name == "audioMusic_Menu" || f.Name.StartsWith("audioCar_") || f.Name == "audioCarEngine";
				f.SetValue(audios, new AudioClip(f.Name, loop ? 60f : 1f));
			}
			else if (f.FieldType == typeof(GameObject))
			{
				// A GameObject field gets a child of Audios, named after the field, carrying an
				// AudioSource.
				GameObject sound = make(f.Name, go.transform);
				sound.AddComponent<AudioSource>();
				f.SetValue(audios, sound);
			}
		}
	}

	// ---------------------------------------------------------------- menus
	static void buildMenus(UIController uiCtrl, Transform root)
	{
		UIMainMenu menu;
		GameObject go = screen("uiMainMenu", root, out menu);
		uiCtrl.uiMainMenu = menu;
		menu.uiCtrl = uiCtrl;
		label("title", go.transform, "Main menu");
		menu.btPlay = button("btPlay", go.transform, "Play");
		menu.btStore = button("btStore", go.transform, "Store");
		menu.btScores = button("btScores", go.transform, "High scores");
		menu.btAchievements = button("btAchievements", go.transform, "Achievements");
		menu.btOptions = button("btOptions", go.transform, "Options");

		UIScores scores;
		go = screen("uiScores", root, out scores);
		uiCtrl.uiScores = scores;
		scores.uiCtrl = uiCtrl;
		label("title", go.transform, "High scores");
		scores.btBack = button("btBack", go.transform, "Back");
		// Ten rows named row1 to row10. Array slot i is row i+1, and each row holds one "names"
		// and one "scores" label.
		scores.scores = new UILabel[10];
		scores.names = new UILabel[10];
		for (int i = 0; i < 10; i++)
		{
			Transform row = make("row" + (i + 1), go.transform).transform;
			scores.names[i] = label("names", row, "");
			scores.scores[i] = label("scores", row, "");
		}

		UIAchievements achievements;
		go = screen("uiAchievements", root, out achievements);
		uiCtrl.uiAchievements = achievements;
		achievements.uiCtrl = uiCtrl;
		label("title", go.transform, "Achievements");
		achievements.btBack = button("btBack", go.transform, "Back");
		achievements.scrollview = add<UIScrollView>("scrollview", go.transform);
		achievements.grid = add<UIGrid>("grid", achievements.scrollview.transform);
		// The item template has no parent, so it is not part of the achievements screen; it is
		// kept as a prefab and handed to the screen as itemTemplate.
		UIAchievementsItem item = add<UIAchievementsItem>("itemTemplate", null);
		item.background_Success = sprite("background_Success", item.transform).gameObject;
		item.background_UnSuccess = sprite("background_UnSuccess", item.transform).gameObject;
		item.Name = label("Name", item.transform, "");
		item.Describe = label("Describe", item.transform, "");
		item.Bonus = label("Bonus", item.transform, "");
		Host.Prefab(item.gameObject);
		achievements.itemTemplate = item;
	}

	// ---------------------------------------------------------------- achievement banners
	static void buildHints(UIController uiCtrl, Transform root)
	{
		uiCtrl.uiAchievementsHintDefaultObject = make("uiAchievementsHintDefaultObject", root);
		uiCtrl.uiAchievementsHintUIObject = make("uiAchievementsHintUIObject", root);
		// Index 0 is the default banner and index 1 the UI banner; the label arrays keep that
		// order when handed to the controller.
		GameObject[] hints = { uiCtrl.uiAchievementsHintDefaultObject, uiCtrl.uiAchievementsHintUIObject };
		UILabel[] nameLabels = new UILabel[2];
		UILabel[] bonusLabels = new UILabel[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject banner = make("banner", hints[i].transform);
			TweenPosition tween = banner.AddComponent<TweenPosition>();
			tween.duration = 3f;
			tween.from = new Vector3(0, 300, 0);
			// The tween runs for 3 s with equal from and to points, so the banner stays at (0,
			// 300, 0), where it is also placed at the start.
			tween.to = new Vector3(0, 300, 0);
			banner.transform.localPosition = tween.from;
			label("title", banner.transform, "Achievement");
			nameLabels[i] = label("name", banner.transform, "");
			bonusLabels[i] = label("bonus", banner.transform, "");
		}
		uiCtrl.nameAchievementsHintDefault = nameLabels[0];
		uiCtrl.bonusAchievementsHintDefault = bonusLabels[0];
		uiCtrl.nameAchievementsHintUI = nameLabels[1];
		uiCtrl.bonusAchievementsHintUI = bonusLabels[1];
	}

	// ---------------------------------------------------------------- the run's overlay
	static void buildPlaying(UIController uiCtrl, Transform root)
	{
		UIPlaying p;
		GameObject go = screen("uiPlaying", root, out p);
		uiCtrl.uiPlaying = p;
		p.uiCtrl = uiCtrl;
		Transform t = go.transform;

		// The parents hold the live groups, while the references only mark places. Left and right
		// mirror each other in x: ±340 at the bottom for the items and ±360 at the top for pause.
		p.groupDriveFogAndHideTransformParentLeft = make("groupDriveFogAndHideTransformParentLeft", t).transform;
		p.groupDriveFogAndHideTransformParentRight = make("groupDriveFogAndHideTransformParentRight", t).transform;
		p.groupDriveFogAndHideTransformReferenceLeft = make("groupDriveFogAndHideTransformReferenceLeft", t).transform;
		p.groupDriveFogAndHideTransformReferenceLeft.localPosition = new Vector3(-340, -180, 0);
		p.groupDriveFogAndHideTransformReferenceRight = make("groupDriveFogAndHideTransformReferenceRight", t).transform;
		p.groupDriveFogAndHideTransformReferenceRight.localPosition = new Vector3(340, -180, 0);
		p.PauseReferenceLeft = make("PauseReferenceLeft", t).transform;
		p.PauseReferenceLeft.localPosition = new Vector3(-360, 200, 0);
		p.PauseReferenceRight = make("PauseReferenceRight", t).transform;
		p.PauseReferenceRight.localPosition = new Vector3(360, 200, 0);

		// The item group starts under the right parent and the pause button under the left one.
		Transform group = make("groupDriveFogAndHide", p.groupDriveFogAndHideTransformParentRight).transform;
		p.groupDriveFogAndHideTransform = group;
		p.btDriveFog = button("btDriveFog", make("groupDriveFog", group).transform, "Drive fog");
		p.numDriveFogCount = label("numDriveFogCount", p.btDriveFog.transform, "0");
		p.btHide = button("btHide", make("groupHide", group).transform, "Hide");
		p.numHideCount = label("numHideCount", p.btHide.transform, "0");
		// The hide progress bar is a sibling of the Hide button inside groupHide, not a child of
		// the button.
		p.hideProgressBar = sprite("hideProgressBar", p.btHide.transform.parent);
		p.pauseTransform = make("pauseTransform", p.groupDriveFogAndHideTransformParentLeft).transform;
		p.btPause = button("btPause", p.pauseTransform, "Pause");
		p.btnCarmeraMode = button("btnCarmeraMode", t, "Camera");

		p.numSpeed = label("numSpeed", t, "0");
		p.numScore = label("numScore", t, "0");
		p.MomentNum = label("MomentNum", t, "");
		p.numCoins = label("numCoins", t, "0");
		p.numItemLifeCount = label("numItemLifeCount", t, "0");

		p.propertyLife = add<PropertyTextures>("propertyLife", t);
		// Three life sprites, life1 to life3, in slots 0 to 2.
		p.propertyLife.guiTextures = new UISprite[3];
		for (int i = 0; i < 3; i++)
		{
			p.propertyLife.guiTextures[i] = sprite("life" + (i + 1), p.propertyLife.transform);
		}

		p.multiplierNum = sprite("multiplierNum", t);
		animator(p.multiplierNum.gameObject, "MultiplierNum", 0.5f);
		p.multiplierProgressBar = sprite("multiplierProgressBar", t);
		p.multiplierProgressBarFrame = sprite("multiplierProgressBarFrame", t);
		// Five entries in each list. The digits are "x1" to "x5", while the bar and frame names
		// run from multiplierBar0 and multiplierFrame0 up to 4.
		p.texturesMultiplierNum = new string[] { "x1", "x2", "x3", "x4", "x5" };
		p.texturesMultiplierProgressBar = names("multiplierBar", 5);
		p.texturesMultiplierProgressBarFrame = names("multiplierFrame", 5);

		p.magnetObject = make("magnetObject", t);
		p.magnetProgressBar = sprite("magnetProgressBar", p.magnetObject.transform);

		p.distanceHintObject = make("distanceHintObject", t);
		animator(p.distanceHintObject, "Distance_Hint", 2f);
		p.distanceHintNum = label("distanceHintNum", p.distanceHintObject.transform, "");

		p.doubleGUI = sprite("doubleGUI", t);
		// Both lane warnings start hidden, with SafePosition 0 and WarningPosition 100.
		p.leftWarning = warning("leftWarning", t);
		p.rightWarning = warning("rightWarning", t);

		p.shiftUpObject = make("shiftUpObject", t);
		animator(p.shiftUpObject, "ShiftUp", 1.5f);
		p.warningObject = sprite("warningObject", t).gameObject;
		p.newBest = label("newBest", t, "New best!");
		animator(p.newBest.gameObject, "New_Best", 2f);

		UIReadyGo readyGo;
		GameObject rg = screen("uiReadyGo", root, out readyGo);
		uiCtrl.uiReadyGo = readyGo;
		// Uses the static gameCtrl, so this screen depends on build having set it first.
		readyGo.gameCtrl = gameCtrl;
		readyGo.num = sprite("num", rg.transform);
		readyGo.frame = sprite("frame", rg.transform);
		readyGo.Ani = animator(rg, "ReadyGo", 1f);
		// Countdown order: slot 0 shows "3" and slot 2 shows "1", with frames frame0 to frame2
		// alongside.
		readyGo.texturesNum = new string[] { "3", "2", "1" };
		readyGo.texturesFrame = names("frame", 3);
	}

	static DistanceWarning warning(string name, Transform parent)
	{
		DistanceWarning w = add<DistanceWarning>(name, parent);
		w.DistanceShow = label("DistanceShow", w.transform, "");
		w.pointer = make("pointer", w.transform).transform;
		w.SafePosition = 0;
		w.WarningPosition = 100;
		w.gameObject.SetActive(false);
		return w;
	}

	// ---------------------------------------------------------------- game over and save me
	static void buildGameOver(UIController uiCtrl, Transform root)
	{
		UIGameOver over;
		GameObject go = screen("uiGameOver", root, out over);
		uiCtrl.uiGameOver = over;
		over.uiCtrl = uiCtrl;
		Transform t = go.transform;
		label("title", t, "Game over");
		over.windowObjectSaveMe = make("windowObjectSaveMe", t);
		over.windowObjectUnSaveMe = make("windowObjectUnSaveMe", t);
		// Every result label and the new-best mark sit under results, so hiding that one object
		// hides them all.
		over.results = make("results", t);
		label("scoreTitle", over.results.transform, "Score");
		over.numScore = label("numScore", over.results.transform, "0");
		label("bestTitle", over.results.transform, "Best");
		over.numBestScore = label("numBestScore", over.results.transform, "0");
		label("distanceTitle", over.results.transform, "Distance");
		over.numDistance = label("numDistance", over.results.transform, "0");
		label("coinsTitle", over.results.transform, "Coins");
		over.numCoins = label("numCoins", over.results.transform, "0");
		label("canBuyTitle", over.results.transform, "Can buy");
		over.numCanBuyItemsCount = label("numCanBuyItemsCount", over.results.transform, "0");
		over.newBestObject = make("newBestObject", over.results.transform);
		label("newBestText", over.newBestObject.transform, "New best!");
		animation(over.newBestObject, "NewBest", 1f);
		over.btRetry = button("btRetry", t, "Retry");
		over.btMainMenu = button("btMainMenu", t, "Main menu");
		over.btStore = button("btStore", t, "Store");
		over.btSaveMe = button("btSaveMe", t, "Save me");
		over.btFacebook = button("btFacebook", t, "Share");
		// The share button is built with the rest but starts inactive.
		over.btFacebook.SetActive(false);

		UISaveMe saveMe;
		go = screen("uiSaveMe", root, out saveMe);
		uiCtrl.uiSaveMe = saveMe;
		saveMe.uiCtrl = uiCtrl;
		t = go.transform;
		saveMe.windowYeahObject = make("windowYeahObject", t);
		label("title", saveMe.windowYeahObject.transform, "Use a life item?");
		saveMe.yeahWindowDescribe = label("yeahWindowDescribe", saveMe.windowYeahObject.transform, "");
		saveMe.btYeah = button("btYeah", saveMe.windowYeahObject.transform, "Yeah");
		saveMe.btExit_Yeah = button("btExit_Yeah", saveMe.windowYeahObject.transform, "Exit");
		saveMe.windowBuyObject = make("windowBuyObject", t);
		// The life price is read once here, when the scene is built, and joined into a fixed title
		// string.
		label("title", saveMe.windowBuyObject.transform, "Buy a life for " + UIStore.itmesPrice[(int)UIStore.Flag.buyLife] + " coins?");
		saveMe.buyWindowDescribe = label("buyWindowDescribe", saveMe.windowBuyObject.transform, "");
		saveMe.btBuy = button("btBuy", saveMe.windowBuyObject.transform, "Buy");
		saveMe.btExit_Buy = button("btExit_Buy", saveMe.windowBuyObject.transform, "Exit");
		// The not-enough-coins dialog and the more-coins window are separate children of the
		// save-me screen, beside the yeah and buy windows.
		saveMe.dialogHintBuy = make("dialogHintBuy", t);
		label("text", saveMe.dialogHintBuy.transform, "Not enough coins. Get more?");
		saveMe.btYes = button("btYes", saveMe.dialogHintBuy.transform, "Yes");
		saveMe.btNo = button("btNo", saveMe.dialogHintBuy.transform, "No");
		saveMe.windowMoreCoinsObject = make("windowMoreCoinsObject", t);
		saveMe.btExit_MoreCoins = button("btExit_MoreCoins", saveMe.windowMoreCoinsObject.transform, "Back");
	}

	// ---------------------------------------------------------------- tutorial
	static GameObject buildTutorial(string name)
	{
		Tutorial tutorial = add<Tutorial>(name, null);
		tutorial.gameObject.AddComponent<Animator>();
		// Only a name ending in "LeftHand" gets the suffix; for example, "tutorialPrefab_LeftHand"
		// gets " (left hand)", while "tutorialPrefab" gets an empty string.
		string hand = name.EndsWith("LeftHand") ? " (left hand)" : "";
		tutorial.tutorial_1_steer = tutorialStep("tutorial_1_steer", tutorial.transform, "Steer: A / S or tilt" + hand);
		tutorial.tutorial_2_tap = tutorialStep("tutorial_2_tap", tutorial.transform, "Tap to speed up" + hand);
		// The score step never takes the hand suffix, because its text does not depend on which
		// hand steers.
		tutorial.tutorial_3_score = tutorialStep("tutorial_3_score", tutorial.transform, "The faster you drive, the more you score");
		tutorial.tutorial_4_item = tutorialStep("tutorial_4_item", tutorial.transform, "Use items against fog and traffic" + hand);
		tutorial.tutorial_5_brake = tutorialStep("tutorial_5_brake", tutorial.transform, "Brake: Q or touch the left half" + hand);
		tutorial.tutorial_6_acc = tutorialStep("tutorial_6_acc", tutorial.transform, "Accelerate: W or touch the right half" + hand);
		Host.Prefab(tutorial.gameObject);
		return tutorial.gameObject;
	}

	static GameObject tutorialStep(string name, Transform parent, string text)
	{
		UILabel l = label(name, parent, text);
		// Each step starts fully transparent, and a 0.5 s TweenAlpha sits on the same object.
		l.color = new Color(1, 1, 1, 0);
		TweenAlpha tween = l.gameObject.AddComponent<TweenAlpha>();
		tween.duration = 0.5f;
		return l.gameObject;
	}
}
