using UnityEngine;

/// <summary>
/// Scene 2: the road, its sections, road blocks, speed strips and fog.
/// </summary>
public partial class Scene2
{
	static void buildRoad(GameController gameCtrl, AiController aiCtrl, CarController carCtrl)
	{
		RoadController roadCtrl = add<RoadController>("RoadController", null);
		roadCtrl.gameCtrl = gameCtrl;
		roadCtrl.aiCtrl = aiCtrl;

		Fog fog = add<Fog>("fog", roadCtrl.transform);
		fog.gameObject.AddComponent<GUITexture>();
		fog.driveFogHintTemplate = fogHint("driveFogHintTemplate", "Use Drive fog (right)");
		fog.driveFogHintTemplate_LeftHand = fogHint("driveFogHintTemplate_LeftHand", "Use Drive fog (left)");
		fog.gameObject.SetActive(false);
		roadCtrl.fog = fog;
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
