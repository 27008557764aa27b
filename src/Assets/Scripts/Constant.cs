/// <summary>Names and values shared by the scenes.</summary>
public static class Constant
{
    public const string SCENE_SPLASH = "Splash";
    public const string SCENE_LOGIN = "Login";
    public const string SCENE_LOBBY = "Lobby";
    public const string SCENE_GAME = "Game";
}
