/*
 * Builds the road side of scene 2 under one RoadController: a plain road, a tunnel and a bridge,
 * each with roadPartCount parts, a road block with left and right pieces, an accelerate and a
 * decelerate strip, the fog with two hint templates, the sky controller and the following camera
 * with its needles. The AI and car controllers passed in are wired into the road controller, the
 * block and the strips, so they must be built first. Only the plain road is left active; the
 * tunnel, bridge, strips and fog start inactive.
 */
using UnityEngine;

/// <summary>
/// Scene 2: the road, its sections, road blocks, speed strips and fog, the camera and the needles.
/// </summary>
public partial class Scene2
{
	/// <summary>
	/// Used both for the parts of each road kind and for the bridge's sea planes, so the bridge has
	/// as many sea planes as parts, six.
	/// </summary>
	const int roadPartCount = 6;

	static void buildRoad(GameController gameCtrl, AiController aiCtrl, CarController carCtrl)
	{
		RoadController roadCtrl = add<RoadController>("RoadController", null);
		roadCtrl.gameCtrl = gameCtrl;
		roadCtrl.aiCtrl = aiCtrl;

		Road road = roadParts<Road>("road", roadCtrl.transform);
		Tunnel tunnel = roadParts<Tunnel>("tunnel", roadCtrl.transform);
		tunnel.tunnelDoor = make("tunnelDoor", tunnel.transform);
		tunnel.tunneFrontlObjects = make("tunneFrontlObjects", tunnel.transform);
		roadCtrl.tunnelDoors = new GameObject[2];
		for (int i = 0; i < roadCtrl.tunnelDoors.Length; i++)
		{
			roadCtrl.tunnelDoors[i] = make("tunnelFront" + i, tunnel.tunneFrontlObjects.transform);
		}
		Bridge bridge = roadParts<Bridge>("bridge", roadCtrl.transform);
		bridge.seaPlanes = new GameObject[roadPartCount];
		for (int i = 0; i < roadPartCount; i++)
		{
			bridge.seaPlanes[i] = make("seaPlane" + i, bridge.transform);
			bridge.seaPlanes[i].AddComponent<Renderer>();
			// The sea's waves roll toward the car.
			bridge.seaPlanes[i].AddComponent<TextureAnimation>().offsetSpeed_Y = 0.1f;
		}
		tunnel.gameObject.SetActive(false);
		bridge.gameObject.SetActive(false);
		// This order fixes each kind's index in roads: 0 plain road, 1 tunnel, 2 bridge.
		roadCtrl.roads = new Road[] { road, tunnel, bridge };

		// The block hides itself in its Start, after making its side boxes.
		RoadBlock block = add<RoadBlock>("roadBlock", roadCtrl.transform);
		block.roadex_Type = RoadEx.RoadEx_Type.RoadBlock;
		block.aiCtrl = aiCtrl;
		block.carCtrl = carCtrl;
		// Index 0 is the left side and 1 the right in all five block arrays filled below.
		string[] sides = { "L", "R" };
		block.blockList = new GameObject[2];
		block.blockFrontList = new GameObject[2];
		block.blockSidesList = new GameObject[2];
		block.sideColliderList = new GameObject[2];
		block.boxTemlateList = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject b = make("block_" + sides[i], block.transform);
			block.blockList[i] = b;
			block.blockFrontList[i] = make("blockFront_" + sides[i], b.transform);
			block.blockSidesList[i] = make("blockSides_" + sides[i], b.transform);
			block.sideColliderList[i] = make("sideCollider_" + sides[i], b.transform);
			block.boxTemlateList[i] = make("boxTemplate_" + sides[i], null);
			Host.Prefab(block.boxTemlateList[i]);
		}
		block.warningObject_L = make("warningObject_L", block.transform);
		block.warningObject_R = make("warningObject_R", block.transform);

		// Index 0 is the block, 1 the accelerate strip, 2 the decelerate strip.
		roadCtrl.roadExs = new RoadEx[] { block, speedRoad("accelerateRoad", RoadEx.RoadEx_Type.Accelerate, roadCtrl, carCtrl), speedRoad("decelerateRoad", RoadEx.RoadEx_Type.Decelerate, roadCtrl, carCtrl) };

		Fog fog = add<Fog>("fog", roadCtrl.transform);
		fog.gameObject.AddComponent<GUITexture>();
		fog.driveFogHintTemplate = fogHint("driveFogHintTemplate", "Use Drive fog (right)");
		fog.driveFogHintTemplate_LeftHand = fogHint("driveFogHintTemplate_LeftHand", "Use Drive fog (left)");
		fog.gameObject.SetActive(false);
		roadCtrl.fog = fog;

		SkyboxController sky = add<SkyboxController>("SkyboxController", null);
		// SkyboxController.updateSky sets a texture on this renderer's material every frame, so
		// the sky object needs it.
		sky.gameObject.AddComponent<Renderer>();
		sky.daySky = new Texture2D(1, 1);
		sky.daySky.name = "daySky";
		sky.nightSky = new Texture2D(1, 1);
		sky.nightSky.name = "nightSky";

		CameraFollow cam = add<CameraFollow>("mainCamera", null);
		cam.gameObject.AddComponent<Camera>();
		cam.speed = 5f;
		// Reads Hight and distance from the camera itself, so the camera goes that high and that
		// far behind the origin on z, using whatever values those fields hold now.
		cam.transform.position = new Vector3(0, cam.Hight, -cam.distance);
		Needle needle = add<Needle>("needle", cam.transform);
		needle.needle_speed = make("needle_speed", needle.transform);
		needle.needle_rpm = make("needle_rpm", needle.transform);
	}

	/// <summary>
	/// For example, the name "tunnel" gives children tunnelPart0 to tunnelPart5 under the new
	/// component's object.
	/// </summary>
	static T roadParts<T>(string name, Transform parent) where T : Road
	{
		T road = add<T>(name, parent);
		road.roadParts = new GameObject[roadPartCount];
		for (int i = 0; i < roadPartCount; i++)
		{
			road.roadParts[i] = make(name + "Part" + i, road.transform);
		}
		return road;
	}

	static SpeedRoad speedRoad(string name, RoadEx.RoadEx_Type type, RoadController roadCtrl, CarController carCtrl)
	{
		SpeedRoad strip = add<SpeedRoad>(name, roadCtrl.transform);
		strip.roadex_Type = type;
		// SpeedRoad.show centres the strip at startPos.z + 20 with this length, and its Update
		// hides it once z + 20 < -10, that is when its centre passes z = -30.
		strip.length = 40f;
		strip.carCtrl = carCtrl;
		strip.gameObject.SetActive(false);
		return strip;
	}

	static GameObject fogHint(string name, string text)
	{
		GameObject hint = make(name, null);
		label("text", hint.transform, text);
		animation(hint, "UseDriveFogHint_Show", 1f);
		animation(hint, "UseDriveFogHint_Light", 1f);
		animation(hint, "UseDriveFogHint_Hide", 1f);
		Host.Prefab(hint);
		return hint;
	}
}
