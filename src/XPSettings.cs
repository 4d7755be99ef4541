/// <summary>
/// Settings kept between scenes: the CPU's difficulty and the scene that the Loader scene loads.
/// </summary>
public static class XPSettings {

	public static int difficulty;
	public static string CurrentLevelToLoad;
}
