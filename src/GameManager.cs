public class GameManager {
	// What is left to drop in this level.
	public static int missiles;
	public static bool levelfailb;
}
