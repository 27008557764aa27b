/*
 * Plain data shapes of the table's messages: requests the client sends, and the answers and events
 * the server returns. Most are keyed by seat position (Pos) and user id.
 */
using System.Collections.Generic;

namespace ModelTeenPattiTable
{
    public class PlayerStandUpInfoModel
    {
        public long UserId;
        public int Pos;
    }

    public class PurchasesItemModel
    {
        public string userID;
        public string ItemID;
    }

    /// <summary>
    /// Carries only a seat position; PlayerPosModel and AssignDealer have the same shape.
    /// </summary>
    public class PlayerPositionModel
    {
        public int Pos;
    }

    /// <summary>
    /// A sit request for seat Pos, carrying the player's location and IP address.
    /// </summary>
    public class playerSitRequestModel
    {
        public long UserId;
        public int Pos;
        public double Latitude;
        public double Longitude;
        public double Altitude;
        public string IpAddress;
    }

    public class FinishModel
    {
        public int Pos;
        public string PState;
    }

    public class AssignDealer
    {
        public int Pos;
    }

    /// <summary>
    /// A seat's boot payment with the pot amount that results.
    /// </summary>
    public class InitialBootDeduction
    {
        public int Pos;
        public long BootAmt;
        public long PotAmt;
    }

    public class PlayersChaalCards
    {
        public int Pos;
        public string Cards;
        public bool IsCardAnimation;
    }

    public class PlayerPosModel
    {
        public int Pos;
    }

    /// <summary>
    /// Hands the turn from FromPos to ToPos with an amount and the actions (blind, show, side show)
    /// the next player may take, plus whether a timer runs and how much time remains.
    /// </summary>
    public class TurnData
    {
        public int FromPos;
        public int ToPos;
        public long Amt;
        public bool CanBlind;
        public bool CanShow;
        public bool CanSideShow;
        public bool Timer;
        public int RemainingTime;
    }

    public class PlayerAction
    {
        public int ANr;
        public long UserId;
        public int Pos;
    }

    /// <summary>
    /// A bet between seats with its type, the player's location, the player's score and the pot
    /// amount.
    /// </summary>
    public class ResponsePlayerChal
    {
        public int FromPos;
        public int ToPos;
        public int ANr;
        public long UserId;
        public long Amt;
        public string ChalType;
        public double Altitude;
        public double Longitude;
        public double Latitude;
        public string IpAddress;
        public long Score;
        public long PotAmt;
    }

    /// <summary>
    /// A side show between two seats; Action tells the answer, and Time the time given.
    /// </summary>
    public class SideShowAction
    {
        public int FromPos;
        public int ToPos;
        public long Score;
        public string ChalType;
        public long Amt;
        public long PotAmt;
        public int Time;
        public bool Action;
    }

    /// <summary>
    /// Identifies the player, club and table of a top-up, all as strings, while other models carry
    /// the user id as long.
    /// </summary>
    public class TopUpParamsReqest
    {
        public string UserId;
        public string ClubId;
        public string TableId;
    }

    /// <summary>
    /// The top-up's terms; the balance and score are int here, while scores elsewhere are long.
    /// </summary>
    public class TopUpParams
    {
        public bool result;
        public int AvaibleBal;
        public int Score;
        public int Time;
    }

    /// <summary>
    /// The result of a top-up, with the chips as text.
    /// </summary>
    public class MakeTopUpResponse
    {
        public bool result;
        public string chips;
        public long userId;
    }

    /// <summary>
    /// The real-time panel: seated players with buy-in and winning, and visitors with name and
    /// picture.
    /// </summary>
    public class RealTimeModel
    {
        public List<RealTimePlayer> Players;
        public List<Visitor> Visitors;
    }

    public class RealTimePlayer
    {
        public string UserId;
        public string Name;
        public long BuyIn;
        public long Winning;
        public bool IsActive;
    }

    public class Visitor
    {
        public string Pic;
        public string Name;
    }

    public class ReturnDataModel
    {
        public int Pos;
        public long ReturnScore;
        public long UpdatedScore;
    }

    /// <summary>
    /// One win: the seat, which pot (as text), the score and the amount won.
    /// </summary>
    public class Winner
    {
        public int Pos;
        public string PotNumber;
        public long Score;
        public long WinAmt;
    }

    public class MsgModel
    {
        public string Msg;
        public string MsgType;
    }

    /// <summary>
    /// The server's answer to a request for more time, for seat Pos.
    /// </summary>
    public class TakeDelayResponceModel
    {
        public bool Status;
        public int Pos;
        public string Msg;
    }

    /// <summary>
    /// One player's hand in a round, with IsVisible telling whether its cards may be shown.
    /// </summary>
    public class GameHandDetail
    {
        public int GameRound;
        public string TableName;
        public bool IsVisible;
        public string Cards;
        public string Name;
        public long Score;
    }
}
