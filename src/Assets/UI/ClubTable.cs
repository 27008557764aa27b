/*
 * Fills one club-lobby table tile from a table info model, or turns it into a "Create table" tile
 * when flagged as new. SetTableProperties must run before OnClickTable, since it stores the club
 * id and the model that the click handler reads. A started table gets a coroutine that counts its
 * remaining seconds down on screen; an unstarted one shows its seconds once as hh:mm:ss. Clicking
 * the tile either opens the create-table dialog for the stored club or, if the network is ready,
 * asks the lobby controller for club member details to join.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ClubTable : MonoBehaviour
{

	[SerializeField]
	Text TableName;
	[SerializeField]
	Text Blinds;
	[SerializeField]
	Text CurrentPlayer_MaxPlayer;
	[SerializeField]
	Text StartingTime;
	[SerializeField]
	Text CallTime;
    [SerializeField]
    Text BootAmount;
    [SerializeField]
	Image TableType;
	[SerializeField]
	Image PlayerTimerBG;
	[SerializeField]
	Image AddSign;
	[SerializeField]
	Image PlayerImage;
	[SerializeField]
	Image WatchImage;

	bool IsNewAddTable;
	ModelGeneric.TableInfoModel _ClubTableList;
	string Clubid;

	[SerializeField] Transform CreateNewTableDialog;
	[SerializeField] Sprite RoyalflushSprite;
	[SerializeField] Sprite MuflishSprite;
    [SerializeField] GameObject CallTimeIcon;
    [SerializeField] GameObject AuthToBuyInIcon;
    [SerializeField] Sprite Club_Table_Bg;
    [SerializeField] Sprite Union_Table_Bg;

    /// <summary>
    /// Every detail field is hidden for a new-table tile and shown otherwise, so one prefab serves
    /// both roles.
    /// </summary>
    public void SetTableProperties(string clubid,bool isNewAddTable, ModelGeneric.TableInfoModel clubTableList)
	{

		Clubid = clubid;
		IsNewAddTable = isNewAddTable;
		AddSign.gameObject.SetActive(IsNewAddTable);
		Blinds.gameObject.SetActive(!IsNewAddTable);
		CurrentPlayer_MaxPlayer.gameObject.SetActive(!IsNewAddTable);
		StartingTime.gameObject.SetActive(!IsNewAddTable);
        
        TableType.gameObject.SetActive(!IsNewAddTable);
		PlayerImage.gameObject.SetActive(!IsNewAddTable);
		WatchImage.gameObject.SetActive(!IsNewAddTable);
        this.CallTime.gameObject.SetActive(!IsNewAddTable);
        this.BootAmount.gameObject.SetActive(!IsNewAddTable);

        PlayerTimerBG.gameObject.SetActive(!IsNewAddTable);


        if (IsNewAddTable)
        {
            TableName.text = "Create table";
            TableType.transform.parent.gameObject.SetActive(false);
			this.GetComponent<Image>().sprite = Club_Table_Bg;
		}
		else
		{
			_ClubTableList = clubTableList;

			TableName.text = clubTableList.TableName;
			Blinds.text = "Max Blinds : " + clubTableList.MaxBlind.ToString();


			CurrentPlayer_MaxPlayer.text = clubTableList.CurrentPlayers.ToString() + "/" + clubTableList.MaxPlayer.ToString();

			StartingTime.text = clubTableList.RunningTime;

			if (clubTableList.isTableStarted)
			{
				StartCoroutine(StartClubTableTimer(clubTableList.RunningTime));
			}
			else
			{
				// RunningTime is taken as a count of seconds; for example "3725" becomes 1 h 2 min
				// 5 s and shows as 01:02:05. double.Parse throws on non-numeric text.
				TimeSpan time = TimeSpan.FromSeconds(double.Parse(clubTableList.RunningTime));
				StartingTime.text = string.Format("{0:D2}:{1:D2}:{2:D2}", time.Hours, time.Minutes, time.Seconds);
			}

            this.CallTime.gameObject.SetActive(true);
            // A call time of exactly "00:00:00" hides the label and icon; any other string is
            // shown as is after "CT : ".
            if(clubTableList.CallTime == "00:00:00")
            {
                this.CallTime.gameObject.SetActive(false);
                CallTimeIcon.SetActive(false);
            }
            else
            {
                this.CallTime.gameObject.SetActive(true);
                this.CallTime.text = "CT : " + clubTableList.CallTime;
                CallTimeIcon.SetActive(true);
            }

            if (clubTableList.AuthorizationToBuyIn)
            {
                AuthToBuyInIcon.SetActive(true);
            }
            else
            {
                AuthToBuyInIcon.SetActive(false);
            }
            this.BootAmount.gameObject.SetActive(true);
            this.BootAmount.text = "Boot : " + clubTableList.BootAmount;

            TableType.transform.parent.gameObject.SetActive(true);
			// Matching ignores case, and any game type other than Royalflush gets the Muflish
			// sprite.
			if (clubTableList.GameType.Equals("Royalflush", StringComparison.OrdinalIgnoreCase))
			{
				TableType.sprite = RoyalflushSprite;
			}
			else
			{
				TableType.sprite = MuflishSprite;
			}

            // A table with any union id, even an empty string, uses the union background; only
            // null gives the club one.
            if(clubTableList.UnionId != null)
            {
                this.gameObject.GetComponent<Image>().sprite = Union_Table_Bg;
            }
            else
            {
                this.gameObject.GetComponent<Image>().sprite = Club_Table_Bg;
            }


        }



    }

    /// <summary>
    /// Counts down from the given seconds, updating the label once a second. The loop stops when
    /// the count reaches zero, so with "3" the label shows 00:00:03, 00:00:02, 00:00:01 and then
    /// stays there. Each call starts its own coroutine.
    /// </summary>
    public IEnumerator StartClubTableTimer(string TimeLine)
    {
        double totalSeconds = double.Parse(TimeLine);
		while (totalSeconds > 0)
		{
			TimeSpan timespan = TimeSpan.FromSeconds(totalSeconds);
			string timeText = string.Format("{0:D2}:{1:D2}:{2:D2}", timespan.Hours, timespan.Minutes, timespan.Seconds);
			StartingTime.text = timeText;

			yield return new WaitForSeconds(1.0f);
			totalSeconds -= 1;
		}
	}

	public void OnClickTable()
	{
		// The tile's mode is read back from its label text, so this must match the string set in
		// SetTableProperties.
		if(TableName.text == "Create table")
		{
			Debug.Log("Create Table in : " + Clubid);
			CreateNewTableDialog.gameObject.SetActive(true);
			CreateNewTableDialog.GetComponent<CreateTableHandler>().InitDefaultValue(Clubid);
		}
		else
		{
			Debug.Log("Clicked to join table " + _ClubTableList.CurrentPlayers);
			// When not connected, the click only starts a connection and nothing is queued, so
			// joining takes another click after connecting.
			if(PhotonNetwork.connectedAndReady)
			{
                ModelGeneric.TableInfo tableInfo = new ModelGeneric.TableInfo();
                tableInfo.LobbyName = "Club_" + _ClubTableList.ClubId;
                tableInfo.ClubId = _ClubTableList.ClubId;
                tableInfo.TableId = _ClubTableList.TableId;
                tableInfo.UnionId = _ClubTableList.UnionId;
                ControllerLobby.instance.GetClubMemberDetails(tableInfo);	
			}
			else
			{
				PhotonManager.Instance.ConnectToServer();
			}
		}
	}
}
