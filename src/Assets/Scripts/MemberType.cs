/// <summary>A player's role in a club as the server numbers it: 1 owner, 2 manager, 3 agent, 4 member.</summary>
public enum MemberType
{
    ADMIN = 1,
    OWNER = 1,
    MANAGER = 2,
    CO_OWNER = 2,
    CAPTAIN = 3,
    MEMBER = 4
}
