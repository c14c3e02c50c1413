/*
 * Builds the traffic, the player's cars and the pause screen. buildAi makes six AI templates, two
 * of each size, and one pass-car bonus template per lane; buildCar makes GameData.carCount cars,
 * each with an inside camera, plus a blow effect with three fires; buildRunScreens fills the pause
 * screen and links it both ways with the UI controller.
 */
using UnityEngine;

/// <summary>
/// Scene 2: the car, the road and the traffic, and the pause screen.
/// </summary>
public partial class Scene2
{
	static AiController buildAi(GameController gameCtrl)
	{
		// Under the UI root, as the pass-car bonuses it shows are widgets.
		AiController aiCtrl = add<AiController>("AiController", gameCtrl.PageParent);
		aiCtrl.gameCtrl = gameCtrl;
		aiCtrl.aiStorage = add<AiStorage>("aiStorage", null);
		// Each size appears twice, so templates i and i + 3 have the same type.
		Ai.AiType[] types = { Ai.AiType.Small, Ai.AiType.Middle, Ai.AiType.Big, Ai.AiType.Small, Ai.AiType.Middle, Ai.AiType.Big };
		aiCtrl.templateAis = new GameObject[types.Length];
		for (int i = 0; i < types.Length; i++)
		{
			Ai ai = add<Ai>("templateAis" + i, null);
			ai.type = types[i];
			ai.aiCtrl = aiCtrl;
			// Big cars are 8 long, small and middle ones 4.5.
			ai.aiLength = ai.type == Ai.AiType.Big ? 8f : 4.5f;
			Host.Prefab(ai.gameObject);
			aiCtrl.templateAis[i] = ai.gameObject;
		}
		// The templates follow lane order: 0 Left, 1 Middle, 2 Right.
		string[] lanes = { "Left", "Middle", "Right" };
		aiCtrl.passCarBonusTemplate = new GameObject[lanes.Length];
		for (int i = 0; i < lanes.Length; i++)
		{
			GameObject bonus = make("PassCarBonus_" + lanes[i], null);
			label("text", bonus.transform, "Pass +");
			animation(bonus, "PassCarBonus", 1f);
			Host.Prefab(bonus);
			aiCtrl.passCarBonusTemplate[i] = bonus;
		}
		aiCtrl.passCarBonusStorageOject = make("passCarBonusStorageOject", null);
		return aiCtrl;
	}

	static CarController buildCar(GameController gameCtrl, UIController uiCtrl)
	{
		CarController carCtrl = add<CarController>("CarController", null);
		carCtrl.gameCtrl = gameCtrl;
		carCtrl.uiCtrl = uiCtrl;
		carCtrl.cars = new Car[GameData.carCount];
		for (int i = 0; i < carCtrl.cars.Length; i++)
		{
			Car car = add<Car>("car" + i, carCtrl.transform);
			// The index matches the car's position in cars.
			car.index = i;
			car.CameraCarIn = make("CameraCarIn", car.transform);
			car.CameraCarIn.AddComponent<Camera>();
			carCtrl.cars[i] = car;
		}
		carCtrl.blow = add<Blow>("blow", carCtrl.transform);
		for (int i = 0; i < 3; i++)
		{
			CarFire fire = add<CarFire>("fire" + i, carCtrl.blow.transform);
			fire.gameObject.AddComponent<Renderer>();
			fire.textures = new Texture[] { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
		}
		return carCtrl;
	}

	static void buildRunScreens(UIController uiCtrl, Transform root)
	{
		UIPause pause;
		GameObject go = screen("uiPause", root, out pause);
		uiCtrl.uiPause = pause;
		pause.uiCtrl = uiCtrl;
		label("title", go.transform, "Paused");
		pause.btResume = button("btResume", go.transform, "Resume");
		pause.btRetry = button("btRetry", go.transform, "Retry");
		pause.btMainMenu = button("btMainMenu", go.transform, "Main menu");
	}
}
