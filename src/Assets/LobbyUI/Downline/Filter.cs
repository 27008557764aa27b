/// <summary>The value a member row shows beside the name; the name is shown as the filter's label.</summary>
public enum Filter
{
    /// <summary>
    /// Rake is the filter applied whenever a new member list arrives.
    /// </summary>
    Rake,
    Winning,
    Hand
}
