/// <summary>
/// Static mission flags kept beside GUIManagerInGame's own: the kill count and the
/// resume/failed state that the damage scripts set.
/// </summary>
public static class GUI_Controller
{
	public static bool resume;
	public static bool missionfailed;
	public static int KilledEnemies;
}
