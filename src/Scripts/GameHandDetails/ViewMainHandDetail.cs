/*
 * Fills a hand-history row from a GameHandDetail: the round number, a table ID label ("Unknown"
 * when TableName is null), card sprites for visible hands, and then the player name and score.
 */
using BestHTTP;

using Pathfinding.Serialization.JsonFx;

using UnityEngine;
using UnityEngine.UI;
using Colors = ColoredLogs.Colors;

public class ViewMainHandDetail : MonoBehaviour
{
    public Text TextTotalHandsCount;
    public Text TextTableDetails;
    public Image[] ImgCards;
    public Text TextPlayerName;
    public Text TextPlayerPoints;

    void Start()
    {
    }

    public void SetGameHandDetail(ModelTeenPattiTable.GameHandDetail gameHand)
    {
        TextTotalHandsCount.text = gameHand.GameRound.ToString();
        if (gameHand.TableName != null)
        {
            TextTableDetails.text = "(ID: " + gameHand.TableName + ")";
        }
        else
        {
            TextTableDetails.text = "(ID: Unknown)";
        }
        if (gameHand.IsVisible == true)
        {
            // Each comma-separated code maps by position to ImgCards[i] and loads the Resources
            // sprite at Constant.PATHCARDS plus the code; hidden hands leave the existing sprites
            // untouched.
            string[] str = gameHand.Cards.Split(char.Parse(","));

            for (int i = 0; i < str.Length; i++)
            {
                string path = Constant.PATHCARDS + str[i].ToString();
                ImgCards[i].sprite = Resources.Load<Sprite>(path);
            }
        }
        TextPlayerName.text = gameHand.Name;
        TextPlayerPoints.text = gameHand.Score.ToString();
    }
}
