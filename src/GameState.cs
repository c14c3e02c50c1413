/// <summary>
/// The run's state. GameController.setState keeps state and preState.
/// </summary>
public class GameState
{
	public enum State
	{
		Menu,
		UI,
		Prepare,
		Play,
		Crash,
		Recover,
		Over,
		Pause,
		Tutorial,
		SaveMe,
		GameOver,
	}

	// Menu before the first change, so the first backToMenu enters UI and fires onUIEnter.
	public static State state = State.Menu;
	public static State preState = State.Menu;
}
