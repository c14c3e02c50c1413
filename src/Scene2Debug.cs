using UnityEngine;

/// <summary>
/// Scene 2: the debug overlay, only in debug mode (GameController.isDebugMode): the debug panel,
/// an info printer and an info camera, the touch path, the FPS readouts, the legacy speed pointer
/// and bars, a scrolling list, the atlas tool and a measured model. The readouts pick their fonts
/// and scale to the screen. Positions of GUIText and GUITexture objects are in viewport units, as
/// in Unity.
/// </summary>
public partial class Scene2
{
	static void buildDebug()
	{
		if (!GameController.isDebugMode)
		{
			return;
		}
		add<BW_GUI_Controler>("BW_GUI_Controler", null);
		add<BW_Info_Controler>("BW_Info_Controler", null);
		guiText<BW_Info_Printer>("BW_Info_Printer", 0.02f, 0.8f);

		GameObject go = make("BW_Info_Camera", null);
		go.AddComponent<Camera>();
		BW_Info_Camera infoCamera = go.AddComponent<BW_Info_Camera>();
		infoCamera.CameraScreenRect = new Rect(0.7f, 0.05f, 0.28f, 0.28f);
		infoCamera.backgroundColor = Color.black;
		infoCamera.title = add<GUIText>("title", go.transform);

		go = make("BW_Info_Screen_Path", null);
		go.AddComponent<Camera>();
		go.AddComponent<BW_Info_Screen_Path>();

		scaled(guiText<FPS>("FPS", 0.02f, 0.98f).GetComponent<GUIText>());
		scaled(guiText<FpsTest>("FpsTest", 0.02f, 0.94f).GetComponent<GUIText>());

		add<SpeedPointerRotate>("SpeedPointerRotate", null).texture = new Texture2D(16, 64);
		add<ProgressBar>("ProgressBar", null).texture = new Texture2D(128, 16);
		CT_Progress_bar bar = add<CT_Progress_bar>("CT_Progress_bar", null);
		bar.gameObject.AddComponent<GUITexture>().pixelInset = new Rect(10, 10, 128, 16);
		bar.gameObject.AddComponent<GUITextureScaler>();
		bar.TT_get = new Texture2D(128, 16);

		buildList();

		// A model the size of a car, measured at Start.
		go = make("Tool_MeasureModelSizeMeasure", null);
		go.AddComponent<Renderer>().bounds = new Bounds(Vector3.zero, new Vector3(2f, 1.4f, 4.5f));
		go.AddComponent<Tool_MeasureModelSizeMeasure>();

		Tool_PackAtlaTextures tool = add<Tool_PackAtlaTextures>("Tool_PackAtlaTextures", null);
		tool.gameObject.AddComponent<GUITexture>();
		tool.textures = new Texture2D[] { new Texture2D(64, 64), new Texture2D(32, 32), new Texture2D(128, 64) };
		tool.textureAtla = new Texture2D(2, 2);
	}

	static T guiText<T>(string name, float x, float y) where T : Component
	{
		T t = add<T>(name, null);
		t.gameObject.AddComponent<GUIText>();
		t.transform.position = new Vector3(x, y, 0);
		return t;
	}

	/// <summary>A readout 4 px off its place, its font picked by the screen's width (fonts
	/// mini, small, middle, large) and its offset scaled to the screen.</summary>
	static void scaled(GUIText text)
	{
		text.pixelOffset = new Vector2(4f, -4f);
		FontSelect select = text.gameObject.AddComponent<FontSelect>();
		string[] sizes = { "mini", "small", "middle", "large" };
		for (int i = 0; i < sizes.Length; i++)
		{
			select.fonts[i] = new Font();
			select.fonts[i].name = "font_" + sizes[i];
		}
		text.gameObject.AddComponent<GUITextureScaler>();
	}

	/// <summary>Six items of 100 px, a quarter of the screen apart: taller than the screen.</summary>
	static void buildList()
	{
		UIList list = add<UIList>("UIList", null);
		list.listCamera = add<Camera>("listCamera", null);
		for (int i = 0; i < 6; i++)
		{
			GUITexture item = add<GUITexture>("item" + i, list.transform);
			item.texture = new Texture2D(256, 100);
			item.pixelInset = new Rect(0, 0, 256, 100);
			item.transform.position = new Vector3(0.5f, i * 0.25f, 0);
		}
		list.bottomItem = list.transform.GetChild(0).GetComponent<GUITexture>();
		list.topItem = list.transform.GetChild(5).GetComponent<GUITexture>();
	}
}
