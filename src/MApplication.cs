public class MApplication {

	// Counted from 1; the level menu sets it.
	public static int CurrentLevel = 1;
}
