/*
 * A popup that moves chips between the club and an agent, either sending them out or claiming them
 * back. InitDialog stores the club, agent, balance and direction, shows the given balance, and
 * asks the lobby controller for a fresh balance. The reply arrives through OnGetAgentClubBalance
 * and replaces the shown balance. Each time the user finishes typing, the amount is rounded to a
 * whole number. Confirm validates it and sends one SendOutClaimBack request built the same way for
 * both directions; only the IsClaimBack flag differs. Listeners are attached in OnEnable and
 * removed in OnDisable, so each opening has exactly one set.
 */
using UnityEngine;
using UnityEngine.UI;

public class AgentTransactionHandler : MonoBehaviour
{
    [Header("Dialog Properties")]
    [SerializeField] private Text txtDialogCaption;

    [Header("Dialog Properties")]
    [SerializeField] private Text TextTotalAmount;
    [Header("Dialog Properties")]
    [SerializeField]  private Text TxtCommitionRate;

    [SerializeField] private Text txtTagName;
    [SerializeField] private Text txtChips;
    [SerializeField] private InputField txtTransChips;

    [SerializeField] private Button BtnConfirm;
    [SerializeField] private Button BtnCloseDialog;

    int clickCount = 0;
    string _TagName;
    string _ClubId;
    bool _IsClaimBack;
    double _ClubBalance;
    double _Commission;
    string _AgentId;
    
    /// <summary>
    /// TradeChips is the last amount normalised from the input. TotalCommission is that amount
    /// times _Commission percent, and it is only computed on the send-out path.
    /// </summary>
    private double TradeChips, TotalCommission;

    private void OnEnable()
    {
        TextTotalAmount.text = "0";
        txtTransChips.text = "0";
        BtnCloseDialog.onClick.AddListener(() => { this.gameObject.SetActive(false); });
        ControllerLobby.instance.OnGetAgentClubBalance += Instance_OnGetAgentClubBalance;
        txtTransChips.onEndEdit.AddListener((a) => {
            if(!_IsClaimBack)
            {
                ValidateSendOut();
            }
            else
            {
                ValidateClaimBack();
            }                       
        });
        BtnConfirm.onClick.AddListener(() => OnClickConfirmButton(_IsClaimBack));
    }

    private void OnDisable()
    {
        txtTransChips.onEndEdit.RemoveAllListeners();
        BtnCloseDialog.onClick.RemoveAllListeners();
        BtnConfirm.onClick.RemoveAllListeners();
        ControllerLobby.instance.OnGetAgentClubBalance -= Instance_OnGetAgentClubBalance;
    }

    /// <summary>
    /// A balance reply replaces the balance from InitDialog and sets the commission to 5 percent.
    /// Send-out validation then needs amount plus 5 percent: 200 chips need a balance of at least
    /// 210.
    /// </summary>
    private void Instance_OnGetAgentClubBalance(ModelGeneric.AgentGrandCreditRespo data)
    {
        _ClubBalance = data.ClubBalance;
        _Commission = 5;
        SetData();
    }

    /// <summary>
    /// The commission starts at 0 and only becomes 5 once the balance reply arrives. Claim-back
    /// asks for the agent's balance (UserId is AgentId); send-out asks for the current user's own
    /// balance.
    /// </summary>
    public void InitDialog(string TagName, string ClubId, string AgentId, long ClubBalance, bool IsClaimBack)
    {
        _TagName = TagName;
        _ClubId = ClubId;
        _IsClaimBack = IsClaimBack;
        _ClubBalance = ClubBalance;
        _Commission = 0;
        _AgentId = AgentId;
        if (_IsClaimBack)
        {
            this.TextTotalAmount.gameObject.SetActive(false);
            this.TxtCommitionRate.gameObject.SetActive(false);
            this.TextTotalAmount.text = "Total : 0";
            this.txtDialogCaption.text = " Claim Back";
            ControllerLobby.instance.GetGrantClubBalance(new ModelGeneric.AgentGrandCredit() { ClubID = ClubId,IsClaimBack =true,UserId=AgentId});
        }
        else
        {
            this.TextTotalAmount.gameObject.SetActive(true);
            this.TextTotalAmount.text = "Total : 0";
            this.txtDialogCaption.text = " Send Out";
            ControllerLobby.instance.GetGrantClubBalance(new ModelGeneric.AgentGrandCredit() { ClubID = ClubId, IsClaimBack = false, UserId = Preference.GetUserId().ToString() });
        }

        // The balance passed in is shown at once; Instance_OnGetAgentClubBalance overwrites it
        // when the server reply comes in.
        SetData();
    }

