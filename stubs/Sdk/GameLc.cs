// Stand-in for the platform SDK's GameLc and GameStateLc: the game state and package name the game reports.
public enum GameStateLc { MENU, GAMEPLAY, PAUSE, GAMEOVER, EXIT, MORE }

public static class GameLc
{
    public static GameStateLc gameState;
    public static string packageName;
}
