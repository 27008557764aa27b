/// <summary>Kinds the game names by their text (the server sends and compares the names).</summary>
public static class EnumGeneric
{
    /// <summary>A player's VIP card; NONE for none.</summary>
    public enum VIP_TYPE
    {
        NONE,
        SilverCard,
        GoldCard,
        PlatinumCard
    }
}
