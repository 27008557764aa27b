/*
 * Shows the player's diamond and chip balances and switches between Royalflush and Muflis table
 * lists. Start picks Royalflush; each tab button gives itself the "red_btn" sprite and the other
 * "yellow_btn", and shows only its own scroll view. Listeners added in OnEnable are removed in
 * OnDisable, and balances are re-read from the stored profile each time the dialog is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogLobbySelectionScript : MonoBehaviour
{
	[SerializeField]
	Button AddHeartBtn;
	[SerializeField]
	Button AddChipsBtn;
    public Button ButtonRoyalflush,ButtonMuflis;

	public GameObject ScrollViewRoyalflush,ScrollViewMuflis;

	public Button ButtonCloseDialogLobbySelection;
	[SerializeField]
	Text Hearts_text,RFChipsText;

	void OnEnable()
	{
		UpdateChips_Diamond();
		// Both add buttons open the same financial tips dialog.
		AddHeartBtn.onClick.AddListener(() =>
		{
			ViewDialog.Instance.DialogFinancialTips.SetActive(true);
			Debug.Log("AddHeartBtn AddHeartBtn");
		});

		AddChipsBtn.onClick.AddListener(() =>
		{
			ViewDialog.Instance.DialogFinancialTips.SetActive(true);
			Debug.Log("AddChipsBtn AddChipsBtn");
		});

		ButtonRoyalflush.onClick.AddListener(() =>
        {
            ButtonRoyalflush.GetComponent<Image>().sprite = Resources.Load<Sprite>("red_btn");
            ButtonMuflis.GetComponent<Image>().sprite = Resources.Load<Sprite>("yellow_btn");
            ScrollViewRoyalflush.SetActive(true);
            ScrollViewMuflis.SetActive(false);
		});

		ButtonMuflis.onClick.AddListener(() =>
        {
            ButtonRoyalflush.GetComponent<Image>().sprite = Resources.Load<Sprite>("yellow_btn");
            ButtonMuflis.GetComponent<Image>().sprite = Resources.Load<Sprite>("red_btn");
            ScrollViewMuflis.SetActive(true);
            ScrollViewRoyalflush.SetActive(false);
        });

		ButtonCloseDialogLobbySelection.onClick.AddListener(() =>
		{
			this.gameObject.SetActive(false);
		});
	}

	/// <summary>
	/// Reads the stored profile from Preference; call again after balances change to refresh the
	/// labels.
	/// </summary>
	public void UpdateChips_Diamond(){
        Hearts_text.text = Preference.GetUserProfile().Diamond.ToString();
        RFChipsText.text = Preference.GetUserProfile().Chips.ToString();
	}

	void OnDisable()
	{
		AddHeartBtn.onClick.RemoveAllListeners();
		AddChipsBtn.onClick.RemoveAllListeners();
		ButtonRoyalflush.onClick.RemoveAllListeners();
		ButtonMuflis.onClick.RemoveAllListeners();
		ButtonCloseDialogLobbySelection.onClick.RemoveAllListeners();
	}


	void Start(){
		ButtonRoyalflush.GetComponent<Image>().sprite = Resources.Load<Sprite>("red_btn");
		ButtonMuflis.GetComponent<Image>().sprite = Resources.Load<Sprite>("yellow_btn");
        ScrollViewRoyalflush.SetActive(true);
        ScrollViewMuflis.SetActive(false);
    }
}
