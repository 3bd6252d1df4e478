public class Guimanager {
	// Below 6 a missile level, from 6 up a tank level.
	public static int levelno;
}
