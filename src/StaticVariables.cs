/// <summary>
/// The game state that the level scripts share. Sound and effects start on.
/// </summary>
public class StaticVariables
{
	public static int currentLevel;
	public static int gameMode;
	public static int score;
	public static int kills;
	public static int targets;
	public static float timeFloat;
	public static float xpos;
	public static float ypos;
	public static float zpos;
	public static bool isSound = true;
	public static bool iseffects = true;
	public static bool game_Pause;
	public static bool isGameOver;
	public static bool isHorseMoving;
	public static bool isHorseDead;
	public static bool isBullJumping;
	public static bool isJumpButton;
	public static bool isJumpButtonPressed;
	// Kills per species on the kill levels, each counted up to its cap.
	public static int killhen;
	public static int hen;
	public static int killsheep;
	public static int sheep;
	public static int killrabbit;
	public static int rabbit;
	public static int killhorse;
	public static int horse;
}
