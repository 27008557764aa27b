/*
 * Fills one row of an agent's member list. SetData writes the name and ID labels and picks one
 * stat to show based on the active Filter. It also starts a coroutine that loads the profile
 * picture into ImgProfile, and shows a member-type badge for anyone whose type is not MEMBER.
 */
using UnityEngine;
using UnityEngine.UI;
using Requests;
using SimpleJSON;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class AgentCurrentMemberHandler : MonoBehaviour
{
    [Header("Buttons")]
    [SerializeField]
    Text txtName;
    [SerializeField]
    Text txtUserId;
    [SerializeField]
    Text txtValue;
    [SerializeField]
    Image ImgMemberType;
    [SerializeField]
    Image ImgProfile;

    public bool IsSelected;

    public ModelGeneric.ClubMember memberData;

    public void SetData(ModelGeneric.ClubAgentMember data, Filter filterOn)
    {
        txtName.text = "Name :" + data.PlayerName;
        txtUserId.text = "ID :" + data.NewUserId;
        string sFinal = null;
        switch (filterOn)
        {
            case Filter.Rake:
                sFinal = data.Rack.Colored(Colors.white);
                break;
            case Filter.Winning:
                // Winning must parse as a long, or long.Parse throws. For example, "250" gives
                // "+250" in green, "0" is green with no sign, and "-40" is yellow.
                if (long.Parse(data.Winning) > 0)
                {
                    sFinal = "+" + data.Winning.Colored(Colors.green);
                }
                else if (long.Parse(data.Winning) == 0)
                {
                    sFinal = data.Winning.Colored(Colors.green);
                }
                else
                {
                    sFinal = data.Winning.Colored(Colors.yellow);
                }
                break;
            case Filter.Hand:
                sFinal = data.Hands.Colored(Colors.white);
                break;
            // Any other filter leaves sFinal null, so the value label is given null text.
            default:
                break;
        }
        txtValue.text = sFinal;
        StartCoroutine(Utility.GetImageFromURL(data.PlayerPicURL, ImgProfile));
        if (data.MemberType != (int)MemberType.MEMBER)
        {
            ImgMemberType.gameObject.SetActive(true);
            ImgMemberType.sprite = Utility.GetMemberType(data.MemberType);
        }
        else
        {
            ImgMemberType.gameObject.SetActive(false);
        }
    }
}
