/*
 * Plain data holders for game pots, club chips, mail, agents and unions, each made only of public
 * fields with no methods, so all filling and reading is done by the code that uses them. Nothing
 * here checks values: strings and lists stay null until something sets them.
 */
using System;
using System.Collections.Generic;

namespace ModelGeneric
{
    /// <summary>
    /// Nothing keeps TotalPotVal equal to the sum of the side pots: with pots of 100 and 50, the
    /// total stays whatever was set, not 150.
    /// </summary>
    public class GamePot
    {
        public List<SidePot> SidePotList;
        public long TotalPotVal;
    }

    public class SidePot
    {
        public int PotNo;
        public long PotVal;
    }

    public class ChipsAddRequest
    {
        public string UserId;
        public string ClubId;
    }

    public class AddChipsInClub
    {
        public string UserId;
        public string ClubId;
        /// <summary>
        /// The diamond amount is a string, so any parsing or range check falls to the code that
        /// reads it.
        /// </summary>
        public string Diamond;
    }

    public class EmailModel
    {
        public string MailId;
        public string ClubId;
        public string Title;
        public string EmailMessage;
        public bool IsRead;
    }

    public class LogoutUserModel
    {
        public bool Logout;
        public string Message;
    }

    public class AgentDataModel
    {
        public long TotalRake;
        public long LastWeekRake;
        public long ThisWeekRake;
        public long TotalWin;
        public long LastWeekWin;
        public long ThisWeekWin;
        public int TotalMember;
    }

    public class AgentGrandCredit
    {
        public string ClubID;
        public bool IsClaimBack;
        public string UserId;
    }

    public class AgentGrandCreditRespo
    {
        public long ClubBalance;
    }

    public class SendOutClaimBack
    {
        /// <summary>
        /// Chips is a string while Commission is an int, so the two are converted differently by
        /// their users.
        /// </summary>
        public string Chips;
        public string ClubID;
        public int Commission;
        public string FromUserId;
        public bool IsClaimBack;
        public string UserId;
        public string UnionId;
    }

    public class Messages
    {
        public string ClubId;
        public string AgentId;
        public string Message;
    }

    public class ClubAgentMember
    {
        public string UserId;
        public string NewUserId;
        public string PlayerName;
        public string PlayerPicURL;
        public int MemberType;
        /// <summary>
        /// Rake, winnings and hands are strings here, while AgentDataModel holds rake and winnings
        /// as long.
        /// </summary>
        public string Rack;
        public string Winning;
        public string Hands;
        public bool IsMember;
    }

    /// <summary>
    /// Marked Serializable, unlike the other classes in this namespace. It is not a Component, so
    /// it is a separate type from the ClubMember row that Scenes wires as a component.
    /// </summary>
    [Serializable]
    public class ClubMember
    {
        public string UserId;
        public bool IsMember;
    }

    public class ClubAgentDownlineModel
    {
        public string ClubId;
        public string AgentId;
        /// <summary>
        /// A list of the members named above.
        /// </summary>
        public List<ClubMember> ClubMember;
    }

    public class UnionModel
    {
        public string UnionId;
        public string UnionName;
        public string Msg;
    }

    public class UnionNewRequestNotificationModel
    {
        public bool IsGetNewRequest;
    }

    public class JoinUnionDetailModel
    {
        public string UnionId;
        public string ClubId;
        public string UnionName;
    }

    public class UnionMemberModel
    {
        public string JoinerName;
        public string JoinerId;
        public string JoinerType;
        public string PicUrl;
        public bool IsUnionOwner;
    }

    public class UnionDataModel
    {
        public string JoinerName;
        public string JoinerId;
        public string PicUrl;
        public string HistoryClubEarnings;
        public string HistoryJackPotPAndL;
        public string HistoryInsuranceEarnings;
        public string LastWeekClubEarnings;
        public string LastWeekJackPotPAndL;
        public string LastWeekInsuranceEarnings;
        public string ThisWeekClubEarnings;
        public string ThisWeekJackPotPAndL;
        public string ThisWeekInsuranceEarnings;
    }
}
