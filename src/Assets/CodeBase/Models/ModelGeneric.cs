/*
 * Declares plain data shapes for club, table, player, shop, hand and report messages; none of the
 * classes has behaviour, so other code fills and reads them. Some classes hold public fields, some
 * hold auto-properties, and a few mix both. Unity's JsonUtility reads only public fields of
 * [Serializable] classes and skips properties, so which form a class uses decides which
 * serializers can fill it. The same kind of amount or id shows up as long, int, double or string
 * depending on the class, so copying values between classes can need parsing or conversion. Only
 * three fields have initial values; every other member starts at its type default.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ModelGeneric
{
    /// <summary>
    /// Holds one table's settings as public fields, so a field-only serializer reads and writes
    /// every member. Bet, pot and buy-in limits are long, so chip amounts can pass int's range.
    /// Counts and times such as ActionTime, MaxPlayer, PlayerTTL and TimeBank stay int. RunningTime
    /// and CallTime are strings, so any arithmetic on them needs parsing first.
    /// </summary>
    [Serializable]
    public class TableInfoModel
    {
        public string GameType;
        public string LobbyName;
        public string RoomName;
        public string TableName;
        public string TableType;
        public string TableId;
        public string ClubId;
        public int ActionTime;
        public string RunningTime;
        public int MaxPlayer;
        public int CurrentPlayers;
        public long InitialBet;
        public long MaxBet;
        public long MaxPot;
        public long MaxChaal;
        public long MaxBlind;
        public long AdminShare;
        public int PlayerTTL;
        public int RoomTTL;
        public string CallTime;
        public long BootAmount;
        public int TimeBank;
        public bool isTableStarted;
        public long MinBuyIn;
        public long MaxBuyIn;
        public bool AuthorizationToBuyIn;
        public bool GPSRestrict;
        public bool IPRestrict;
        public bool IsSidePot;
        public bool IsBotPlay;
        public bool IsWaitingSeat;
        public string UnionId;
        /// <summary>
        /// Starts as "0" instead of null, so an instance that never sets it still holds a non-null
        /// string when it is serialized.
        /// </summary>
        public string VerificationCode = "0";
        /// <summary>
        /// Starts at 1 instead of int's default 0, so a freshly built instance carries 1 here
        /// unless code overwrites it.
        /// </summary>
        public int ShowValue = 1;
    }
    /// <summary>
    /// Uses auto-properties and has no [Serializable] attribute, so it can only be filled by a
    /// serializer that sets properties; Unity's JsonUtility would leave every member at its
    /// default.
    /// </summary>
    public class FinancialResponse
    {
        public int ItemId { get; set; }
        public string ItemName { get; set; }
        public long RequiredDiamond { get; set; }
        public long ChippsCount { get; set; }
    }
    /// <summary>
    /// Stores every value as a string, including numeric-looking ones such as Rack, Winning, Hands,
    /// ClaimBack and BuyIn. ClubMemberList types similar values as long and double, so moving data
    /// between the two needs parsing.
    /// </summary>
    [Serializable]
    public class PlayerList

    {
        public string ClubId;
        public string PlayerName;
        public string PlayerPicURL;
        public string UserId;
        public string Rack;
        public string Winning;
        public string Hands;
        public string ClaimBack;
        public string BuyIn;
        public string TableName;
    }
    [Serializable]
    public class GetVIPPrivilege
    {
        public string result { get; set; }
    }
    /// <summary>
    /// ClubLogo is the only bool, and ReportDetail and RivalDataVisible are strings. The remaining
    /// limits and prices are int properties, so a field-only serializer would skip all of them.
    /// </summary>
    [Serializable]
    public class VIPPrivilege
    {
        public string CardType { get; set; }
        public int PlanID { get; set; }
        public bool ClubLogo { get; set; }
        public string ReportDetail { get; set; }
        public string RivalDataVisible { get; set; }
        public int Emojis { get; set; }
        public int FreeDelay { get; set; }
        public int ClubCreationLimit { get; set; }
        public int PlayersLimit { get; set; }
        public int PriceOfVIPCards { get; set; }
        public int Days { get; set; }
    }
    [Serializable]
    public class ModelClubDataResponse
    {
        public string JoinDate;
    }

    public class TableInfoData
    {
        public string TableType { get; set; }
        public string Chaal { get; set; }
        public string RakePercent { get; set; }
        public string NewTableLife { get; set; }
        public string TotalRack { get; set; }
        public string TotalBuyIn { get; set; }
        public string TotalPlayer { get; set; }
        public string TableName { get; set; }
    }
    /// <summary>
    /// Pairs two separate lists, table rows and player rows. Nothing links an entry in one list to
    /// an entry in the other except shared values such as TableName. Both lists stay null until
    /// assigned, so readers must check before iterating.
    /// </summary>
    public class ClubDataGameDetails
    {
        public List<TableInfoData> TableInfoData { get; set; }
        public List<PlayerList> PlayerList { get; set; }

    }
    /// <summary>
    /// Like ClubDataGameDetails, pairs two unlinked lists that are null until set. ClubData spells
    /// its club id ClubID while TableList uses ClubId, so code matching rows across the lists must
    /// use the right member on each side.
    /// </summary>
    [Serializable]
    public class ModelClubDataHistoryResponse
    {
        public List<ClubData> ClubData { get; set; }
        public List<TableList> TableList { get; set; }
    }

    /// <summary>
    /// Rack, Game and Hands are strings, while the three *Amt values are int, so only the latter
    /// can be summed without parsing.
    /// </summary>
    public class ClubData
    {
        public string PlayerName { get; set; }
        public string PlayerPicURL { get; set; }
        public string UserID { get; set; }
        public string ClubID { get; set; }
        public string Rack { get; set; }
        public string Game { get; set; }
        public string Hands { get; set; }
        public int TradeaRecordAmt { get; set; }
        public int DiamondStatementAmt { get; set; }
        public int EstimateRecordAmt { get; set; }
        public string TableName { get; set; }
    }

    public class TableList
    {
        public string ClubId { get; set; }
        public string TableType { get; set; }
        public string TableId { get; set; }
        public string PlayTime { get; set; }
        public string PlayDate { get; set; }
        public string GameType { get; set; }
        public string Chaal { get; set; }
        public string RakePercent { get; set; }
        public string Rack { get; set; }
        public string TableName { get; set; }
    }
    public class ClubgameDataDetail
    {
        public string ClubId { get; set; }
        public string TableId { get; set; }
    }
    [Serializable]
    public class DisbandResponse
    {
        public string msg {get; set;}
    }
    [Serializable]
    public class QuitClubresponse
    {
        public string msg { get; set; }
    }
    public class ClubRequest
    {
        public string ActiveStatus { get; set; }
        public string msg { get; set; }
    }
    /// <summary>
    /// Describes one hand as public fields. HandDataList holds HandData entries, each keyed by a
    /// string UserId, and it is null until assigned.
    /// </summary>
    [Serializable]
    public class HandDetailModel
    {
        public string DateTime;
        public string HandId;
        public string Blinds;
        public List<HandData> HandDataList;
    }

    [Serializable]
    public class HandData
    {
        public string UserId;
        public string Name;
        public string Score;
        public string Cards;
        public string IsVisible;
    }
    [Serializable]
    public class ModelRealTime
    {
        public string TimeLine;
    }
    [Serializable]
    public class DisbandTable
    {
        public string ClubID { get; set; }
        public string TableID { get; set; }
    }
    [Serializable]
    public class ClubAdminDetailsList
    {
        public int TotalGame { get; set; }
        public int Rake { get; set; }
        public int Hands { get; set; }
        public int RFChips { get; set; }
        public int MemberType { get; set; }
        public int Clublevel { get; set; }
    }
    [Serializable]
    public class MethodNameModel
    {
        public string MethodName;
    }
    [Serializable]
    public class TradeResponse
    {
        public string msg { get; set; }
        public string transType { get; set; }
        public string clubchips { get; set; }

    }
    /// <summary>
    /// Amount is a double, unlike the string amount in Trade, and dtDate is a string, so ordering
    /// records by time means parsing dtDate.
    /// </summary>
    [Serializable]
    public class TradeRecordList
    {

        public string UserName { get; set; }
        public double Amount { get; set; }
        public string Narration { get; set; }
        public string dtDate { get; set; }
        public string VIPItemUrl { get; set; }
        public bool IsVip { get; set; }
    }
    [Serializable]
    public class SendVIPResult
    {
        public string msg { get; set; }

        public int Diamond { get; set; }
    }
    
    /// <summary>
    /// All ids are strings here, while ClubEmailsList and ClubNotification carry UserID as int.
    /// IsGift is the only flag.
    /// </summary>
    [Serializable]
    public class SendVIP
    {
        public string ClubID;
        public string UserID;
        public string ReciverID;
        public string ItemID;
        public bool IsGift;
        public string UnionId;
    }
    /// <summary>
    /// UserID is a list, so one Trade names any number of users under a single FromUserID, amount
    /// and commission. amount and commission are strings, so callers format numbers before setting
    /// them. The list is null until assigned.
    /// </summary>
    [Serializable]
    public class Trade
    {
        public string FromUserID;
        public string ClubID;
        public List<string> UserID;
        public string amount;
        public string commission;
        public string transType;
        public bool IsClaimBack;
        public string UnionId;
    }

    /// <summary>
    /// UserID and ClubID are int here, while most other classes hold the same ids as strings.
    /// </summary>
    [Serializable]
    public class ClubEmailsList
    {
        public int UserID { get; set; }
        public int ClubID { get; set; }
        public string Title { get; set; }
        public string EmailMessage { get; set; }
        public string MailId { get; set; }
        public bool MailStatus { get; set; }
    }
    [SerializeField]
    public class ClubDataExportResponse
    {
        public bool result;
        public string msg;
    }
    [SerializeField]
    public class AuthorizedUserModel
    {
        public bool Status;
        public string Message;
    }
    [Serializable]
    public class SpecificClub
    {
        public string msg { get; set; }
        public string Result { get; set; }
        public string ClubPic { get; set; }
        public string ClubID { get; set; }
        public string ClubName { get; set; }
    }
    /// <summary>
    /// Unlike PlayerList, values are typed: Rack, Winning and Hands are long, claimback, buyIn and
    /// pendingchips are double, and Chips stays a string. UserID is an int while NewUserId is a
    /// string, so one member carries two id forms.
    /// </summary>
    [Serializable]
    public class ClubMemberList
    {
        public string ClubID;
        public string PlayerName;
        public string PlayerPicURL;
        public int UserID;
        public long Rack;
        public long Winning;
        public long Hands;
        public double claimback;
        public double buyIn;
        public string Remark;
        public string remarkDef;
        public string Chips;
        public double pendingchips;
        public int membertype;
        public string NewUserId;
        public int DownlineClunt;
        public bool IsDownlineMember;
        public string AgentName;
        /// <summary>
        /// A plain field with no initializer, so every new or deserialized member starts with it
        /// false unless the data sets it.
        /// </summary>
        public bool IsSeleted;
    }
    [Serializable]
    public class ModelCreateClubResponse
    {
        public string ClubID;
        public string msg;
    }
    [Serializable]
    public class ModelModifyProfilePicResponse
    {
        public bool IsUpdate { get; set; }
        public string ResponseMsg { get; set; }
        public string picUrl { get; set; }
    }
    /// <summary>
    /// TopupAmount is a long while the three ids are strings, matching the long chip limits in
    /// TableInfoModel.
    /// </summary>
    [Serializable]
    public class MakeTopUp
    {
        public string UserId { get; set; }
        public string ClubId { get; set; }
        public string TableId { get; set; }
        public long TopupAmount { get; set; }
    }
    /// <summary>
    /// Chips and diamond are long, while ChipsAddInClub holds chips as a double, so copying between
    /// them needs a conversion.
    /// </summary>
    [Serializable]
    public class ModelPurchaseDataResponse
    {
        public string Msg;
        public long Chips;
        public long diamond;
    }
    [Serializable]
    public class ClubNotification
    {
        public string NotificationID { get; set; }
        public int UserID { get; set; }
        public string ClubID { get; set; }
        public string Title { get; set; }
        public string Containt { get; set; }
        public bool ReadStatus { get; set; }
    }
    [Serializable]
    public class ClubNewMemberList

    {
        public string ClubID { get; set; }
        public string PlayerName { get; set; }
        public string MemberID { get; set; }
        public string PlayerPicURL { get; set; }
        public int UserID { get; set; }
        public string NewUserId { get; set; }
        public string msg { get; set; }
    }
    /// <summary>
    /// Success is a string rather than a bool, so callers compare text. chips is int here but
    /// double in BriefClubList.
    /// </summary>
    [Serializable]
    public class  NewClub
    {
       
        public string Success { get; set; }
        public string ErrorMSG { get; set; }
        public string clubid { get; set; }
        public string clubName { get; set; }

        public string ClubStatus { get; set; }
       
        public string Clubimg { get; set; }

        public int chips { get; set; }
        public int Clublevel { get; set; }
        public int ClubOwner { get; set; }
        public string RakeOption { get; set; }
    }
    /// <summary>
    /// Mixes club identity, membership and union data in public fields. UserID and MemberType are
    /// int, chips is a double, and the union ids are strings.
    /// </summary>
    [Serializable]
    public class BriefClubList
    {
        public string ClubId;
        public int UserID;
        public string ClubName;
        /// <summary>
        /// Starts as an empty string, so reading it on an instance where it was never set gives ""
        /// and not null.
        /// </summary>
        public string Clubstatus = string.Empty;
        public double chips;
        public int MemberType;
        public int Clublevel;
        public string CurrentTables;
        public string imgUrl;
        public string RakeOption;
        public string UnionId;
        public string UnionName;
        public string JoinedUnionId;
        public bool IsUnionFounder;
        public bool IsEveryoneCreateTable;
    }


    /// <summary>
    /// UserId is a long here, while other classes hold user ids as int or string.
    /// </summary>
    [Serializable]
    public class UserProfileId {
    
        public long UserId { get; set; }
        
    }
    /// <summary>
    /// Has no [Serializable] attribute and uses only properties, so it depends on a
    /// property-setting serializer.
    /// </summary>
    public class ChipsAddConfig
    {
        public int heartChipsRatio { get;set; }
        public bool result { get; set; }
        public string msg { get; set; }
    }
    [Serializable]
    public class UserMailModel
    {
        public string type;
    }
    /// <summary>
    /// TableConfig is one string, so any table settings inside it need separate parsing. WaitTime,
    /// SeatPos and MemberType are int fields.
    /// </summary>
    [Serializable]

    public class TakeSeatInfoModel
    {
        public string TableConfig;
        public int WaitTime;
        public int SeatPos;
        public string LobbyName;
        public string TableId;
        public string ClubId;
        public int MemberType;
    }
    /// <summary>
    /// Has no [Serializable] attribute. IsWaiting and Count start as false and 0 until set.
    /// </summary>
    public class JoinWaitingModel
    {
        public bool IsWaiting;
        public int Count;
    }
    /// <summary>
    /// Result is a public field while chips and diamond are auto-properties, so a serializer that
    /// reads only fields sees Result alone.
    /// </summary>
    public class ChipsAddInClub
    {
        public int Result;
        public double chips { get; set; }
        public long diamond { get; set; }
    }
    [Serializable]

    public class CountryList
    {
        public int CountryId { get; set; }
        public string CountryName { get; set; }
        public string CountryFlag { get; set; }
        public string CountryCode { get; set; }
        public string ShortName { get; set; }
    }
    [Serializable]
    public class ChangeName
    {
        public string result { get; set; }
    }
    [Serializable]
    public class ChangeCountryResponse
    {
        public string Result { get; set; }
        public bool IsProfileUpdate { get; set; }
        public string CountryFlag { get; set; }
        public string CountryName { get; set; }
    }
    /// <summary>
    /// stopDateFrom and stopDateTo are strings, so any comparison with the current time needs
    /// parsing first; isOnMaintenance is the only bool.
    /// </summary>
    [Serializable]
    public class ServerValidateModel
    {
        public string title;
        public string msg;
        public string stopDateFrom;
        public string stopDateTo;
        public bool isOnMaintenance;
    }
    [Serializable]

   public class PlanList
    {
        public string PlanId { get; set; }
        public string PlanName { get; set; }
        public string PurType { get; set; }
        public string Diamond { get; set; }
        public string PlanPrice { get; set; }
        public string Extra { get; set; }
        public string Method { get; set; }
        public string TotalCoins { get; set; }
        public string StoreKey { get; set; }
        public bool IsActive { get; set; }
        public string CreateDate { get; set; }
        public string IconImageURL { get; set; }
    }
    /// <summary>
    /// requireddiamond, days and numbers are int fields, while ItemID is a string.
    /// </summary>
    [Serializable]
    public class ShopItemList
    {
        public string ItemID;
        public string ItemType;
        public int requireddiamond;
        public int days;
        public int numbers;
        public string ItemIcon;
        public string CardName;
    }
    [Serializable]

    public class NoticeModel
    {
        public int Id;
        public string BannerURL;
        public string NoticeURL;
        public bool IsActive;
    }
    /// <summary>
    /// FoldRate, ShowRate and WinRate are int, so they hold whole numbers only. TotalGames,
    /// TotalHands and BiggestWin are long.
    /// </summary>
    [Serializable]
    public class CareerData
    {
        public string DataCatName;
        public string DataTypeName;
        public long TotalGames;
        public long TotalHands;
        public int FoldRate;
        public int ShowRate;
        public long BiggestWin;
        public int WinRate;
    }
    /// <summary>
    /// DateFrom and DateTo are strings, so their format is set by whatever code fills them. UserId
    /// is also a string here.
    /// </summary>
    [Serializable]
    public class CareerReportParam
    {
        public string DateFrom;
        public string DateTo;
        public bool IsMonthly;
        public string UserId;
    }
    [Serializable]
    public class CareerReportData
    {
        public string DataCatName;
        public string DataTypeName;
        public string TableName;
        public bool IsMonthly;
        public long TotalGames;
        public long TotalHands;
        public long Winning;
        public string GameDate;
        public string GameTime;
        public string TimeLine;
        public string TableConfig;
    }
    /// <summary>
    /// Holds one seated player's state. UserId is a long and UId a string, so the same player
    /// carries two id forms. Score is a long, matching the long chip amounts elsewhere.
    /// </summary>
    [Serializable]
    public class PlayerInfoData
    {
        public int ANr;
        public string UId;
        public long UserId;
        public string Name;
        public string PState;
        public string PType;
        public bool IsBot;
        public int Pos;
        public bool IsCrdSeen;
        public bool IsBg;
        public bool IsPlayer;
        public string DealTip;
        public long Score;
        public string Pic;
        public string NickName;
        public string VipType;
    }
    [Serializable]

    public class TableInfo
    {
        public string LobbyName;
        public string ClubId;
        public string TableId;
        public string UnionId;
        public long UserId;
    }
    /// <summary>
    /// Carries the same three ids as TableInfo, but UserId is a string and the members are
    /// properties, so the two are not interchangeable under a field-only serializer.
    /// </summary>
    [Serializable]
    public class ClubListByTable
    {
        public string ClubId { get; set; }
        public string UserId { get; set; }
        public string TableId { get; set; }
    }
}