    public void SetData()
    {
        txtChips.text = _ClubBalance.ToString();
        txtTagName.text = _TagName;
    }

    /// <summary>
    /// The dialog is reset to "0" and closed only when validation passes. On failure the validator
    /// shows a toast and the dialog stays open with the amount it typed.
    /// </summary>
    public void OnClickConfirmButton(bool IsClaimBack)
    {
        if (!IsClaimBack)
        {
            if (ValidateSendOut(true))
            {
                ControllerLobby.instance.AgentTransSendOut(new ModelGeneric.SendOutClaimBack()
                {
                    Chips = txtTransChips.text,
                    ClubID = _ClubId,
                    Commission = 0,
                    FromUserId = Preference.GetUserId().ToString(),
                    IsClaimBack = _IsClaimBack,
                    UserId = _AgentId,
                    UnionId = ControllerLobby.SelectedUnionId
                });
                txtTransChips.text = "0";
                this.gameObject.SetActive(false);
            }
        }
        else
        {
            if (ValidateClaimBack(true))
            {
                ControllerLobby.instance.AgentTransSendOut(new ModelGeneric.SendOutClaimBack()
                {
                    Chips = txtTransChips.text,
                    ClubID = _ClubId,
                    Commission = 0,
                    FromUserId = Preference.GetUserId().ToString(),
                    IsClaimBack = _IsClaimBack,
                    UserId = _AgentId,
                    UnionId= ControllerLobby.SelectedUnionId
                });
                txtTransChips.text = "0";
                this.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Normalises the input in place. Empty becomes "0", text that is not a number becomes 0, and
    /// decimals are rounded with Math.Round's default round-half-to-even: "12.6" becomes "13" and
    /// "2.5" becomes "2". The running total is then updated.
    /// </summary>
    public bool ValidateSendOut(bool IsConfirm=false)
    {
        if (string.IsNullOrEmpty(txtTransChips.GetComponent<InputField>().text))
            txtTransChips.GetComponent<InputField>().text = "0";
        if(!string.IsNullOrEmpty(txtTransChips.text))
        {
            txtTransChips.text =( long.Parse(System.Math.Round(double.TryParse(txtTransChips.text, out double typed) ? typed : 0).ToString())).ToString();
        }
        TradeChips = double.Parse(txtTransChips.GetComponent<InputField>().text);
        TotalCommission = TradeChips * _Commission / 100;
        TextTotalAmount.text = "Total : " + TradeChips;

        // Called from onEndEdit without IsConfirm, the method only normalises the input and
        // refreshes the total. It always returns false then, and the result is ignored.
        if (!IsConfirm)
        {
            return false;
        }

        if (string.IsNullOrEmpty(txtTransChips.GetComponent<InputField>().text) || TradeChips <= 0)
        {
            MessageToast.instance.ShowMessage("please enter the amount");
            return false;
        }

        // The balance must cover the amount plus the commission. This check is strict
        // greater-than, so a transfer that uses the exact balance is allowed.
        if ((TradeChips + TotalCommission) > _ClubBalance)
        {
            MessageToast.instance.ShowMessage("Insufficient club balance");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Normalises the input the same way as ValidateSendOut, but adds no commission and leaves the
    /// total text untouched. The total is hidden in claim-back mode.
    /// </summary>
    public bool ValidateClaimBack(bool IsConfirm = false)
    {
        if (string.IsNullOrEmpty(txtTransChips.GetComponent<InputField>().text))
            txtTransChips.GetComponent<InputField>().text = "0";
        if (!string.IsNullOrEmpty(txtTransChips.text))
        {
            txtTransChips.text = (long.Parse(System.Math.Round(double.TryParse(txtTransChips.text, out double typed) ? typed : 0).ToString())).ToString();
        }
        TradeChips = double.Parse(txtTransChips.GetComponent<InputField>().text);
       
        if (!IsConfirm)
        {
            return false;
        }

        // The balance is checked before the amount, so an amount over the balance gets the balance
        // toast even when the amount would also fail the zero check.
        if (TradeChips > _ClubBalance)
        {
            MessageToast.instance.ShowMessage("Insufficient member balance");
            return false;
        }

        if (string.IsNullOrEmpty(txtTransChips.GetComponent<InputField>().text) || TradeChips <= 0)
        {
            MessageToast.instance.ShowMessage("Please enter the amount");
            return false;
        }

        return true;
    }
}
