/*
 * Shows a club's data history (games, rake, hands and played tables) for a date range and lets the
 * user email an export of it. Enabling the dialog subscribes to the lobby controller's events and
 * requests today's data. Every range change (previous, next, yesterday, last seven days or a
 * calendar pick) sends a new request through getClubDataHistory. The reply arrives in
 * Instance_eventDataHistoryReceived, which stores it and rebuilds the table list. The export
 * popup, total cost and confirm step all read that stored reply, so they work only after one has
 * arrived; dates go out as dd-MM-yyyy strings.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

using UnityEngine;
using UnityEngine.UI;

public class DialogClubDataScript : MonoBehaviour
{

	public static DialogClubDataScript instance;
	public GameObject DialogHandler;
	public Text textGames,
	textRake,
	textHands;
	public Button ButtonExportExcel,
	ButtonSelect,
	ButtonYesterday,
	ButtonLast7Days,
	ButtonCloseDialog,
	ButtonPrevious,
	ButtonNext;

	public Text TextPrevDate;
	public Text TextNextDate;
	public GameObject DialogCalender;

	public DateTime FromDate;
	public DateTime ToDate;

	public CalendarHandler calenderInstance;
	string joinDate;

	[SerializeField]
	Transform ExportPopUp;
	[SerializeField]
	InputField EmailInput;
	[SerializeField]
	Text TotalReportCost;
	[SerializeField]
	Toggle TradeReportBtn;
	[SerializeField]
	Toggle DiamondStatementBtn;
	[SerializeField]
	Toggle EstimateRecordBtn;
	public string clubId;
	[SerializeField]
	Transform PlayedTable, GameData;
	[SerializeField]
	Button BtnExport;

	ModelGeneric.ModelClubDataHistoryResponse _ModelClubDataHistoryResponse;


	[Serializable]
	public class ModelClubDataHistoryRequest
	{
		public string clubid;
		public string userID;
		public string FromDate;
		public string ToDate;
		public string UnionId;
	}

	public delegate void GetGameDetails();
	public static event GetGameDetails GetGameDetailsEvent;
	bool invalid;


	/// <summary>
	/// Events and button listeners are added here and removed in OnDisable, so reopening the dialog
	/// does not stack duplicate handlers.
	/// </summary>
	void OnEnable()
	{
		instance = this;
		ControllerLobby.instance.eventClubJoinDate += Instance_eventClubJoinDate;
		ControllerLobby.instance.eventDataHistoryReceived += Instance_eventDataHistoryReceived;

		init();

		ButtonPrevious.onClick.AddListener(() => datePrev());
		ButtonNext.onClick.AddListener(() => dateNext());
		ButtonCloseDialog.onClick.AddListener(() =>
		{
			this.gameObject.SetActive(false);
			DialogHandler.SetActive(false);
			Club.instance.CloseDialog();
		});

		ButtonSelect.onClick.AddListener(() =>
		{
			DialogCalender.SetActive(true);
			calenderInstance.ShowCalendar(onConfirm, onCancel);
		});

		ButtonYesterday.onClick.AddListener(() => dateYesterday());

		ButtonLast7Days.onClick.AddListener(() => lastSevenDays());
	}

	void OnDisable()
	{
		ControllerLobby.instance.eventClubJoinDate -= Instance_eventClubJoinDate;
		ControllerLobby.instance.eventDataHistoryReceived -= Instance_eventDataHistoryReceived;
		ButtonPrevious.onClick.RemoveAllListeners();
		ButtonNext.onClick.RemoveAllListeners();
		ButtonSelect.onClick.RemoveAllListeners();
		ButtonYesterday.onClick.RemoveAllListeners();
		ButtonLast7Days.onClick.RemoveAllListeners();
		ButtonCloseDialog.onClick.RemoveAllListeners();
	}

	/// <summary>
	/// Assumes ClubData has at least one entry. Children of the list container from index 1 on are
	/// destroyed, relying on the PlayedTable template being child 0; it is reused for the first
	/// table and cloned for the rest. Destroy takes effect at the end of the frame, so the old rows
	/// still count as children during this call.
	/// </summary>
	private void Instance_eventDataHistoryReceived(ModelGeneric.ModelClubDataHistoryResponse model)
	{
		Debug.Log("Instance_eventDataHistoryReceived");
		_ModelClubDataHistoryResponse = model;
		textGames.text = model.ClubData[0].Game;
		textRake.text = model.ClubData[0].Rack;
		textHands.text = model.ClubData[0].Hands;
		Transform gameData = PlayedTable.transform.parent;
		for (int i = 1; i < gameData.childCount; i++)
		{
			Destroy(gameData.GetChild(i).gameObject);
		}

		if (model.TableList.Count > 0)
		{
			PlayedTable.gameObject.SetActive(true);
			PlayedTable.GetComponent<PlayedTable>().SetPlayedTable(model.TableList[0]);
			for (int i = 1; i < model.TableList.Count; i++)
			{
				GameObject playedTable = Instantiate(PlayedTable.gameObject);
				playedTable.transform.SetParent(gameData, false);
				playedTable.GetComponent<PlayedTable>().SetPlayedTable(model.TableList[i]);
			}
		}
		else
		{
			PlayedTable.gameObject.SetActive(false);
		}

	}

	private void Instance_eventClubJoinDate(string joinDate)
	{
		this.joinDate = joinDate;
	}

	public void setClubId(string clubId)
	{
		this.clubId = clubId;
	}

	/// <summary>
	/// After a calendar pick both step buttons are disabled, so the range can then be changed only
	/// with the quick buttons or the calendar.
	/// </summary>
	public void onConfirm(DateTime FromDate, DateTime ToDate)
	{
		this.FromDate = FromDate; this.ToDate = ToDate;
		DialogCalender.SetActive(false);

		ButtonNext.interactable = false;
		ButtonPrevious.interactable = false;

		TextPrevDate.text = GetDateToString(FromDate);
		TextNextDate.text = GetDateToString(ToDate);

		getClubDataHistory(GetDateToString(FromDate), GetDateToString(ToDate));
	}

	public void onCancel()
	{
		DialogCalender.SetActive(false);
	}

	public void init()
	{
		// Formatting to dd-MM-yyyy and parsing back drops the time of day, so both dates become
		// today at midnight; the comparisons with today in datePrev and dateNext depend on this.
		// Next starts disabled because the range already ends today.
		FromDate = DateTime.ParseExact(GetDateToString(DateTime.Now.Date), "dd-MM-yyyy", null);
		ToDate = DateTime.ParseExact(GetDateToString(DateTime.Now.Date), "dd-MM-yyyy", null);


		TextPrevDate.text = GetDateToString(FromDate);
		TextNextDate.text = GetDateToString(ToDate);
		getClubDataHistory(GetDateToString(FromDate), GetDateToString(ToDate));
		ButtonNext.interactable = false;
		ButtonPrevious.interactable = true;
	}
	/// <summary>
	/// The range spans eight calendar days, from seven days ago through today.
	/// </summary>
	public void lastSevenDays()
	{
		ButtonNext.interactable = false;
		ButtonPrevious.interactable = false;
		FromDate = DateTime.ParseExact(GetDateToString(DateTime.Now.Date.AddDays(-7)), "dd-MM-yyyy", null);
		ToDate = DateTime.ParseExact(GetDateToString(DateTime.Now.Date), "dd-MM-yyyy", null);
		TextPrevDate.text = GetDateToString(FromDate);
		TextNextDate.text = GetDateToString(ToDate);
		getClubDataHistory(GetDateToString(FromDate), GetDateToString(ToDate));
	}

	public void dateYesterday()
	{
		ButtonNext.interactable = true;
		ButtonPrevious.interactable = true;
		FromDate = DateTime.ParseExact(GetDateToString(DateTime.Now.Date.AddDays(-1)), "dd-MM-yyyy", null);
		ToDate = DateTime.ParseExact(GetDateToString(DateTime.Now.AddDays(-1)), "dd-MM-yyyy", null);
		TextPrevDate.text = GetDateToString(FromDate);
		TextNextDate.text = GetDateToString(ToDate);
		getClubDataHistory(GetDateToString(FromDate), GetDateToString(ToDate));
	}
	/// <summary>
	/// Shifts both ends back one day, keeping the range's length; Next becomes usable once ToDate
	/// is before today. For a single day of today, both ends become yesterday and Next turns on.
	/// </summary>
	public void datePrev()
	{
		FromDate = DateTime.ParseExact(GetDateToString(FromDate.AddDays(-1)), "dd-MM-yyyy", null);
		ToDate = DateTime.ParseExact(GetDateToString(ToDate.AddDays(-1)), "dd-MM-yyyy", null);

		DateTime today = DateTime.ParseExact(GetDateToString(DateTime.Now.Date), "dd-MM-yyyy", null);


		if (ToDate < today)
			ButtonNext.interactable = true;

		TextPrevDate.text = GetDateToString(FromDate);
		TextNextDate.text = GetDateToString(ToDate);
		getClubDataHistory(GetDateToString(FromDate), GetDateToString(ToDate));
	}

	/// <summary>
	/// Moves to the single day after ToDate, collapsing any longer range to one day, and does
	/// nothing if that day would be after today. With ToDate two days ago the new range is
	/// yesterday alone and Next stays enabled; with ToDate yesterday the range becomes today and
	/// Next is disabled.
	/// </summary>
	public void dateNext()
	{
		DateTime tempFromDate = DateTime.ParseExact(GetDateToString(ToDate.AddDays(1)), "dd-MM-yyyy", null);

		DateTime today = DateTime.ParseExact(GetDateToString(DateTime.Now.Date), "dd-MM-yyyy", null);

		if (tempFromDate <= today)
		{
			FromDate = tempFromDate;
			ToDate = FromDate;

			if (ToDate.Equals(today))
				ButtonNext.interactable = false;

			TextPrevDate.text = GetDateToString(FromDate);
			TextNextDate.text = GetDateToString(ToDate);

			getClubDataHistory(GetDateToString(FromDate), GetDateToString(ToDate));
		}
	}


	public string GetDateToString(DateTime date)
	{
		return date.ToString("dd-MM-yyyy").Trim();
	}

	/// <summary>
	/// The request takes the club id from Preference.CurrentSelectedClub and the union from
	/// ControllerLobby.SelectedUnionId, not from the clubId field, which only the export uses. The
	/// response comes back through eventDataHistoryReceived.
	/// </summary>
	public void getClubDataHistory(string fromDate, string toDate)
	{
		string getUserId = Preference.GetUserProfile().UserId.ToString();

		ModelClubDataHistoryRequest model = new ModelClubDataHistoryRequest();
		model.clubid = Preference.CurrentSelectedClub;
		model.userID = getUserId;
		model.FromDate = fromDate;
		model.ToDate = toDate;
		model.UnionId = ControllerLobby.SelectedUnionId;


		ControllerLobby.instance.GetClubDataHistory(model);
	}

	/// <summary>
	/// Opens the export popup with all three reports ticked and the cost set to their sum; with no
	/// stored reply, only a toast is shown.
	/// </summary>
	public void OnClickExport()
	{
		Debug.Log("OnClickExportConfirm");

		if (_ModelClubDataHistoryResponse != null)
		{
			Debug.Log("DiamondStatementAmt : " + _ModelClubDataHistoryResponse.ClubData[0].DiamondStatementAmt +
					" EstimateRecordAmt : " + _ModelClubDataHistoryResponse.ClubData[0].EstimateRecordAmt +
					" TradeaRecordAmt : " + _ModelClubDataHistoryResponse.ClubData[0].TradeaRecordAmt);
			ExportPopUp.gameObject.SetActive(true);
			EmailInput.text = string.Empty;
			TradeReportBtn.isOn = true;
			DiamondStatementBtn.isOn = true;
			EstimateRecordBtn.isOn = true;

			TotalReportCost.text = (_ModelClubDataHistoryResponse.ClubData[0].DiamondStatementAmt +
									_ModelClubDataHistoryResponse.ClubData[0].EstimateRecordAmt +
									_ModelClubDataHistoryResponse.ClubData[0].TradeaRecordAmt).ToString();
		}
		else
		{
			MessageToast.instance.ShowMessage("Server problem ! try later");
		}
	}

	public void OnClickExportClose()
	{
		ExportPopUp.gameObject.SetActive(false);
	}

	public void OnClickExportConfirm()
	{
		Debug.Log("OnClickExportConfirm");
		if (string.IsNullOrEmpty(EmailInput.text) || !IsValidEmail(EmailInput.text))
		{
			MessageToast.instance.ShowMessage("Enter valid email address !");
			return;
		}

		// Each flag sent is the report's amount as text when ticked and "0" when not.
		string getTradeReportFlag = "1";
		string getDiamondStatementFlag = "1";
		string getEstimateRecordFlag = "1";

		if (TradeReportBtn.isOn)
		{
			getTradeReportFlag = _ModelClubDataHistoryResponse.ClubData[0].TradeaRecordAmt.ToString();
		}
		else
		{
			getTradeReportFlag = "0";

		}

		if (DiamondStatementBtn.isOn)
		{
			getDiamondStatementFlag = _ModelClubDataHistoryResponse.ClubData[0].DiamondStatementAmt.ToString();
		}
		else
		{
			getDiamondStatementFlag = "0";

		}

		if (EstimateRecordBtn.isOn)
		{
			getEstimateRecordFlag = _ModelClubDataHistoryResponse.ClubData[0].EstimateRecordAmt.ToString();
		}
		else
		{
			getEstimateRecordFlag = "0";
		}

		// The check reads the displayed total, which SetTotalAmount keeps in step with the
		// toggles; "0" means nothing with a cost is selected.
		if (TotalReportCost.text != "0")
		{
			Debug.Log("EmailInput : " + EmailInput.text);
			ControllerLobby.instance.ExportClubData(clubId, EmailInput.text, GetDateToString(FromDate), GetDateToString(ToDate), getTradeReportFlag, getDiamondStatementFlag, getEstimateRecordFlag);
			OnClickExportClose();
		}
		else
		{
			MessageToast.instance.ShowMessage("Please select option before !");
		}

	}

	/// <summary>
	/// Recomputes the cost from the ticked reports and enables the export button only when the sum
	/// is above zero; for example, amounts 2, 3 and 5 with the middle one unticked give 7.
	/// </summary>
	public void SetTotalAmount()
	{
		double TotalAmount = 0;
		if (TradeReportBtn.isOn)
		{
			TotalAmount += _ModelClubDataHistoryResponse.ClubData[0].TradeaRecordAmt;
		}

		if (DiamondStatementBtn.isOn)
		{
			TotalAmount += _ModelClubDataHistoryResponse.ClubData[0].DiamondStatementAmt;
		}

		if (EstimateRecordBtn.isOn)
		{
			TotalAmount += _ModelClubDataHistoryResponse.ClubData[0].EstimateRecordAmt;
		}
		TotalReportCost.text = TotalAmount.ToString();

		if (TotalAmount > 0)
		{
			BtnExport.interactable = true;
		}
		else
		{
			BtnExport.interactable = false;
		}
	}

	/// <summary>
	/// First rewrites the domain after the @ to ASCII through DomainMapper, then checks the whole
	/// address against the pattern, ignoring case. Any regex exception, or a domain that IdnMapping
	/// rejects, gives false. The invalid field carries that rejection out of the callback, so the
	/// result depends on that shared field.
	/// </summary>
	public bool IsValidEmail(string strIn)
	{
		invalid = false;
		if (String.IsNullOrEmpty(strIn))
			return false;

		// Use IdnMapping class to convert Unicode domain names.
		try
		{
			strIn = Regex.Replace(strIn, @"(@)(.+)$", this.DomainMapper,
								  RegexOptions.None);
		}
		catch (Exception)
		{
			return false;
		}

		if (invalid)
			return false;

		// Return true if strIn is in valid e-mail format.
		try
		{
			return Regex.IsMatch(strIn,
					  @"^(?("")("".+?(?<!\\)""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))" +
					  @"(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-0-9a-z]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$",
					  RegexOptions.IgnoreCase);
		}
		catch (Exception)
		{
			return false;
		}
	}
	/// <summary>
	/// Group 1 is the @ and group 2 everything after it; the result joins them again with the
	/// domain in ASCII form, or unchanged if conversion failed.
	/// </summary>
	private string DomainMapper(Match match)
	{
		// IdnMapping class with default property values.
		IdnMapping idn = new IdnMapping();

		string domainName = match.Groups[2].Value;
		try
		{
			domainName = idn.GetAscii(domainName);
		}
		catch (ArgumentException)
		{
			invalid = true;
		}
		return match.Groups[1].Value + domainName;
	}
}
