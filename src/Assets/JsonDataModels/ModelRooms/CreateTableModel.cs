/*
 * Holds table-creation settings as plain public fields, and only CreateTableModel is marked
 * [System.Serializable]. Each of the small classes below wraps a single list of option values.
 * ChaalSliderModel keeps an index and current boot, buy-in, chaal and pot amounts alongside lists
 * of buy-in, max chaal and max pot options, where each BuyIn pairs one minimum buy-in with a list
 * of maximum buy-ins.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public class CreateTableModel
{
  
    public string clubid;
    public string TableName;
    public string GameType;  
    public long MinBuyIn;
    public long MaxBuyIn;
    public bool IsPotLimit;
    public long BootAmount;
    public long MaxChaal;
    public long MaxPot;
    public int MaxPlayer;
    public int ActionTime;
    public int MaxBlind;
    public int Rake;
    public int Cap;
    public bool AuthorizationToBuyIn;
    public bool GPSrestrict;
    public bool IPrestrict;
    public decimal TableLife;
    /// <summary>
    /// Starts at 1 on any instance built through the constructor, while every other field starts at
    /// its type default.
    /// </summary>
    public int ShowValue = 1;
    public int CallTime;
    public bool IsSidePot;
    public string UnionId;
}
public class BootAmount
{
    public List<long> bootAmount;
}
public class MaxPlayer
{
    public List<int> maxPlayers;
}
public class CallTime
{
    public List<int> callTime;
}
public class Rake
{
    public List<int> rake;
}
public class Cap
{
    public List<int> cap;
}
public class TableTimeLine
{
    public List<int> timeLine;
}
public class ChaalSliderModel
{
    public int index;
    public long bootAmount;
    public long MinBuyIn;
    public long MaxBuyIn;
    public long MinChaal;
    public long MaxChaal;
    public long MaxPot;
    public List<BuyIn> buyInList;
    public List<long> maxChaalList;
    public List<long> maxPotList;
}
public class BuyIn
{
    public long MinBuyIn;
    public List<long> MaxBuyInList;
}
