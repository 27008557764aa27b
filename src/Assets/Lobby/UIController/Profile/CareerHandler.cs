/*
 * Drives the profile career screen, which switches between a stats panel and a date-ranged list of
 * report rows for one of four club or lobby game choices. The menu selection handler records the
 * chosen game in _selectedGame, filterLobby and filterGameType, and these shared fields decide
 * which CareerData entry the stats panel shows and which report entries become rows. Report
 * requests go out through ControllerLobby.GetReportData, and rows are only built when
 * ControllerLobby raises OnGetCareerReportData, so results arrive after the request returns.
 * IsClickOnReport and the cached dataList let a later game change rebuild the rows without sending
 * a new request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using ModelGeneric;


public class CareerHandler : MonoBehaviour
{
    /// <summary>
    /// The two tab buttons swap Image sprites so that YellowImage marks the active tab (data or
    /// report) and RedImage the other.
    /// </summary>
    [Header("Panel Selector button")]
    [SerializeField] Transform DataButton;
    [SerializeField] Transform ReportButton;
    [SerializeField] Sprite YellowImage;
    [SerializeField] Sprite RedImage;
    [SerializeField] Text txtTitle;

    /// <summary>
    /// The four transforms are sub-buttons shown in pairs by OnClickMenuSelectionButton, and their
    /// toggles are kept to one selection by switching the others off by hand.
    /// </summary>
    [Header("Menu Panel")]
    [SerializeField] Transform MenuPanel;
    [SerializeField] Transform ClubRoyalFlush;
    [SerializeField] Transform ClucbMuflish;
    [SerializeField] Transform LobbyRoyalFlush;
    [SerializeField] Transform LobbyMuflish;
    [SerializeField] Toggle ToggelClubRoyalFlush;
    [SerializeField] Toggle ToggelClucbMuflish;
    [SerializeField] Toggle ToggelLobbyRoyalFlush;
    [SerializeField] Toggle ToggelLobbyMuflish;

    [SerializeField] Transform DataComponent;
    [SerializeField] Transform ReportComponent;

    [Header("Report Panel")]
    [SerializeField] GameObject goSelectDateDialog;
    [SerializeField] Button BtnDay;
    [SerializeField] Button BtnLastWeek;
    [SerializeField] Button BtnMonthly;
    /// <summary>
    /// Row prefabs cloned under goReportItemParent, one per matching report entry; the entry's own
    /// IsMonthly flag picks which prefab is used.
    /// </summary>
    [SerializeField] GameObject goReportDayItem;
    [SerializeField] GameObject goReportMonthItem;
    [SerializeField] GameObject goReportItemParent;
    [SerializeField] Text txtMessage;
    /// <summary>
    /// Highlight that is tweened onto whichever filter button was last picked.
    /// </summary>
    [SerializeField] GameObject goButtonSeleted;


    /// <summary>
    /// Written only by the automatic today request; dateFrom is handed to the date dialog as its
    /// starting date, and the dialog's chosen dates never write back here.
    /// </summary>
    private DateTime dateFrom;
    private DateTime dateTo;
    Transform ButtonSource;




    /// <summary>
    /// Last report list received, kept so a game change on the report tab can re-filter it; null
    /// until the first response arrives.
    /// </summary>
    List<CareerReportData> dataList;
    /// <summary>
    /// Rows instantiated by this component; ClearList destroys them before any rebuild so rows
    /// never pile up.
    /// </summary>
    List<GameObject> ReportItemList = new List<GameObject>();
    /// <summary>
    /// True while the report tab is shown, which makes a menu selection rebuild the report rows as
    /// well as the stats panel.
    /// </summary>
    bool IsClickOnReport = false;
    enum selectedGame { ClubRoyalFlush, ClubMuflish, LobbyRoyalFlush, LobbyMuflish }
    /// <summary>
    /// Starts as ClubRoyalFlush, the first enum value, which matches the default filter strings
    /// below.
    /// </summary>
    selectedGame _selectedGame;

    /// <summary>
    /// Compared with DataCatName and DataTypeName of report and career entries; each selection case
    /// sets both together with _selectedGame.
    /// </summary>
    string filterLobby = "Club";
    string filterGameType = "RoyalFlush";
    private static Action me;

    /// <summary>
    /// Each filter button first moves the highlight and then opens the date dialog for its filter;
    /// the report event from ControllerLobby is what finally fills the list.
    /// </summary>
    private void OnEnable()
    {


        // A career event from the scroll snap opens the data tab.
        ScrollSnapBase.User_Career += OnClickData;

        BtnDay.onClick.AddListener(() =>
        {
            ButtonSelectionAnimation(BtnDay.gameObject, DataFilter.DayWise);
            GetCareerReport(DataFilter.DayWise);
        });

        BtnLastWeek.onClick.AddListener(() =>
        {
            ButtonSelectionAnimation(BtnLastWeek.gameObject, DataFilter.LastWeekWise);
            GetCareerReport(DataFilter.LastWeekWise);
        });

        BtnMonthly.onClick.AddListener(() =>
        {
            ButtonSelectionAnimation(BtnMonthly.gameObject, DataFilter.MonthWise);
            GetCareerReport(DataFilter.MonthWise);
        });

        ControllerLobby.instance.OnGetCareerReportData += OnGetCareerReportData;
    }

    /// <summary>
    /// RemoveAllListeners drops the runtime listeners added in OnEnable, so enabling the object
    /// again does not register each click handler twice.
    /// </summary>
    private void OnDisable()
    {
        ScrollSnapBase.User_Career -= OnClickData;
        BtnDay.onClick.RemoveAllListeners();
        BtnLastWeek.onClick.RemoveAllListeners();
        BtnMonthly.onClick.RemoveAllListeners();
        ControllerLobby.instance.OnGetCareerReportData -= OnGetCareerReportData;
    }
    /// <summary>
    /// Clears the rows first so old results do not stay visible while a request is pending. With
    /// IsAuto the request is sent at once for today to today; otherwise the date dialog opens and a
    /// request goes out only when OK is pressed, while Cancel sends nothing and leaves the list
    /// empty.
    /// </summary>
    void GetCareerReport(DataFilter clickOn, bool IsAuto = false)
    {
        ClearList();

        var data = new ModelGeneric.CareerReportParam();
        if (IsAuto)
        {
            


            // The automatic path covers today only and is never monthly, whatever clickOn holds.
            dateFrom = DateTime.Now;
            dateTo = DateTime.Now;
            data.DateFrom = Utility.GetDateToString(dateFrom);
            data.DateTo = Utility.GetDateToString(dateTo);
            data.UserId = Preference.GetUserId().ToString();
            data.IsMonthly = false;
            Debug.Log($"GetCareerReport::::::::::::IsAuto:::{IsAuto}::data:::::{Pathfinding.Serialization.JsonFx.JsonWriter.Serialize(data)}");

            ControllerLobby.instance.GetReportData(data);

        }
        else
        {
            // InitDialog receives the OK callback, the Cancel callback, the filter and a starting
            // date; inside the OK lambda, dateFrom and dateTo are the dialog's values, which hide
            // the fields of the same names.
            goSelectDateDialog.SetActive(true);
            goSelectDateDialog.GetComponent<DateFromToHandler>()
                .InitDialog((dateFrom, dateTo) =>   // OnClickOk
                {

                    data.DateFrom = Utility.GetDateToString(dateFrom);
                    data.DateTo = Utility.GetDateToString(dateTo);
                    data.UserId = Preference.GetUserId().ToString();
                    // Only MonthWise asks for monthly data, for example DayWise and LastWeekWise
                    // both send false.
                    data.IsMonthly = clickOn == DataFilter.MonthWise ? true : false;
                    Debug.Log(string.Format("GetCareerReport::::::::::::OnClickOk:::::data:::::{0}", IsAuto, Pathfinding.Serialization.JsonFx.JsonWriter.Serialize(data)));

                    ControllerLobby.instance.GetReportData(data);


                }, () => // OnClickCancel
                {

                    Debug.Log($"GetCareerReport::::::::::::OnClickCancel:::::data:::::null");

                }, clickOn, dateFrom);
        }
    }


    /// <summary>
    /// Tweens the highlight to the destination's world position over 0.2 seconds; the label to
    /// colour is chosen by type, not by Destination, so callers pass a matching pair.
    /// </summary>
    void ButtonSelectionAnimation(GameObject Destination, DataFilter type)
    {
        goButtonSeleted.transform.DOMove(Destination.transform.position, 0.2f);

        // All three labels are reset to gray first, so exactly one label ends up yellow when type
        // is one of the three cases.
        BtnDay.GetComponentInChildren<Text>().text = "DAY".Colored(ErrorColor.gray);
        BtnLastWeek.GetComponentInChildren<Text>().text = "LAST 7 DAYS".Colored(ErrorColor.gray);
        BtnMonthly.GetComponentInChildren<Text>().text = "MONTH".Colored(ErrorColor.gray);

        switch (type)
        {
            case DataFilter.DayWise:
                BtnDay.GetComponentInChildren<Text>().text = "DAY".Colored(ErrorColor.yellow);
                break;
            case DataFilter.LastWeekWise:
                BtnLastWeek.GetComponentInChildren<Text>().text = "LAST 7 DAYS".Colored(ErrorColor.yellow);
                break;
            case DataFilter.MonthWise:
                BtnMonthly.GetComponentInChildren<Text>().text = "MONTH".Colored(ErrorColor.yellow);
                break;
        }
    }

    void ClearList()
    {
        foreach (var item in ReportItemList)
        {
            Destroy(item);
        }
        ReportItemList.Clear();
    }
    /// <summary>
    /// Hides the empty message, drops old rows and caches the list before filtering, so a later
    /// game change can reuse it through dataList.
    /// </summary>
    void OnGetCareerReportData(List<CareerReportData> data)
    {
        txtMessage.gameObject.SetActive(false);
        ClearList();
        dataList = data;
        Debug.Log($"filterLobby::::{filterLobby}::::filterGameType:::{filterGameType}");

        
        // Rows are built only when the list is non-null, at least one entry matches both filters,
        // and the first entry's names are non-null; otherwise the message is shown. For example,
        // filters Club and Muflis over a list holding only Lobby entries give no match, so no rows
        // and the message appear.
        if (dataList != null && dataList.Where(x => x.DataCatName == filterLobby && x.DataTypeName == filterGameType).ToList().Count > 0 && dataList[0].DataCatName != null && dataList[0].DataTypeName != null)
        {
            foreach (var item in dataList.Where(x => x.DataCatName == filterLobby && x.DataTypeName == filterGameType).ToList())
            {

                // A monthly entry gets a monthly row and any other entry a daily row, each fed
                // through its own handler's SetData.
                if (item.IsMonthly)
                {
                    GameObject go = Instantiate(goReportMonthItem, goReportItemParent.transform, false);
                    go.SetActive(true);
                    go.GetComponent<MonthlyReportItemHandler>().SetData(item);

                    ReportItemList.Add(go);
                }
                else
                {
                    GameObject go = Instantiate(goReportDayItem, goReportItemParent.transform, false);
                    go.SetActive(true);
                    go.GetComponent<DailyReportItemHandler>().SetData(item);

                    ReportItemList.Add(go);
                }
            }


        }
        else
        {
            txtMessage.gameObject.SetActive(true);
        }
    }


    /// <summary>
    /// Shows the data tab for the current _selectedGame and clears IsClickOnReport, so later menu
    /// selections stop rebuilding report rows.
    /// </summary>
    public void OnClickData()
    {
        IsClickOnReport = false;

        Debug.Log("OnClickData::::" + _selectedGame);
        Debug.Log("Data::::\n" + Pathfinding.Serialization.JsonFx.JsonWriter.Serialize(ControllerLobby.instance._CareerData));

        DataComponent.gameObject.SetActive(true);
        // Each case scans _CareerData for the first entry with that case's category and type, for
        // example ClubMuflish needs "Club" and "Muflis"; when nothing matches, UpdateData is not
        // called and the panel keeps what it showed before.
        switch (_selectedGame)
        {
            case selectedGame.ClubRoyalFlush:



                for (int i = 0; i < ControllerLobby.instance._CareerData.Length; i++)
                {
                    if (ControllerLobby.instance._CareerData[i].DataCatName == "Club" && ControllerLobby.instance._CareerData[i].DataTypeName == "RoyalFlush")
                    {
                        DataComponent.GetComponent<DataHandler>().UpdateData(ControllerLobby.instance._CareerData[i]);
                        break;
                    }
                }

                break;
            case selectedGame.ClubMuflish:

                for (int i = 0; i < ControllerLobby.instance._CareerData.Length; i++)
                {
                    if (ControllerLobby.instance._CareerData[i].DataCatName == "Club" && ControllerLobby.instance._CareerData[i].DataTypeName == "Muflis")
                    {
                        DataComponent.GetComponent<DataHandler>().UpdateData(ControllerLobby.instance._CareerData[i]);
                        break;
                    }
                }

                break;
            case selectedGame.LobbyRoyalFlush:

                for (int i = 0; i < ControllerLobby.instance._CareerData.Length; i++)
                {
                    if (ControllerLobby.instance._CareerData[i].DataCatName == "Lobby" && ControllerLobby.instance._CareerData[i].DataTypeName == "RoyalFlush")
                    {
                        DataComponent.GetComponent<DataHandler>().UpdateData(ControllerLobby.instance._CareerData[i]);
                        break;
                    }
                }

                break;
            case selectedGame.LobbyMuflish:

                for (int i = 0; i < ControllerLobby.instance._CareerData.Length; i++)
                {
                    if (ControllerLobby.instance._CareerData[i].DataCatName == "Lobby" && ControllerLobby.instance._CareerData[i].DataTypeName == "Muflis")
                    {
                        DataComponent.GetComponent<DataHandler>().UpdateData(ControllerLobby.instance._CareerData[i]);
                        break;
                    }
                }

                break;

        }

        // The menu is closed here too, so a tab switch never leaves it open.
        ReportComponent.gameObject.SetActive(false);
        MenuPanel.gameObject.SetActive(false);

        DataButton.GetComponent<Image>().sprite = YellowImage;
        ReportButton.GetComponent<Image>().sprite = RedImage;
    }

    /// <summary>
    /// Opens the report tab and at once loads today's report without the date dialog, with the day
    /// button highlighted.
    /// </summary>
    public void OnClickReport()
    {
        IsClickOnReport = true;
        Debug.Log("OnClickReport");

        DataComponent.gameObject.SetActive(false);
        ReportComponent.gameObject.SetActive(true);
        MenuPanel.gameObject.SetActive(false);

        DataButton.GetComponent<Image>().sprite = RedImage;
        ReportButton.GetComponent<Image>().sprite = YellowImage;

        GetCareerReport(DataFilter.DayWise, true);
        ButtonSelectionAnimation(BtnDay.gameObject, DataFilter.DayWise);
    }

    /// <summary>
    /// Flips the menu panel between shown and hidden.
    /// </summary>
    public void OnClickMenuButton()
    {
        Debug.Log("OnClickMenuButton");
        if (!MenuPanel.gameObject.activeSelf)
        {
            MenuPanel.gameObject.SetActive(true);
        }
        else if (MenuPanel.gameObject.activeSelf)
        {
            MenuPanel.gameObject.SetActive(false);
        }
    }
    private void MakeAllSubButtonInactive()
    {

        ClubRoyalFlush.gameObject.SetActive(false);
        ClucbMuflish.gameObject.SetActive(false);
        LobbyRoyalFlush.gameObject.SetActive(false);
        LobbyMuflish.gameObject.SetActive(false);
    }
    /// <summary>
    /// Numbers 0 and 3 reveal the club or lobby pair of sub-buttons; 1, 2, 4 and 5 pick Club Royal
    /// Flush, Club Muflis, Lobby Royal Flush and Lobby Muflis. Each pick acts only while its own
    /// toggle is on, switches the other three off, updates the title, filters and stats panel, then
    /// closes the menu.
    /// </summary>
    public void OnClickMenuSelectionButton(int number)
    {
        switch (number)
        {
            case 0:
                ClubRoyalFlush.gameObject.SetActive(true);
                ClucbMuflish.gameObject.SetActive(true);
                LobbyRoyalFlush.gameObject.SetActive(false);
                LobbyMuflish.gameObject.SetActive(false);
                break;
            case 1:
                {
                    if (ToggelClubRoyalFlush.isOn)
                    {
                        ToggelClucbMuflish.isOn = false;
                        ToggelLobbyRoyalFlush.isOn = false;
                        ToggelLobbyMuflish.isOn = false;

                        txtTitle.text = "Royal Flush";
                        _selectedGame = selectedGame.ClubRoyalFlush;
                        filterLobby = "Club";
                        filterGameType = "RoyalFlush";

                        // First career entry matching the new filters, or null when there is none;
                        // the null is still passed on to UpdateData.
                        CareerData item = ControllerLobby.instance._CareerData.ToList().Where(x => x.DataCatName == filterLobby && x.DataTypeName == filterGameType).FirstOrDefault();
                        if (item != null)
                        {
                            Debug.Log($"{_selectedGame.ToString()}::::::Data::\n{Pathfinding.Serialization.JsonFx.JsonWriter.Serialize(item)}");
                            DataComponent.GetComponent<DataHandler>().UpdateData(item);
                        }
                        else
                        {
                            Debug.Log($"{_selectedGame.ToString()}::::::Data::\n{null}");

                            DataComponent.GetComponent<DataHandler>().UpdateData(null);
                        }


                        // On the report tab the cached list is re-filtered with the new filters,
                        // so rows change without a new request; before any response dataList is
                        // null and the empty message shows.
                        if (IsClickOnReport)
                        {
                            OnGetCareerReportData(dataList);
                        }
                        MenuPanel.gameObject.SetActive(false);
                    }



                }
                break;
            case 2:
                if (ToggelClucbMuflish.isOn)
                {

                    ToggelClubRoyalFlush.isOn = false;
                    ToggelLobbyRoyalFlush.isOn = false;
                    ToggelLobbyMuflish.isOn = false;

                    txtTitle.text = "Muflis";

                    filterLobby = "Club";
                    filterGameType = "Muflis";
                    _selectedGame = selectedGame.ClubMuflish;




                    // Same lookup as in case 1, for the club category with the Muflis type name.
                    CareerData item = ControllerLobby.instance._CareerData.ToList().Where(x => x.DataCatName == filterLobby && x.DataTypeName == "Muflis").FirstOrDefault();


                    if (item != null)
                    {
                        Debug.Log($"{_selectedGame.ToString()}::::::Data::\n{Pathfinding.Serialization.JsonFx.JsonWriter.Serialize(item)}");


                        DataComponent.GetComponent<DataHandler>().UpdateData(item);
                    }
                    else
                    {
                        Debug.Log($"{_selectedGame.ToString()}::::::Data::\n{null}");

                        DataComponent.GetComponent<DataHandler>().UpdateData(null);
                    }

                    if (IsClickOnReport)
                    {
                        OnGetCareerReportData(dataList);
                    }
                    MenuPanel.gameObject.SetActive(false);
                }


                break;

            case 3:
                ClubRoyalFlush.gameObject.SetActive(false);
                ClucbMuflish.gameObject.SetActive(false);
                LobbyRoyalFlush.gameObject.SetActive(true);
                LobbyMuflish.gameObject.SetActive(true);
                break;
            case 4:

                // Same steps as case 1, with the lobby category.
                if (ToggelLobbyRoyalFlush.isOn)
                {
                    txtTitle.text = "Royal Flush";

                    ToggelClubRoyalFlush.isOn = false;
                    ToggelClucbMuflish.isOn = false;
                    ToggelLobbyMuflish.isOn = false;



                    _selectedGame = selectedGame.LobbyRoyalFlush;
                    filterLobby = "Lobby";
                    filterGameType = "RoyalFlush";

                    CareerData item = ControllerLobby.instance._CareerData.ToList().Where(x => x.DataCatName == filterLobby && x.DataTypeName == filterGameType).FirstOrDefault();
                    if (item != null)
                    {
                        Debug.Log($"{_selectedGame.ToString()}::::::Data::\n{Pathfinding.Serialization.JsonFx.JsonWriter.Serialize(item)}");
                        DataComponent.GetComponent<DataHandler>().UpdateData(item);
                    }
                    else
                    {
                        Debug.Log($"{_selectedGame.ToString()}::::::Data::\n{null}");

                        DataComponent.GetComponent<DataHandler>().UpdateData(null);
                    }

                    if (IsClickOnReport)
                    {
                        OnGetCareerReportData(dataList);
                    }
                    MenuPanel.gameObject.SetActive(false);
                }

                break;
            case 5:
                // Same steps as case 2, with the lobby category.
                if (ToggelLobbyMuflish.isOn)
                {
                    ToggelClubRoyalFlush.isOn = false;
                    ToggelClucbMuflish.isOn = false;
                    ToggelLobbyRoyalFlush.isOn = false;

                    txtTitle.text = "Muflis";

                    _selectedGame = selectedGame.LobbyMuflish;


                    filterLobby = "Lobby";
                    filterGameType = "Muflis";

                    CareerData item = ControllerLobby.instance._CareerData.ToList().Where(x => x.DataCatName == filterLobby && x.DataTypeName == "Muflis").FirstOrDefault();
                    if (item != null)
                    {
                        Debug.Log($"{_selectedGame.ToString()}::::::Data::\n{Pathfinding.Serialization.JsonFx.JsonWriter.Serialize(item)}");

                        DataComponent.GetComponent<DataHandler>().UpdateData(item);
                    }
                    else
                    {
                        Debug.Log($"{_selectedGame.ToString()}::::::Data::\n{null}");

                        DataComponent.GetComponent<DataHandler>().UpdateData(null);
                    }


                    if (IsClickOnReport)
                    {
                        OnGetCareerReportData(dataList);
                    }
                    MenuPanel.gameObject.SetActive(false);

                }
                break;
        }
    }
}
