/// <summary>
/// Values that outlive a scene: the control scheme, the camera state and the player's choices.
/// </summary>
public class StaticVariables
{
	public static bool sv_btnController;
	public static bool sv_tiltControl;
	public static bool sv_steeringControl;
	public static bool sv_cameraInPosi;
	public static string sv_carSelected;
	public static string sv_gameModeSelected;
	public static string sv_LoadScene;
	public static int sv_carSelectedNumber;
}
