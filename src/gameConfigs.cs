public class gameConfigs
{
	// The game's own store id, the prefix of its SKUs.
	public static string APP_ID = "com.calvivia.battlepath3dze";
}
