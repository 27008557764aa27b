/*
 * Drives a lobby panel where the user picks settings for a new card table and hands them to the
 * lobby controller. InitDefaultValue builds fixed lookup tables (boot amounts and, for each boot,
 * the buy-in, chaal and pot ladders), sizes each slider to its table and resets every control.
 * Sliders hold indexes into those tables, not money values. Listeners wired in OnEnable send each
 * control change to a handler that snaps the slider to a whole index, looks up the value, stores
 * it in an underscore field and refreshes its label. Confirm reads the on/off buttons and packs
 * the stored fields into a CreateTableModel for ControllerLobby.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CreateTableHandler : MonoBehaviour
{
    #region Variables

    #region Game Type Buttons
    /// <summary>
    /// Marker that GameTypeSelectAnimation moves onto the chosen game type button.
    /// </summary>
    [Header("Seleted Game Type Sprite")]
    [SerializeField] private GameObject goButtonSeleted;

    /// <summary>
    /// Content that InitDefaultValue tweens back to anchored y 0 each time the form is reset.
    /// </summary>
    [SerializeField] private GameObject goContent;

    /// <summary>
    /// These tip dialogs are only opened here, by their tip buttons; nothing in this class closes
    /// them.
    /// </summary>
    [SerializeField] private GameObject DialogTipsGpsRestriction;
    [SerializeField] private GameObject DialogTipsAuthToBuyIn;
    [SerializeField] private GameObject DialogTipsShowValue;

    /// <summary>
    /// The three OnOff buttons carry an OnOffButtonHandler whose IsOn state is read only when
    /// Confirm is pressed, not through listeners.
    /// </summary>
    [Header("Buttons")]
    [SerializeField] private Button BtnClose;
    [SerializeField] private Button BtnRoyalFlush;
    [SerializeField] private Button BtnMuflish;
    [SerializeField] private Button BtnConfirm;
    [SerializeField] private Button BtnAuthorizedToBuyInOnOff;
    [SerializeField] private Button BtnTipsAuthToBuyIn;
    [SerializeField] private Button BtnIPRestictionOnOff;
    [SerializeField] private Button BtnTipsGPSRestrictoin;
    [SerializeField] private Button BtnGPSRestrictionOnOff;
    [SerializeField] private Button BtnTipsShowValue;

    [Header("InputFields")]
    [SerializeField] private InputField TxtTableName;

    /// <summary>
    /// Each slider holds an index into a list built by InitSliderValue, and InitDefaultValue sets
    /// each range to 0..Count-1 of that list.
    /// </summary>
    [Header("Sliders")]
    [SerializeField] private Slider sMaxPlayer;
    [SerializeField] private Slider sCallTime;
    [SerializeField] private Slider sBootAmount;
    [SerializeField] private Slider sMinBuyIn;
    [SerializeField] private Slider sMaxBuyIn;
    [SerializeField] private Slider sMaxChaal;
    [SerializeField] private Slider sShowValue;
    [SerializeField] private Slider sMaxPot;
    [SerializeField] private Slider sTableTimeLine;

    /// <summary>
    /// Each toggle's listener ignores the new on/off state and applies its own fixed seconds or
    /// blind count.
    /// </summary>
    [Header("Toggle Buttons")]
    [SerializeField] private Toggle tBtnActionTime_15Sec;
    [SerializeField] private Toggle tBtnActionTime_20Sec;
    [SerializeField] private Toggle tBtnActionTime_30Sec;
    [SerializeField] private Toggle tBtnMaxBlind_3;
    [SerializeField] private Toggle tBtnMaxBlind_4;
    [SerializeField] private Toggle tBtnMaxBlind_5;

    // 230424 v1.1.3.1 Add list for allowed Rake option
    [Header("Toggle Buttons")]
    [SerializeField] private Dropdown dRakeList;
    /// <summary>
    /// The cap option index is used directly as a position in CapList.cap, and SetRakeValue
    /// disables this dropdown while the chosen rake is zero.
    /// </summary>
    [SerializeField] private Dropdown dCapList;

    [Header("TextBox")]
    [SerializeField] private Text TxtMaxPlayer;
    [SerializeField] private Text TxtCallTime;
    [SerializeField] private Text TxtBootAmount;
    [SerializeField] private Text TxtMinBuyIn;
    [SerializeField] private Text TxtMaxBuyIn;
    [SerializeField] private Text TxtMaxChaal;
    [SerializeField] private Text TxtMaxPot;
    [SerializeField] private Text TxtShowValue;
    /// <summary>
    /// Needs at least one label for each of the nine entries in tableTimeLineList.timeLine, because
    /// TableTimeLine_SliderButtonUp indexes labels by the same position.
    /// </summary>
    [SerializeField] private List<Text> TxtTableTimeLineList;

    /// <summary>
    /// Shown with its space on the button; the space is stripped when the name is stored in
    /// _GameType, giving RoyalFlush.
    /// </summary>
    private const string GAME_TYPE_ROYAL_FLUSH = "Royal Flush";
    private const string GAME_TYPE_MUFLIS = "Muflis";

    #endregion

    #region Models
    /// <summary>
    /// Rebuilt on every Confirm and handed to ControllerLobby.CreateTable.
    /// </summary>
    private CreateTableModel createTableData = null;

    // Slider List
    public ChaalSliderModel SliderData;
    /// <summary>
    /// One entry per boot amount, in the same order, so an entry's index equals the boot slider
    /// value that selects it.
    /// </summary>
    public List<ChaalSliderModel> SliderDataList = new List<ChaalSliderModel>();

    /// <summary>
    /// The boot ladder's Count fixes the boot slider range; 19 amounts give indexes 0..18.
    /// </summary>
    private BootAmount bootAmountList;
    public TableTimeLine tableTimeLineList;
    public MaxPlayer maxPlayerList;
    public CallTime callTimeList;
    /// <summary>
    /// Multipliers picked by the show value slider and labelled as (Nx).
    /// </summary>
    public List<int> ShowValueList;

    // 230424 v1.1.3.1 Add list for allowed Rake option
    public Rake RakeList;
    /// <summary>
    /// RakeList is rebuilt from the club's rake option in InitRakeList; CapList is fixed in
    /// InitSliderValue and its order must match the cap dropdown's options.
    /// </summary>
    public Cap CapList;

    #endregion

    #region Assigned Values
    //Cloning values into a seprate variable
    private string _ClubId = null;
    /// <summary>
    /// Holds RoyalFlush or Muflis, set by GameTypeSelectAnimation.
    /// </summary>
    private string _GameType = null;
    /// <summary>
    /// The three restriction flags are copied from the OnOff buttons only at Confirm.
    /// </summary>
    private bool _IsAuthorizedToBuyIn = false;
    private bool _IsIPRestiction = false;
    private bool _IsGPSRestiction = false;

    // 230424 v1.1.3.1 Add list for allowed Rake option
    private int _RakeValue = 0; // 230424 v1.1.3.1 Add list for allowed Rake option
    private int _CapValue = 0; // 230424 v1.1.3.1 Add list for allowed Rake option

    /// <summary>
    /// These defaults match what InitDefaultValue applies: 30 seconds and 3 blinds.
    /// </summary>
    private int _ActionTime = 30;
    /// <summary>
    /// Money fields are long because ladder values reach 20000 times a boot of 1000; a -1 in
    /// _MaxChaal or _MaxPot means no limit.
    /// </summary>
    private long _BootAmount;
    private long _MinBuyIn;
    private long _MaxBuyIn;
    private int _MaxBlind = 3;
    private long _MaxChaal;
    private long _MaxPot;
    /// <summary>
    /// Stored in hours; CreateTable multiplies it by 60 for TableLife.
    /// </summary>
    private int _TableTimeLine;
    private int _MaxPlayer;
    private int _CallTime;
    private int _ShowValue;
    #endregion

    #endregion

    #region Unity LifeCycle Methods
    /// <summary>
    /// Listeners are added here and removed in OnDisable, so each enable registers one copy;
    /// without that removal, a re-enabled panel would run each handler twice per change.
    /// </summary>
    private void OnEnable()
    {
        // Royal Flush moves the marker onto its own button and marks itself chosen; the Muflis
        // listener below does the mirror case.
        BtnRoyalFlush.onClick.AddListener(() =>
        {
            GameTypeSelectAnimation(BtnMuflish.gameObject, BtnRoyalFlush.gameObject, true);
        });

        BtnMuflish.onClick.AddListener(() =>
        {
            GameTypeSelectAnimation(BtnRoyalFlush.gameObject, BtnMuflish.gameObject, false);
        });

        BtnTipsGPSRestrictoin.onClick.AddListener(() =>
        {
            DialogTipsGpsRestriction.SetActive(true);
        });

        // V1.5 NEW 27/04/2021
        BtnTipsShowValue.onClick.AddListener(() =>
        {
            DialogTipsShowValue.SetActive(true);
        });

        BtnTipsAuthToBuyIn.onClick.AddListener(() =>
        {
            DialogTipsAuthToBuyIn.SetActive(true);
        });

        // The bool argument is not read, so any value change of this toggle selects 15 seconds.
        tBtnActionTime_15Sec.onValueChanged.AddListener((a) =>
        {
            SetActionTime(15);
        });

        tBtnActionTime_20Sec.onValueChanged.AddListener((a) =>
        {
            SetActionTime(20);
        });

        tBtnActionTime_30Sec.onValueChanged.AddListener((a) =>
        {
            SetActionTime(30);
        });

        tBtnMaxBlind_3.onValueChanged.AddListener((a) =>
        {
            SetMaxBlind(3);
        });

        tBtnMaxBlind_4.onValueChanged.AddListener((a) =>
        {
            SetMaxBlind(4);
        });

        tBtnMaxBlind_5.onValueChanged.AddListener((a) =>
        {
            SetMaxBlind(5);
        });

        // 230424 v1.1.3.1 Add list for allowed Rake option
        dRakeList.onValueChanged.AddListener((a) =>
        {
            // 230424 v1.1.3.1 Add list for allowed Rake option
            SetRakeValue();
        });

        // Cap is stored by index; SetRakeValue also resets it when the rake becomes zero.
        dCapList.onValueChanged.AddListener((a) =>
        {
            // 230424 v1.1.3.1 Add list for allowed Rake option
            SetCapValue();
        });

        // Sliders fire onValueChanged on every change, including while dragging. Despite the
        // ButtonUp names, each handler runs for each change, and also when the handlers write back
        // snapped values.
        sBootAmount.onValueChanged.AddListener((a) =>
        {
            BootAmount_SliderButtonUp();
        });

        sMinBuyIn.onValueChanged.AddListener((a) =>
        {
            MinBuyIn_SliderButtonUp();
        });

        sMaxBuyIn.onValueChanged.AddListener((a) =>
        {
            MaxBuyIn_SliderButtonUp();
        });

        sMaxChaal.onValueChanged.AddListener((a) =>
        {
            MaxChaal_SliderButtonUp();
        });

        sMaxPot.onValueChanged.AddListener((a) =>
        {
            MaxPot_SliderButtonUp();
        });

        sMaxPlayer.onValueChanged.AddListener((a) =>
        {
            MaxPlayer_SliderButtonUp();
        });

        sTableTimeLine.onValueChanged.AddListener((a) =>
        {
            TableTimeLine_SliderButtonUp();
        });

        sCallTime.onValueChanged.AddListener((a) =>
        {
            CallTime_SliderButtonUp();
        });

        sShowValue.onValueChanged.AddListener((a) =>
        {
            // V1.5 NEW 27/04/2021
            ShowValue_SliderButtonUp();
        });

        // Closing only deactivates the panel, which runs OnDisable and drops the listeners added
        // here.
        BtnClose.onClick.AddListener(() =>
        {
            this.gameObject.SetActive(false);
        });

        BtnConfirm.onClick.AddListener(() =>
        {
            CreateTable();
        });

        // Subscribes to the lobby's new game event so the panel hides itself;
        // ControllerLobby.instance must exist whenever the panel is enabled.
        ControllerLobby.instance.eventDialogNewGame += Instance_eventDialogNewGame;
    }

    private void OnDisable()
    {
        // RemoveAllListeners drops only listeners added from code and leaves any persistent ones
        // set in the inspector.
        BtnRoyalFlush.onClick.RemoveAllListeners();
        BtnMuflish.onClick.RemoveAllListeners();
        BtnConfirm.onClick.RemoveAllListeners();

        BtnTipsGPSRestrictoin.onClick.RemoveAllListeners();
        BtnTipsAuthToBuyIn.onClick.RemoveAllListeners();
        BtnTipsShowValue.onClick.RemoveAllListeners();

        tBtnActionTime_15Sec.onValueChanged.RemoveAllListeners();
        tBtnActionTime_20Sec.onValueChanged.RemoveAllListeners();
        tBtnActionTime_30Sec.onValueChanged.RemoveAllListeners();

        tBtnMaxBlind_3.onValueChanged.RemoveAllListeners();
        tBtnMaxBlind_4.onValueChanged.RemoveAllListeners();
        tBtnMaxBlind_5.onValueChanged.RemoveAllListeners();

        // 230424 v1.1.3.1 Add list for allowed Rake option
        dRakeList.onValueChanged.RemoveAllListeners();
        dCapList.onValueChanged.RemoveAllListeners();
        

        sBootAmount.onValueChanged.RemoveAllListeners();
        sMaxPlayer.onValueChanged.RemoveAllListeners();
        sCallTime.onValueChanged.RemoveAllListeners();
        sMinBuyIn.onValueChanged.RemoveAllListeners();
        sMaxBuyIn.onValueChanged.RemoveAllListeners();
        sMaxChaal.onValueChanged.RemoveAllListeners();
        sMaxPot.onValueChanged.RemoveAllListeners();
        sTableTimeLine.onValueChanged.RemoveAllListeners();
        sShowValue.onValueChanged.RemoveAllListeners();

        BtnClose.onClick.RemoveAllListeners();

        // Mirrors the subscription in OnEnable, so a disabled panel no longer reacts to the event.
        ControllerLobby.instance.eventDialogNewGame -= Instance_eventDialogNewGame;
    }

    /// <summary>
    /// The message text is ignored; any new game dialog raised by the lobby hides this panel.
    /// </summary>
    private void Instance_eventDialogNewGame(string msg)
    {
        this.gameObject.SetActive(false);
    }

    private void Start()
    {
    }

    #endregion

    #region Custom Methods

    /// <summary>
    /// To Initialize default
    /// </summary>
    /// <param name="ClubId"></param>
    public void InitDefaultValue(string ClubId = null)
    {
        // Resets the whole form. InitSliderValue must run before the range setup below, because
        // the ranges come from the lists it builds.
        goContent.GetComponent<RectTransform>().DOAnchorPosY(0, 0.5f);

        // Called with no club id, _ClubId stays null and is sent as-is in clubid.
        _ClubId = ClubId;
        InitSliderValue();

        // Reads the club's rake option, so Club.instance must be set before the form is
        // initialized.
        InitRakeList(Club.instance._BCL.RakeOption);
        
        // Royal Flush is the default game type.
        GameTypeSelectAnimation(BtnMuflish.gameObject, BtnRoyalFlush.gameObject, true);

        TxtTableName.placeholder.GetComponent<Text>().text = "Table Name";
        TxtTableName.text = string.Empty;

        SetActionTime(30);
        SetMaxBlind(3);

        // Resets the buttons' visuals only; the flags are taken from these buttons at Confirm.
        BtnAuthorizedToBuyInOnOff.GetComponent<OnOffButtonHandler>().SetButtonOnOff(false);
        BtnIPRestictionOnOff.GetComponent<OnOffButtonHandler>().SetButtonOnOff(false);
        BtnGPSRestrictionOnOff.GetComponent<OnOffButtonHandler>().SetButtonOnOff(false);

        #region Slider Values Initialize With The Maximum Values
        sBootAmount.minValue = 0;
        // Example: 19 boot amounts give a range of 0..18.
        sBootAmount.maxValue = bootAmountList.bootAmount.Count - 1;

        sMaxPlayer.minValue = 0;
        sMaxPlayer.maxValue = maxPlayerList.maxPlayers.Count() - 1;

        sMinBuyIn.minValue = 0;
        // Every SliderDataList entry has the same list lengths, so the first entry sizes the
        // ranges: 10 buy-in tiers give 0..9, 13 max buy-ins 0..12, 14 chaal steps 0..13 and 9 pot
        // steps 0..8. The list must not be empty here.
        sMinBuyIn.maxValue = SliderDataList.Select(x => x.buyInList).FirstOrDefault().Count() - 1;

        sMaxBuyIn.minValue = 0;
        sMaxBuyIn.maxValue = SliderDataList.Select(x => x.buyInList).FirstOrDefault()[0].MaxBuyInList.Count() - 1;

        sMaxChaal.minValue = 0;
        sMaxChaal.maxValue = SliderDataList.Select(x => x).FirstOrDefault().maxChaalList.Count() - 1;

        sMaxPot.minValue = 0;
        sMaxPot.maxValue = SliderDataList.Select(x => x).FirstOrDefault().maxPotList.Count() - 1;

        sTableTimeLine.minValue = 0;
        sTableTimeLine.maxValue = tableTimeLineList.timeLine.Count - 1;

        sCallTime.minValue = 0;
        sCallTime.maxValue = callTimeList.callTime.Count - 1;

        // V1.5 NEW
        sShowValue.minValue = 0;
        sShowValue.maxValue = ShowValueList.Count - 1;

        #endregion

        #region Assigning Slider Value As Zero
        // Setting a value fires onValueChanged only when it changes, so each explicit handler call
        // refreshes the stored field even when the slider already sat at 0. The boot handler runs
        // first and reads the other sliders' old indexes, which still fit because every boot entry
        // has equal list lengths.
        sBootAmount.value = 0;
        BootAmount_SliderButtonUp();

        sMinBuyIn.value = 0;
       MinBuyIn_SliderButtonUp();

        sMaxBuyIn.value = 0;
        MaxBuyIn_SliderButtonUp();

        sMaxChaal.value = 0;
        MaxChaal_SliderButtonUp();

        sMaxPot.value = 0;
        MaxPot_SliderButtonUp();

        // Index 2 selects 6 players from { 2, 4, 6 }.
        sMaxPlayer.value = 2;
        MaxPlayer_SliderButtonUp();

        sTableTimeLine.value = 0;
        TableTimeLine_SliderButtonUp();

        sCallTime.value = 0;
        CallTime_SliderButtonUp();

        // V1.5 NEW 27/04/2021
        sShowValue.value = 0;
        ShowValue_SliderButtonUp();

        // V1.68
        dRakeList.value = 0;
        // Index 0 is the lowest rake after sorting. If that rake is 0, the cap dropdown is forced
        // to No Cap and disabled.
        SetRakeValue();

        dCapList.value = 0;
        SetCapValue();

        #endregion
    }

    /// <summary>
    /// Example: a club option of "2, 0,5" gives the list 0, 2, 5 and the options NoRake, 2, 5. An
    /// empty option keeps the default 0 to 5. Empty items, such as from ",,", are skipped, while
    /// int.Parse throws on any non-numeric item.
    /// </summary>
    private void InitRakeList(string rakeItems)
    {
        RakeList = new Rake { rake = new List<int>{ 0, 1, 2, 3, 4, 5 }};

        if(!string.IsNullOrEmpty(rakeItems))
        {
            RakeList.rake.Clear();

            foreach(string item in Club.instance._BCL.RakeOption.Split(','))
            {
                if(!string.IsNullOrEmpty(item))
                {
                    RakeList.rake.Add(int.Parse(item.Trim()));
                }
            }
        }
        // Options are rebuilt in sorted order so that dropdown index i maps to RakeList.rake[i],
        // which SetRakeValue relies on; a duplicate rake yields two identical options.
        dRakeList.options.Clear();
        RakeList.rake.Sort();

        foreach (int rake in RakeList.rake.OrderBy(x => x).ToList())
        {
            if (rake == 0)
                dRakeList.options.Add(new Dropdown.OptionData() { text = "NoRake" });
            else
                dRakeList.options.Add(new Dropdown.OptionData() { text = rake.ToString() });
        }
    }

    /// <summary>
    /// Initialize Slider Array And It's Value.
    /// </summary>
    private void InitSliderValue()
    {
        #region Slider Array For Values
        // A single model for a boot of 1, with the same ladders as the first SliderDataList entry
        // built below.
        SliderData = new ChaalSliderModel
        {
            index = 0,
            bootAmount = 1,
            MinBuyIn = 100,
            MaxBuyIn = 500,
            MinChaal = 1,
            MaxChaal = 4,
            MaxPot = 512,
            buyInList = new List<BuyIn> {
                new BuyIn{
                    MinBuyIn = 100,
                    MaxBuyInList = new List<long>{ 500, 625, 750, 875, 1000, 1125, 1250, 1375, 1500, 1625, 1750, 1875, 2000 }
                },
                new BuyIn{
                    MinBuyIn = 200,
                    MaxBuyInList = new List<long>{ 1000, 1250, 1500, 1750, 2000, 2250, 2500, 2750, 3000, 3250, 3500, 3750, 4000 }
                },
                new BuyIn{
                    MinBuyIn = 300,
                    MaxBuyInList = new List<long>{ 1500, 1875, 2250, 2625, 3000, 3375, 3750, 4125, 4500, 4875, 5250, 5625, 6000 }
                },
                new BuyIn{
                    MinBuyIn = 400,
                    MaxBuyInList = new List<long>{ 2000, 2500, 3000, 3500, 4000, 4500, 5000, 5500, 6000, 6500, 7000, 7500, 8000}
                },
                new BuyIn{
                    MinBuyIn = 500,
                    MaxBuyInList = new List<long>{ 2500, 3125, 3750, 4375, 5000, 5625, 6250, 6875, 7500, 8125, 8750, 9375, 10000 }
                },
                new BuyIn{
                    MinBuyIn = 600,
                    MaxBuyInList = new List<long>{ 3000, 3750, 4500, 5250, 6000, 6750, 7500, 8250, 9000, 9750, 10500, 11250, 12000 }
                },
                new BuyIn{
                    MinBuyIn = 700,
                    MaxBuyInList = new List<long>{ 3500, 4375, 5250, 6125, 7000, 7875, 8750, 9625, 10500, 11375, 12250, 13125, 14000 }
                },
                new BuyIn{
                    MinBuyIn = 800,
                    MaxBuyInList = new List<long>{ 4000, 5000, 6000, 7000, 8000, 9000, 10000, 11000,12000, 13000, 14000, 15000, 16000 }
                },
                new BuyIn{
                    MinBuyIn = 900,
                    MaxBuyInList = new List<long>{ 4500, 5625, 6750, 7875, 9000, 10125, 11250, 12375, 13500, 14625, 15750, 16875, 18000 }
                },
                new BuyIn{
                    MinBuyIn = 1000,
                    MaxBuyInList = new List<long>{ 5000, 6250, 7500, 8750, 10000, 11250, 12500, 13750, 15000, 16250, 17500, 18750, 20000 }
                }
            },
            maxChaalList = new List<long> { 4, 8, 16, 32, 64, 128, 256, 512, 1024, 2048, 4096, 8192, 16384, -1 },
            maxPotList = new List<long> { 512, 1024, 2048, 4096, 8192, 16384, 32768, 65536, -1 }
        };

        // Order matters here: a position in this list becomes both the boot slider value and the
        // SliderDataList index.
        bootAmountList = new BootAmount
        {
            bootAmount = new List<long> { 1, 2, 3, 4, 5,6,7,8,9,10,15,20,25,30,50,100,200,500,1000 }
        };

        

        // Cleared so repeated InitDefaultValue calls do not append a second set, which would break
        // the rule that index equals position.
        SliderDataList.Clear();
        int index = 0;

        foreach (var item in bootAmountList.bootAmount)
        {
            #region Slider Array For Values
            // Every ladder scales by the boot amount, and the last chaal and pot entries are -1
            // for no limit. Example: a boot of 5 gives buy-in tier 1 a MinBuyIn of 200*5 = 1000
            // with max buy-ins from 5000 to 20000, and chaal steps from 20 to 81920.
            SliderDataList.Add(item: new ChaalSliderModel
            {
                index = index,
                bootAmount = item,
                MinBuyIn = 100 * item,
                MaxBuyIn = 500 * item,
                MinChaal = item,
                MaxChaal = 4 * item,
                MaxPot = 512 * item,
                buyInList = new List<BuyIn> {
                    new BuyIn{
                        // In each tier the max buy-ins run from 5 to 20 times its min buy-in, in
                        // 13 steps of 1.25 times the min; for a boot of 1, tier 0 runs 500, 625
                        // and so on up to 2000.
                        MinBuyIn = 100 * item,
                        MaxBuyInList = new List<long>{ 500 * item, 625 * item, 750 * item, 875 * item, 1000 * item, 1125 * item, 1250 * item, 1375 * item, 1500 * item, 1625 * item, 1750 * item, 1875 * item, 2000 * item }
                    },
                    new BuyIn{
                        MinBuyIn = 200 * item,
                        MaxBuyInList = new List<long>{ 1000 * item, 1250 * item, 1500 * item, 1750 * item, 2000 * item, 2250 * item, 2500 * item, 2750 * item, 3000 * item, 3250 * item, 3500 * item, 3750 * item, 4000 * item }
                    },
                    new BuyIn{
                        MinBuyIn = 300 * item,
                        MaxBuyInList = new List<long>{ 1500 * item, 1875 * item, 2250 * item, 2625 * item, 3000 * item, 3375 * item, 3750 * item, 4125 * item, 4500 * item, 4875 * item, 5250 * item, 5625 * item, 6000 * item }
                    },
                    new BuyIn{
                        MinBuyIn = 400 * item,
                        MaxBuyInList = new List<long>{ 2000 * item, 2500 * item, 3000 * item, 3500 * item, 4000 * item, 4500 * item, 5000 * item, 5500 * item, 6000 * item, 6500 * item, 7000 * item, 7500 * item, 8000 * item}
                    },
                    new BuyIn{
                        MinBuyIn = 500 * item,
                        MaxBuyInList = new List<long>{ 2500 * item, 3125 * item, 3750 * item, 4375 * item, 5000 * item, 5625 * item, 6250 * item, 6875 * item, 7500 * item, 8125 * item, 8750 * item, 9375 * item, 10000 * item }
                    },
                    new BuyIn{
                        MinBuyIn = 600 * item,
                        MaxBuyInList = new List<long>{ 3000 * item, 3750 * item, 4500 * item, 5250 * item, 6000 * item, 6750 * item, 7500 * item, 8250 * item, 9000 * item, 9750 * item, 10500 * item, 11250 * item, 12000 * item }
                    },
                    new BuyIn{
                        MinBuyIn = 700 * item,
                        MaxBuyInList = new List<long>{ 3500 * item, 4375 * item, 5250 * item, 6125 * item, 7000 * item, 7875 * item, 8750 * item, 9625 * item, 10500 * item, 11375 * item, 12250 * item, 13125 * item, 14000 * item }
                    },
                    new BuyIn{
                        MinBuyIn = 800 * item,
                        MaxBuyInList = new List<long>{ 4000 * item, 5000 * item, 6000 * item, 7000 * item, 8000 * item, 9000 * item, 10000 * item, 11000 * item,12000 * item, 13000 * item, 14000 * item, 15000 * item, 16000 * item }
                    },
                    new BuyIn{
                        MinBuyIn = 900 * item,
                        MaxBuyInList = new List<long>{ 4500 * item, 5625 * item, 6750 * item, 7875 * item, 9000 * item, 10125 * item, 11250 * item, 12375 * item, 13500 * item, 14625 * item, 15750 * item, 16875 * item, 18000 * item }
                    },
                    new BuyIn{
                        MinBuyIn = 1000 * item,
                        MaxBuyInList = new List<long>{ 5000 * item, 6250 * item, 7500 * item, 8750 * item, 10000 * item, 11250 * item, 12500 * item, 13750 * item, 15000 * item, 16250 * item, 17500 * item, 18750 * item, 20000 * item }
                    }
                },
                maxChaalList = new List<long> { 4 * item, 8 * item, 16 * item, 32 * item, 64 * item, 128 * item, 256 * item, 512 * item, 1024 * item, 2048 * item, 4096 * item, 8192 * item, 16384 * item, -1},
                maxPotList = new List<long> { 512 * item, 1024 * item, 2048 * item, 4096 * item, 8192 * item, 16384 * item, 32768 * item, 65536 * item, -1 }
            });
            #endregion

            // Advances with the loop, so each entry's index equals its boot amount's position.
            index++;
        }

        // Hours from 1 to 9; slider position i highlights label i.
        tableTimeLineList = new TableTimeLine
        {
            timeLine = new List<int> { 1, 2, 3, 4, 5, 6, 7, 8, 9 }
        };

        maxPlayerList = new MaxPlayer
        {
            maxPlayers = new List<int> { 2, 4, 6 }
        };

        // Call time in minutes; index 5 shows (45m).
        callTimeList = new CallTime
        {
            callTime = new List<int> { 0, 10, 20, 30, 40, 45, 60, 120, 180 }
        };

        // V1.5 New
        ShowValueList = new List<int> { 1,2,3,4,5};

        // Cap multiples of the boot. Entry 0 pairs with the No Cap option, so each dropdown index
        // maps to the same position here.
        CapList = new Cap
        {
            cap = new List<int> { 0, 2, 3, 4, 5, 6, 7, 8, 9, 10 }
        };

        dCapList.options.Clear();
        dCapList.options.Add(new Dropdown.OptionData() { text = "No Cap" });
        // Skips 0, which is already listed as No Cap; a cap of 2 shows as 2xBoot.
        foreach (int cap in CapList.cap.Where(x => x > 0))
        {
            dCapList.options.Add(new Dropdown.OptionData() { text = cap.ToString() + "xBoot" });
        }
        #endregion
    }

    /// <summary>
    /// Code For Slider Game Type Selection.
    /// </summary>
    /// <param name="Source"></param>
    /// <param name="Destination"></param>
    /// <param name="IsRoyalFlush"></param>
    private void GameTypeSelectAnimation(GameObject Source, GameObject Destination, bool IsRoyalFlush)
    {
        // The tween runs 0.2 seconds toward the chosen button's world position; _GameType and the
        // labels change at once, not after the tween.
        goButtonSeleted.transform.DOMove(Destination.transform.position, 0.2f);
        if (IsRoyalFlush)
        {
            // Stored without the space as RoyalFlush; the chosen label turns yellow and the other
            // gray.
            _GameType = GAME_TYPE_ROYAL_FLUSH.Replace(" ", string.Empty);

            BtnRoyalFlush.GetComponentInChildren<Text>().text = GAME_TYPE_ROYAL_FLUSH.Colored(ErrorColor.yellow);
            BtnMuflish.GetComponentInChildren<Text>().text = GAME_TYPE_MUFLIS.Colored(ErrorColor.gray);
        }
        else
        {
            _GameType = GAME_TYPE_MUFLIS.Replace(" ", string.Empty);

            BtnMuflish.GetComponentInChildren<Text>().text = GAME_TYPE_MUFLIS.Colored(ErrorColor.yellow);
            BtnRoyalFlush.GetComponentInChildren<Text>().text = GAME_TYPE_ROYAL_FLUSH.Colored(ErrorColor.gray);
        }
    }

    /// <summary>
    /// Action Time Set.
    /// </summary>
    /// <param name="ActionTime"></param>
    private void SetActionTime(int ActionTime)
    {
        // All three labels are reset to white, then the chosen one is highlighted. A value other
        // than 15, 20 or 30 is still stored but leaves every label white.
        _ActionTime = ActionTime;

        tBtnActionTime_15Sec.GetComponentInChildren<Text>().text = "15 Sec".Colored(Colors.white);
        tBtnActionTime_20Sec.GetComponentInChildren<Text>().text = "20 Sec".Colored(Colors.white);
        tBtnActionTime_30Sec.GetComponentInChildren<Text>().text = "30 Sec".Colored(Colors.white);

        switch (ActionTime)
        {
            case 15:
                tBtnActionTime_15Sec.GetComponentInChildren<Text>().text = "15 Sec".Colored(ErrorColor.yellow);
                break;

            case 20:
                tBtnActionTime_20Sec.GetComponentInChildren<Text>().text = "20 Sec".Colored(ErrorColor.yellow);
                break;

            case 30:
                tBtnActionTime_30Sec.GetComponentInChildren<Text>().text = "30 Sec".Colored(ErrorColor.yellow);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Max Blind Set.
    /// </summary>
    /// <param name="MaxBlind"></param>
    private void SetMaxBlind(int MaxBlind)
    {
        // Same pattern as SetActionTime: the value is stored first, then only a matching label
        // among 3, 4 and 5 turns yellow.
        _MaxBlind = MaxBlind;

        tBtnMaxBlind_3.GetComponentInChildren<Text>().text = "3".Colored(Colors.white);
        tBtnMaxBlind_4.GetComponentInChildren<Text>().text = "4".Colored(Colors.white);
        tBtnMaxBlind_5.GetComponentInChildren<Text>().text = "5".Colored(Colors.white);

        switch (MaxBlind)
        {
            case 3:
                tBtnMaxBlind_3.GetComponentInChildren<Text>().text = "3".Colored(ErrorColor.yellow);
                break;

            case 4:
                tBtnMaxBlind_4.GetComponentInChildren<Text>().text = "4".Colored(ErrorColor.yellow);
                break;

            case 5:
                tBtnMaxBlind_5.GetComponentInChildren<Text>().text = "5".Colored(ErrorColor.yellow);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// OnOff Functions for Controllers.
    /// </summary>
    /// <param name="_gameObject"></param>
    private void SetAuthorizedToBuyInOnOff(GameObject _gameObject)
    {
        // IsOn is read at call time; CreateTable calls these right before it builds the model.
        _IsAuthorizedToBuyIn = _gameObject.GetComponent<OnOffButtonHandler>().IsOn;
    }

    private void SetIPRestictionOnOff(GameObject _gameObject)
    {
        _IsIPRestiction = _gameObject.GetComponent<OnOffButtonHandler>().IsOn;
    }

    private void SetGPSRestictionOnOff(GameObject _gameObject)
    {
        _IsGPSRestiction = _gameObject.GetComponent<OnOffButtonHandler>().IsOn;
    }

    /// <summary>
    /// 230424 v1.1.3.1 Add list for allowed Rake option
    /// </summary>
    private void SetRakeValue()
    {
        // 230424 v1.1.3.1 Add list for allowed Rake option
        // Zero Rake Cause Problem when Cap is enable..
        if (RakeList.rake[dRakeList.value] == 0)
        {
            // Setting the dropdown fires onValueChanged only if the value changes, so SetCapValue
            // is also called directly to store cap 0. Disabling the dropdown afterward stops the
            // user from picking a cap while the rake is 0.
            dCapList.value = 0;
            SetCapValue();
            dCapList.enabled = false;
            
        }
        else
            dCapList.enabled = true;
        // 230424 v1.1.3.1 Add list for allowed Rake option
        _RakeValue = RakeList.rake[dRakeList.value];
    }

    /// <summary>
    /// The dropdown index is used directly as a position in CapList.cap, which matches the option
    /// order built in InitSliderValue.
    /// </summary>
    private void SetCapValue()
    {
        // 230424 v1.1.3.1 Add list for allowed Rake option
        _CapValue = CapList.cap[dCapList.value];
    }

    #region Slider Button UP Functions.
    /// <summary>
    /// OnCall Functions with button/keys up and down event for Slider.
    /// </summary>
    public void BootAmount_SliderButtonUp()
    {
        // Rounds to the nearest whole index with decimal rounding, where midpoints go to the even
        // number, so 2.5 becomes 2. Writing the value back can fire this handler once more, with a
        // whole value.
        decimal newsliderValue = Math.Round((decimal)sBootAmount.value);

        sBootAmount.value = (int)newsliderValue;

        // Finds the SliderDataList entry for this boot index; index k holds boot amount
        // bootAmountList.bootAmount[k].
        var sliderdata = SliderDataList.Where(x => (decimal)x.index == newsliderValue).Select(x => x).FirstOrDefault();

        _BootAmount = sliderdata.bootAmount;
        TxtBootAmount.text = GetNumberToWord(_BootAmount.ToString());

        // The other sliders keep their indexes and are read against the new boot's ladders, so a
        // boot change rescales every money value without moving them. Example: boot index 4 (boot
        // 5) with min buy-in index 1 and max buy-in index 0 gives 1000 and 5000. int.Parse of the
        // float text needs a whole value, which the snapping provides.
        _MinBuyIn = sliderdata.buyInList[int.Parse(sMinBuyIn.value.ToString())].MinBuyIn;
        TxtMinBuyIn.text = GetNumberToWord(_MinBuyIn.ToString());

        _MaxBuyIn = sliderdata.buyInList[int.Parse(sMinBuyIn.value.ToString())].MaxBuyInList[int.Parse(sMaxBuyIn.value.ToString())];
        TxtMaxBuyIn.text = GetNumberToWord(_MaxBuyIn.ToString());

        _MaxChaal = sliderdata.maxChaalList[int.Parse(sMaxChaal.value.ToString())];
        // The -1 at the end of the chaal ladder shows as No Limit.
        TxtMaxChaal.text = (_MaxChaal>0) ? GetNumberToWord(_MaxChaal.ToString()) : "No Limit";

        _MaxPot = sliderdata.maxPotList[int.Parse(sMaxPot.value.ToString())];
        TxtMaxPot.text = (_MaxPot > 0) ? GetNumberToWord(_MaxPot.ToString()) : "No Limit";

    }

    public void MinBuyIn_SliderButtonUp()
    {
        decimal newsliderValue = Math.Round((decimal)sMinBuyIn.value);

        sMinBuyIn.value = (int)newsliderValue;

        // Matches the boot entry by the boot slider value, then takes the buy-in tier at the min
        // slider index. The max buy-in index stays, so going from tier 0 to tier 1 at index 0
        // changes the max buy-in from 500 to 1000 times the boot.
        var sliderdata = SliderDataList.Where(x => x.index == sBootAmount.value).Select(y => y.buyInList[int.Parse(sMinBuyIn.value.ToString())]).FirstOrDefault();

        _MinBuyIn = sliderdata.MinBuyIn;
        TxtMinBuyIn.text = GetNumberToWord(_MinBuyIn.ToString());

        _MaxBuyIn = sliderdata.MaxBuyInList[int.Parse(sMaxBuyIn.value.ToString())];
        TxtMaxBuyIn.text = GetNumberToWord(_MaxBuyIn.ToString());
    }

    public void MaxBuyIn_SliderButtonUp()
    {
        decimal newsliderValue = Math.Round((decimal)sMaxBuyIn.value);

        sMaxBuyIn.value = (int)newsliderValue;

        var sliderdata = SliderDataList.Where(x => x.index == sBootAmount.value).Select(y => y.buyInList[int.Parse(sMinBuyIn.value.ToString())]).FirstOrDefault();

        // Only the max buy-in changes; the boot and min buy-in indexes are read as they stand.
        _MaxBuyIn = sliderdata.MaxBuyInList[int.Parse(sMaxBuyIn.value.ToString())];
        TxtMaxBuyIn.text = GetNumberToWord(_MaxBuyIn.ToString());
    }

    public void MaxChaal_SliderButtonUp()
    {
        decimal newsliderValue = Math.Round((decimal)sMaxChaal.value);

        sMaxChaal.value = (int)newsliderValue;

        var sliderdata = SliderDataList.Where(x => x.index == sBootAmount.value).Select(y => y).FirstOrDefault();

        // The last index, 13, picks -1, which is shown as No Limit and sent as -1.
        _MaxChaal = sliderdata.maxChaalList[int.Parse(sMaxChaal.value.ToString())];
        TxtMaxChaal.text = (_MaxChaal>0) ? GetNumberToWord(_MaxChaal.ToString()) : "No Limit";
    }

    public void MaxPot_SliderButtonUp()
    {
        decimal newsliderValue = Math.Round((decimal)sMaxPot.value);

        sMaxPot.value = (int)newsliderValue;

        var sliderdata = SliderDataList.Where(x => x.index == sBootAmount.value).Select(y => y).FirstOrDefault();

        // Index 8 picks -1, and CreateTable then sends IsPotLimit as false.
        _MaxPot = sliderdata.maxPotList[int.Parse(sMaxPot.value.ToString())];
        TxtMaxPot.text = (_MaxPot > 0) ? GetNumberToWord(_MaxPot.ToString()) : "No Limit";
    }

    public void TableTimeLine_SliderButtonUp()
    {
        decimal newsliderValue = Math.Round((decimal)sTableTimeLine.value);

        sTableTimeLine.value = (int)newsliderValue;

        // Example: index 2 gives 3 hours, which CreateTable sends as a TableLife of 180.
        _TableTimeLine = tableTimeLineList.timeLine[(int)newsliderValue];

        int index = 0;
        foreach (var item in tableTimeLineList.timeLine)
        {
            // Every label is reset to white before the chosen one turns yellow, so only one label
            // stays highlighted.
            TxtTableTimeLineList[index].text = (item + "HR").Colored(Colors.white);
            index++;
        }
        TxtTableTimeLineList[(int)newsliderValue].text = ((_TableTimeLine) + "HR").Colored(ErrorColor.yellow);
    }

    public void MaxPlayer_SliderButtonUp()
    {

        decimal newsliderValue = Math.Round((decimal)sMaxPlayer.value);

        sMaxPlayer.value = (int)newsliderValue;

        // Index 0, 1 or 2 gives 2, 4 or 6 players.
        _MaxPlayer = maxPlayerList.maxPlayers[int.Parse(sMaxPlayer.value.ToString())];
        TxtMaxPlayer.text = _MaxPlayer.ToString();
    }

    public void CallTime_SliderButtonUp()
    {
        decimal newsliderValue = Math.Round((decimal)sCallTime.value);

        sCallTime.value = (int)newsliderValue;

        // Example: index 5 gives 45, shown as (45m).
        _CallTime = callTimeList.callTime[int.Parse(sCallTime.value.ToString())];
        TxtCallTime.text = "(" + _CallTime.ToString() + "m" + ")";
    }

    public void ShowValue_SliderButtonUp()
    {
        decimal newsliderValue = Math.Round((decimal)sShowValue.value);

        sShowValue.value = (int)newsliderValue;

        // The index maps to a multiplier from 1 to 5; index 2 shows (3x).
        _ShowValue = ShowValueList[int.Parse(newsliderValue.ToString())];
        TxtShowValue.text = "(" + _ShowValue.ToString() + "x" + ")";
    }

    #endregion

    /// <summary>
    /// Create Table.
    /// </summary>
    private void CreateTable()
    {
        // The flags are read from the OnOff buttons here, so the model gets their state at the
        // moment of Confirm.
        SetAuthorizedToBuyInOnOff(BtnAuthorizedToBuyInOnOff.gameObject);
        SetIPRestictionOnOff(BtnIPRestictionOnOff.gameObject);
        SetGPSRestictionOnOff(BtnGPSRestrictionOnOff.gameObject);       

        // Builds the request from the stored fields. An empty name becomes UnnamedTable, TableLife
        // is the hours times 60, IsPotLimit is true only for a positive MaxPot, IsSidePot is fixed
        // true, and UnionId comes from the lobby's selected union.
        createTableData = new CreateTableModel
        {
            clubid = _ClubId,
            GameType = _GameType,
            TableName = (string.IsNullOrEmpty(TxtTableName.text)) ? "UnnamedTable" : TxtTableName.text,
            MaxPlayer = _MaxPlayer,
            CallTime = _CallTime,
            ActionTime = _ActionTime,
            BootAmount = _BootAmount,
            MinBuyIn = _MinBuyIn,
            MaxBuyIn = _MaxBuyIn,
            MaxBlind = _MaxBlind,
            MaxChaal = _MaxChaal,
            MaxPot = _MaxPot,
            AuthorizationToBuyIn = _IsAuthorizedToBuyIn,
            IPrestrict = _IsIPRestiction,
            GPSrestrict = _IsGPSRestiction,
            Rake = _RakeValue,  // 230424 v1.1.3.1 Add list for allowed Rake option
            Cap = _CapValue,  // 230424 v1.1.3.1 Add list for allowed Rake option
            TableLife = _TableTimeLine*60,
            IsPotLimit = (_MaxPot > 0) ? true : false,
            IsSidePot = true,
            ShowValue = _ShowValue,
            UnionId = ControllerLobby.SelectedUnionId
        };

        // Sending is left to ControllerLobby; this method itself does not close the panel.
        ControllerLobby.instance.CreateTable(createTableData);
    }

    /// <summary>
    /// Convert Number To Hundreds, thousands, lakhs, Million, Crore.
    /// </summary>
    public static string GetNumberToWord(string Number)
    {
        // The scale is chosen by the length of the text. Eight or more characters divide by
        // 10,000,000 (Cr), 6 to 7 by 100,000 (L), and 4 to 5 by 1,000 (K); shorter text is
        // returned unchanged.
        string numberWord = string.Empty;
        numberWord = Number + "";
        if (numberWord.Length > 7)
        {
            // Results round to two decimals and the format drops trailing zeros, so 12500 gives
            // 12.5 K, 250000 gives 2.5 L and 20000000 gives 2 Cr. A minus sign counts toward the
            // length, and decimal.Parse throws on non-numeric text.
            decimal convertedNumber = Math.Round(decimal.Parse(numberWord) / 10000000, 2);
            numberWord = string.Format("{0:#,0.####} Cr", convertedNumber);
        }
        else if (numberWord.Length >= 6 && numberWord.Length <= 7)
        {
            decimal convertedNumber = Math.Round(decimal.Parse(numberWord) / 100000, 2);
            numberWord = string.Format("{0:#,0.####} L", convertedNumber);
        }
        else if (numberWord.Length >= 4 && numberWord.Length <= 5)
        {
            decimal convertedNumber = Math.Round(decimal.Parse(numberWord) / 1000, 2);
            numberWord = string.Format("{0:#,0.####} K", convertedNumber);
        }

        return numberWord;
    }
    #endregion
}
