/*
 * Drives the lobby screen. Start publishes a static instance and attaches click handlers that
 * either toggle local panels or forward to ViewDialog and ViewChooseGame. The career views switch
 * in pairs: opening one deactivates its sibling. Opening either career section also closes the
 * menu and resets IsMenuVisible, so the menu toggle stays in step. PlayNow sends a "gettableinfo"
 * web RPC through PhotonManager and shows a loading panel. Update spins the panel's image while
 * the panel is active, and OnEnable hides it whenever the lobby is enabled again.
 */
using BestHTTP;
using DG.Tweening;

using UnityEngine;
using UnityEngine.UI;
using Pathfinding.Serialization.JsonFx;
using Colors = ColoredLogs.Colors;

public class ViewLobby : MonoBehaviour
{
    public static ViewLobby Instance;
    [Header("Buttons")]
    public Button BtnPlayNow;
    public Button BtnLobby;
    public Button BtnShop;
    public Button BtnNotice;
    public Button BtnProfile;
    public Button BtnCareer;
    public Button BtnRf;

    [Header("Menu Panel")]
    public Button ButtonMenu;
    public GameObject MenuPanel;
    /// <summary>
    /// Tracks whether MenuPanel is shown. Every method that changes the panel also updates this
    /// flag, so OpenMenuPanel can decide which way to toggle.
    /// </summary>
    public bool IsMenuVisible;

    [Header("Open Dialogs Button")]
    public Button BtnOpenDialogEmail;
    public Button BtnOpenDialogMission;
    public Button BtnOpenDialogTutorial;
    public Button BtnOpenDialogJoinClub;
    public Button BtnOpenDialogClubs;
    public Button BtnOpenDialogLobbySelection;
    public Button BtnOpenDialogClubDetailFromBodyRF;
    public Button BtnOpenDialogClubDetailFromDialogClubs;
    public Button ButtonOpenDialogNewGame;
    public Button BtnOpenDialogNoticeDetails;
    public Button BtnOpenDialogTipsRiskManagement;
    public Button BtnOpenDialogTipsGpsRestriction;
    public Button BtnOpenDialogDefination;
    public Button BtnOpenDialogClubEditing;
    public Button BtnOpenDialogClubEmail;
    public Button BtnOpenDialogMemberDetail;
    public Button ButtonOpenDialogAdminClubDetail;
    public Button BtnOpenDialogClubData;
    public Button BtnOpenDialogCounter;

    [Header("Profile Panel Buttons")]
    public Button BtnOpenDialogProfileEdit;
    public Button BtnOpenDialogSelectCountry;
    public Button BtnOpenDialogReferral;
    public Button BtnOpenDialogHomeGame;
    public Button BtnOpenDialogSettings;
    public Button BtnOpenDialogContact;

    [Header("Career Buttons")]
    public Button BtnNLH;
    public Button BtnSitAndGo;
    public GameObject GoNLH;
    public GameObject GoSitAndGo;
    public Button BtnNLHData;
    public Button BtnNLHReport;
    public GameObject GoNLHData;
    public GameObject GoNLHReport;
    public Button BtnSitAndGoData;
    public Button BtnSitAndGoReport;
    public GameObject GoSitAndGoData;
    public GameObject GoSitAndGoReport;

    public GameObject LoadingPanel;
    public Image LoadingImage;
    /// <summary>
    /// Degrees per second. At 60 frames per second, Update turns the image by about 500/60 ≈ 8.3
    /// degrees per frame, clockwise because the angle is negated.
    /// </summary>
    private float RotateSpeed = 500f;

