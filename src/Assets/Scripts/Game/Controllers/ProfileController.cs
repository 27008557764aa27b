using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A seat's profile dialog at the table (one for me and one for others, in plain, Silver, Gold and
/// Platinum looks). It opens with what the seat knows and fills in the player's statistics when the
/// server answers.
/// </summary>
public class ProfileController : MonoBehaviour
{
    public static ProfileController instance;

    public Image ImgProfilePic;
    public Text TxtName;
    public Text TxtUserId;
    public Text TxtClubName;
    public Text TxtTotalGames;
    public Text TxtTotalHands;
    public Text TxtFoldRate;
    public Text TxtShowRate;
    public Text TxtBiggestWin;
    public Text TxtWinRate;
    public Text TxtTimeBank;
    public Text TxtEmojiPrice;
    public Text TxtEmojiCount;
    public Text TxtKing;
    public Text TxtFish;
    public Button BtnClose;
    /// <summary>The emoji the player can throw at the seat, numbered from 1.</summary>
    public EmojiIdController[] EmojiButtons;

    void Awake()
    {
        BtnClose.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);
        });
    }

    /// <summary>Opens the dialog for the seat's player; the statistics follow with SetProfileData.</summary>
    public void InitDialog(ControllerPlayer player)
    {
        instance = this;
        gameObject.SetActive(true);
        TxtName.text = player.PlayerNickName;
        TxtUserId.text = "ID: " + player.UserId;
        TxtClubName.text = "";
        ImgProfilePic.sprite = player.PlayerProfilePic.sprite;
        SetStatistics(null);
    }

    /// <summary>The server's profile of the player; null when it gave none.</summary>
    public void SetProfileData(ModelGeneric.PlayerProfileData data)
    {
        if (data != null)
        {
            if (!string.IsNullOrEmpty(data.Name))
            {
                TxtName.text = data.Name;
            }
            if (!string.IsNullOrEmpty(data.NewUserID))
            {
                TxtUserId.text = "ID: " + data.NewUserID;
            }
            TxtClubName.text = data.ClubName;
            if (!string.IsNullOrEmpty(data.ProfilePic) && gameObject.activeInHierarchy)
            {
                StartCoroutine(Utility.GetImageFromURL(data.ProfilePic, ImgProfilePic));
            }
        }
        SetStatistics(data);
    }

    private void SetStatistics(ModelGeneric.PlayerProfileData data)
    {
        if (data == null)
        {
            data = new ModelGeneric.PlayerProfileData();
        }
        TxtTotalGames.text = data.TotalGames.ToString();
        TxtTotalHands.text = data.TotalHands.ToString();
        TxtFoldRate.text = data.FoldRate + "%";
        TxtShowRate.text = data.ShowRate + "%";
        TxtBiggestWin.text = data.BiggestWin.ToString();
        TxtWinRate.text = data.WinRate + "%";
        TxtTimeBank.text = data.TimeBank.ToString();
        TxtEmojiPrice.text = data.EmojiPrice.ToString();
        TxtEmojiCount.text = data.EmojiCount.ToString();
        TxtKing.text = data.King.ToString();
        TxtFish.text = data.Fish.ToString();
    }
}
