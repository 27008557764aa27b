/*
 * Fills one player row of a club list from PlayerList strings, loading the picture asynchronously
 * and colouring the winnings by their sign.
 */
using ModelGeneric;
using UnityEngine;
using UnityEngine.UI;

public class ViewPlayerDetail : MonoBehaviour
{
    public string ClubId;
    public Text PlayerName;
    public Image PlayerPic;
    public Text UserId;
    public Text Rack;
    public Text Winning;
    public Text Hands;
    public Text BuyIn;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void SetPlayerListData(PlayerList playerList)
    {
        PlayerName.text = playerList.PlayerName;
        UserId.text ="ID: "+ playerList.UserId;
        StartCoroutine(Utility.GetImageFromURL(playerList.PlayerPicURL, PlayerPic));
        Rack.text = playerList.Rack;

        // int.Parse throws if Winning is not a whole number, for example a decimal.
        if(int.Parse(playerList.Winning)<0)
        {
            Winning.color = Color.red;
            Winning.text = playerList.Winning;
        }
        else
        {
            Winning.color = Color.green;
            Winning.text = "+"+playerList.Winning;
        }
        
        Hands.text = playerList.Hands;
        // BuyIn is read as a double and rounded to the nearest whole number, with ties to even, so
        // "250.75" shows 251; a negative value throws.
        BuyIn.text=System.Convert.ToUInt32(System.Convert.ToDouble(playerList.BuyIn)).ToString();
    }
}
