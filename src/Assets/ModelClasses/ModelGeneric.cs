/*
 * Declares plain data models for the values this client sends to and reads back from its server:
 * player profile and stats, login rewards, account and email binding, OTP, referral bonuses, club
 * editing, app updates and union requests. None of the types holds logic or refers to another type
 * in this file. Unity's serializer works on public fields. The types that use auto-properties
 * instead would need a serializer that reads properties.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


namespace ModelGeneric
{
    /// <summary>
    /// One entry of a login reward list. The eligibility and collection flags are stored as text
    /// rather than bool, so readers compare strings, not booleans.
    /// </summary>
    [Serializable]
    public class LoginReward
    {
        public string ID;
        public string DDay;
        public string Reward;
        public string ItemIcon;
        public string IsEligible;
        public string IsCollected;
    }


    /// <summary>
    /// _BindUser names its members Result and msg, while BindUserVerify uses result and msg. The
    /// key casing differs between the two shapes, which matters to any case-sensitive name mapping.
    /// </summary>
    public class _BindUser
    {
        public string msg { get; set; }
        public int Result { get; set; }
    }

    public class BindUserVerify
    {
        public int result { get; set; }
        public string msg { get; set; }
    }

    public class BindEmailVerify
    {
        public int Result { get; set; }
        public string Msg { get; set; }
        public int ResendTime { get; set; }
    }

    /// <summary>
    /// Unlike BindEmailVerify, Result here is a bool rather than an int code, and the bound address
    /// comes back in bindedEmail.
    /// </summary>
    public class BindEmailResponse
    {
        public bool Result { get; set; }
        public string Msg { get; set; }
        public string bindedEmail { get; set; }
    }

    public class GameNotificationRespo
    {
        public int NotificationResponse;
        public string ClubId;
        public string UserId;
    }

    #region Profile Response
    /// <summary>
    /// BiggestWin and the game and hand totals are long, so large lifetime counts fit. The rate
    /// fields are whole-number ints.
    /// </summary>
    [Serializable]
    public class PlayerProfileData
    {
        /// <summary>
        /// Both NewUserID and UserID are carried. GameStatsModel and UserProfileModel hold the same
        /// pair as NewUserId and UserId, with different casing.
        /// </summary>
        public string NewUserID;
        public string UserID;
        public string Name;
        public string ClubName;
        public string ProfilePic;
        public long TotalGames;
        public long TotalHands;
        public int FoldRate;
        public int ShowRate;
        public long BiggestWin;
        public int WinRate;
        public int EmojiPrice;
        public int TimeBank;
        public int EmojiCount;
        public int King;
        public int Fish;
    }

    [Serializable]
    public class EmojiDataResponse
    {
        public bool Result;
        public string Msg;
        public int EmojiNumber;
        public string ReceiverId;
        public string SenderId;
    }
    #endregion
    #region AuthorizeBuyIn
    [Serializable]
    public class AuthorizedToBuyInMobel
    {
        public bool IsEnable;
        public string VerificationCode;
    }
    #endregion

    /// <summary>
    /// BuyIn and Winning are long amounts per user, next to that user's display name and picture.
    /// </summary>
    [Serializable]
    public class GameStatsModel
    {
        public string UserId;
        public string NewUserId;
        public string NickName;
        public string Pic;
        public long BuyIn;
        public long Winning;
    }

    /// <summary>
    /// CallTime is text rather than a number or time type, so any parsing is left to the consumer.
    /// Pos pairs the user with a position, as it does in VipTypeModel and PlayerTableCallTime.
    /// </summary>
    [Serializable]
    public class CallTimeModel
    {
        public string UserId;
        public string CallTime;
        public int Pos;
    }

    [Serializable]
    public class VipTypeModel
    {
        public string UserId;
        public int Pos;
        public string VipType;
    }

    [Serializable]
    public class GameNoticeModel
    {
        public string NoticeId;
        public string NoticeURL;
    }
    /* Used for Holding UserProfile Data */
    [Serializable]
    public class UserProfileModel
    {
        public string MethodName;
        public string RegistrationType;
        public bool IsGuest;
        /// <summary>
        /// UserId is a long here, while most other models in this namespace carry user ids as
        /// strings. Moving an id between them needs ToString or parsing.
        /// </summary>
        public long UserId;
        public string Pic;
        public string UserName;//online user name login google, fb ,guest
        public string Password;
        public string FacebookId;
        public string Email;
        public string FacebookFriendsIds;
        public string GmailId;
        public string CountryId;
        public string CountryName;
        public string CountryFlag;
        public int Level;
        public long Chips;
        public string Hammer;
        public int Emoji;
        public int TimeBank;
        public int TimeBankCost;
        public int Rabbit;
        public string DeviceId;
        public string DeviceToken;
        public string DeviceType;
        /// <summary>
        /// The login outcome (logged-in state, name and password validity, message) travels in the
        /// same object as the profile fields.
        /// </summary>
        public bool IsLoggedIn;
        public bool IsValidUserName;
        public bool IsValidPassword;
        public string LoginMessage;
        public string NickName;//updated user name
        public long Diamond;
        public int CardType;
        public int DayRemain;
        public bool IsCollect;
        public bool IsProfileUpdate;
        /// <summary>
        /// isUserBinded and isEmailBinded start lower-case, unlike their neighbours. GetProfile
        /// uses the same casing, so name-based copying between the two still lines up.
        /// </summary>
        public bool isUserBinded;
        public bool isEmailBinded;
        public string NewUserId;
        public int HeartRate;
        public string VipType;
        public string ReferralCode;
        public long ReferDiamondBonus;
        public long ReferChipsBonus;
        public long TotalReferBonus;
        public bool IsCollectedReferralBonus;
        public string UnionId;
        public string ClubId;
    }

    /// <summary>
    /// Every field except ProfilePic has a counterpart of the same name and type in
    /// UserProfileModel, which names that field Pic. Copying a fetched profile into it is
    /// field-by-field assignment with that one rename.
    /// </summary>
    [Serializable]
    public class GetProfile
    {
        public long Diamond;
        public long Chips;
        public int DayRemain;
        public int CardType;
        public int Emoji;
        public int Rabbit;
        public int TimeBank;
        public int TimeBankCost;
        public string ProfilePic;
        public string NickName;// updated user name
        public string CountryId;
        public string CountryName;
        public string CountryFlag;
        public string Password;
        public string VipType;
        public bool IsCollect;
        public bool IsProfileUpdate;
        public bool isUserBinded;
        public bool isEmailBinded;
        public int HeartRate;
        public string ReferralCode;
        public long ReferDiamondBonus;
        public long ReferChipsBonus;
        public long TotalReferBonus;
        public bool IsCollectedReferralBonus;
    }


    [Serializable]
    public class UpdateInfoModel
    {
        public string ImagePath;
        public string UserId;
        public string ClubId;
        /// <summary>
        /// Starts as true, so a new instance reports a picture update unless the flag is cleared.
        /// </summary>
        public bool IsUpdateProfilePic = true;
    }

    [Serializable]
    public class SendClubDetailsEdit
    {
        public string clubid;
        public string name;
        public string status;
        public string userid;
        /// <summary>
        /// Holds raw bytes, not a string, despite sharing naming style with the text fields around
        /// it.
        /// </summary>
        public byte[] imgUrl;
    }

    [Serializable]
    public class ClubDetailsEdit
    {
        /// <summary>
        /// The result code is an auto-property, so Unity's field serializer skips it even though
        /// the class is marked [Serializable].
        /// </summary>
        public int result { get; set; }
    }

    [Serializable]
    public class UserValidation
    {
        public string UserName { get; set; }
    }

    [Serializable]
    public class ValidationResult
    {
        public string MethodName;
        public string Result;
    }

    [Serializable]
    public class ReferralModel
    {
        public bool IsValid;
        public string Message;
    }

    /* Used for Holding GetOtp */
    [Serializable]
    public class GetOtpModel
    {
        public bool IsStatus;
        public string Msg;
        public string UserId;
    }

    /// <summary>
    /// Platform versions are plain strings, so any comparison against the running version is a text
    /// or parsed comparison left to the caller.
    /// </summary>
    [Serializable]
    public class AppUpdateModel
    {
        public string AndroidVersion;
        public string IosVersion;
        public string Msg;
        public bool IsForceFully;
    }

    /* Used for Holding Responce */
    [Serializable]
    public class ResponceModel
    {
        public string Method;
        public bool Status;
        public string Message;
    }

    [Serializable]
    public class ProfileChangeCost
    {
        public int profilechangecost { get; set; }
    }

    /// <summary>
    /// Edit costs are long here, whereas ProfileChangeCost uses int. This class carries no
    /// [Serializable] mark.
    /// </summary>
    public class ClubEditCost
    {
        public long NameCost { get; set; }
        public long StatusCost { get; set; }
    }

    [Serializable]
    public class ClubPurchese
    {
        public bool Status;
        public string msg;
        public int Level;
        public long UserDiamond;
    }

    [Serializable]
    public class ReferralBonusModel
    {
        public long DiamondBonus;
        public long TotalEarnBonus;
        public long ChipsBonus;
        public string Remark;
    }

    [Serializable]
    public class ContactDetailModel
    {
        public string Facebook;
        public string Email;
        public string Twiter;
        public string Web;
        public string ContactNo;
        public string Instagram;
    }

    [Serializable]
    public class ExportRecordModel
    {
        public string Description;
        public string Date;
    }

    [Serializable]
    public class UnionRequestResponseModel
    {
        public bool Status;
        public string Msg;
    }
    #region Rank Response
    /// <summary>
    /// All members are auto-properties. The rating level is text, while the validity days, manager
    /// and member counts and diamond amount are ints.
    /// </summary>
    [Serializable]
    public class ClubRating
    {
        public string RatingLevel { get; set; }
        public string LevelName { get; set; }
        public int LevelVelidityDay { get; set; }
        public int Manager { get; set; }
        public int Member { get; set; }
        public int Diamond { get; set; }
        public string LvlPic { get; set; }
    }

    [Serializable]
    public class LoginModel
    {
        public string PicUrl;
        public string UserName;
        public string Password;
    }
    #endregion
    [Serializable]
    public class PlayerTableCallTime
    {

        public string UserId { get; set; }
        public int Pos { get; set; }
    }

    /// <summary>
    /// Widths are mixed: Chips is an int while ClubBalance is a long, and UserId is an int here
    /// rather than a string or long.
    /// </summary>
    [Serializable]
    public class GetClubPlayerTableInfo
    {
        public string ClubId { get; set; }
        public string PlayerName { get; set; }
        public int UserId { get; set; }
        public int MemberType { get; set; }
        public int Chips { get; set; }
        public long ClubBalance { get; set; }
        public int BuyInScore { get; set; }
        public int HandCount { get; set; }
    }
}