    // Start is called before the first frame update
    void Start()
    {
        Instance = this;
        BtnPlayNow.onClick.AddListener(() => PlayNow());
        // ViewDialog.Instance is read when the button is clicked, not now, so the order in which
        // the two Start methods run does not matter here.
        BtnOpenDialogMission.onClick.AddListener(() => ViewDialog.Instance.OpenDialogMission());
        BtnOpenDialogTutorial.onClick.AddListener(() => ViewDialog.Instance.OpenDialogTutorial());
        BtnOpenDialogJoinClub.onClick.AddListener(() => ViewDialog.Instance.OpenDialogJoinClub());
        BtnOpenDialogClubs.onClick.AddListener(() => ViewDialog.Instance.OpenDialogClubs());
        BtnOpenDialogNoticeDetails.onClick.AddListener(() => ViewDialog.Instance.OpenDialogNoticeDetails());
        BtnOpenDialogDefination.onClick.AddListener(() => ViewDialog.Instance.OpenDialogDefination());
        BtnOpenDialogLobbySelection.onClick.AddListener(() => ViewChooseGame.Instance.GetLobbyList());
        ButtonMenu.onClick.AddListener(() => OpenMenuPanel());

        BtnNLH.onClick.AddListener(() => OpenNLH());
        BtnSitAndGo.onClick.AddListener(() => OpenSitAndGo());
        BtnNLHData.onClick.AddListener(() => OpenNLHData());
        BtnNLHReport.onClick.AddListener(() => OpenNLHReport());
        BtnSitAndGoData.onClick.AddListener(() => OpenSitAndGoData());
        BtnSitAndGoReport.onClick.AddListener(() => OpenSitAndGoReport());
    }

    private void OnEnable()
    {
        // Clears a loading state left over from a PlayNow request each time the lobby becomes
        // active again.
        LoadingPanel.SetActive(false);
    }

    public void OpenNLH()
    {
        GoNLH.SetActive(true);
        GoSitAndGo.SetActive(false);
        MenuPanel.SetActive(false);
        // Closing the menu here keeps IsMenuVisible in step; otherwise the next menu click would
        // try to close an already hidden panel.
        IsMenuVisible = false;
    }

    public void OpenSitAndGo()
    {
        GoNLH.SetActive(false);
        GoSitAndGo.SetActive(true);
        MenuPanel.SetActive(false);
        IsMenuVisible = false;
    }

    public void PlayNow()
    {
        ModelGeneric.TableInfo modelTableInfo = new ModelGeneric.TableInfo();
        modelTableInfo.LobbyName = "Lobby";
        modelTableInfo.UserId = Preference.GetUserId();
        modelTableInfo.ClubId = string.Empty;
        modelTableInfo.TableId = string.Empty;
        // The union comes from ControllerLobby's static SelectedUnionId at the moment of the
        // click.
        modelTableInfo.UnionId = ControllerLobby.SelectedUnionId;
        // Nothing in this class hides the panel after the request except OnEnable.
        LoadingPanel.SetActive(true);
        // Logs the RPC name and the JSON produced by JsonFx from the same model that is sent on
        // the next line.
        Debug.Log(string.Format("Request RPC:::TABLE_INFO:[{0}]::data", "gettableinfo").Colored(Colors.darkblue) + "\n" + JsonWriter.Serialize(modelTableInfo));
        PhotonManager.Instance.WebRPC("gettableinfo", modelTableInfo);
    }

    private void OpenMenuPanel()
    {
        // Flips the panel between shown and hidden. The else-if condition is always true when it
        // is reached, so it acts as a plain else.
        if (IsMenuVisible == false)
        {
            MenuPanel.SetActive(true);
            IsMenuVisible = true;
        }
        else if (IsMenuVisible == true)
        {
            MenuPanel.SetActive(false);
            IsMenuVisible = false;
        }
        
    }
    public void OpenNLHData()
    {
        GoNLHData.SetActive(true);
        GoNLHReport.SetActive(false);
    }
    public void OpenNLHReport()
    {
        GoNLHData.SetActive(false);
        GoNLHReport.SetActive(true);
    }
    public void OpenSitAndGoData()
    {
        GoSitAndGoData.SetActive(true);
        GoSitAndGoReport.SetActive(false);
    }
    public void OpenSitAndGoReport()
    {
        GoSitAndGoData.SetActive(false);
        GoSitAndGoReport.SetActive(true);
    }

    private void Update()
    {
        // activeInHierarchy is also false when a parent is inactive, so the spinner stops whenever
        // any ancestor is hidden.
        if (LoadingPanel.activeInHierarchy)
        {
            LoadingImage.gameObject.transform.Rotate(0f, 0f, -RotateSpeed*Time.deltaTime);
        }
    }
}
