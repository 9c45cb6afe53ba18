/// <summary>
/// Switches player input through the one PlayerControllerScript held in playerController, which
/// must be set before either call.
/// </summary>
public class ScriptManager
{
	public static PlayerControllerScript playerController;

	public static void TurnOnControl ()
	{
		playerController.enabled = true;
	}

	public static void TurnOffControl ()
	{
		playerController.enabled = false;
	}
}
