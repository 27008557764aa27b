/// <summary>Names and values shared by the scenes.</summary>
public static class Constant
{
    public const string SCENE_SPLASH = "Splash";
    public const string SCENE_LOGIN = "Login";
    public const string SCENE_LOBBY = "Lobby";
    public const string SCENE_GAME = "Game";

    /// <summary>Whether the table being joined came from Play Now.</summary>
    public static bool IsPlayNowGame;

    /// <summary>The Resources folder of the card faces the table shows.</summary>
    public static string PATHCARDS = "rnbcards/";

    // A player's state, lower case as the table compares it.
    public const string PLAYERSTATE_ACTIVE = "active";
    public const string PLAYERSTATE_INACTIVE = "inactive";
    public const string PLAYERSTATE_PACK = "pack";
    public const string PLAYERSTATE_SHOW = "show";
    public const string PLAYERSTATE_BLIND = "blind";
    public const string PLAYERSTATE_SIDESHOWACCEPT = "sideshowaccept";
    public const string PLAYERSTATE_SIDESHOWDECLINED = "sideshowdeclined";
    public const string DELAY = "delay";

    // The bet button's caption, also sent as the bet's type.
    public const string BLIND = "Blind";
    public const string CHAAL = "Chaal";

    /// <summary>How many times a player may take more time in one game.</summary>
    public const int MAX_TAKE_DELAY = 3;

    public enum MemberType { ADMIN = 1, CO_ADMIN = 2, AGENT = 3, MEMBER = 4 }

    // The seats (of the nine seat views) that a table of 2, 4, 6 or 9 players uses: the first ones.
    public enum TableFor2Player { Seat0, Seat1 }
    public enum TableFor4Player { Seat0, Seat1, Seat2, Seat3 }
    public enum TableFor6Player { Seat0, Seat1, Seat2, Seat3, Seat4, Seat5 }
    public enum TableFor9Player { Seat0, Seat1, Seat2, Seat3, Seat4, Seat5, Seat6, Seat7, Seat8 }
}
