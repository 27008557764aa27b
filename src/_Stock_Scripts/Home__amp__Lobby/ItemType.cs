/// <summary>The tab the in-table shop opens on: chips, hearts (diamonds) or VIP items.</summary>
public enum ItemType
{
    SHOP,
    HEART,
    VIP_CARD
}
