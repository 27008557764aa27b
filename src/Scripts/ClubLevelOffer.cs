/*
 * Shows one club level offer and sends a purchase request for it. UpdateInfo must run first to
 * store the club id and rating that LevelPurchase reads.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using ModelGeneric;

public class ClubLevelOffer : MonoBehaviour
{
    [SerializeField]
    Image LevelImage;
    [SerializeField]
    Text LevelName;
    [SerializeField]
    Text LevelValidity;
    [SerializeField]
    Text Manager;
    [SerializeField]
    Text Member;
    [SerializeField]
    Text Cost;


    ModelGeneric.ClubRating CR;
    private string Clubid;
    public void UpdateInfo(string clubid , ModelGeneric.ClubRating cR)
    {
        Clubid = clubid;
        this.CR = cR;
        LevelName.text = CR.LevelName;
        LevelValidity.text = CR.LevelVelidityDay.ToString();
        Manager.text = CR.Manager.ToString();
        Member.text = CR.Member.ToString();
        Cost.text = CR.Diamond.ToString();
    }



    void OnEnable()
    {

    }

    private void OnDisable()

    {
        
    }

    public void LevelPurchase()
    {
        // The request is sent only when the profile's Diamond balance covers the offer's cost; the
        // cost is sent as a string together with the rating level.
        if (Preference.GetUserProfile().Diamond >= CR.Diamond)
        {
            Debug.Log("LevelPurchase ");
            ControllerLobby.instance.EnhanceClubLevel(Clubid ,CR.Diamond.ToString() , CR.RatingLevel);
        }
        else
        {
            MessageToast.instance.ShowMessage("You don't have sufficient diamond ");
            Debug.Log("LevelPurchase  but you dont have diamond");
        }

    }


    void updateAmount()
    {
        
    }



}
