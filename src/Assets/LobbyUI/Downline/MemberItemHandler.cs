/*
 * Fills one member-list row from a ClubMemberList entry: fixed-label name and id, one figure
 * chosen by the Filter in a rich-text colour tag, the profile picture loaded by a coroutine, and a
 * role badge.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>One row of an agent's member list: name, id, role badge and the value of the chosen filter.</summary>
public class MemberItemHandler : MonoBehaviour
{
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

    public void SetData(ModelGeneric.ClubMemberList data, Filter filterOn)
    {
        txtName.text = "Name :" + data.PlayerName;
        txtUserId.text = "ID :" + data.NewUserId;
        string sFinal = null;
        switch (filterOn)
        {
            case Filter.Rake:
                sFinal = data.Rack.ToString().Colored(Colors.white);
                break;
            case Filter.Winning:
                // Winning sets the sign and colour: 250 shows green "+250", 0 shows green "0", and
                // -40 shows yellow "-40", whose minus comes from ToString.
                if (data.Winning > 0)
                {
                    sFinal = ("+" + data.Winning).Colored(Colors.green);
                }
                else if (data.Winning == 0)
                {
                    sFinal = data.Winning.ToString().Colored(Colors.green);
                }
                else
                {
                    sFinal = data.Winning.ToString().Colored(Colors.yellow);
                }
                break;
            case Filter.Hand:
                sFinal = data.Hands.ToString().Colored(Colors.white);
                break;
            default:
                break;
        }
        txtValue.text = sFinal;
        StartCoroutine(Utility.GetImageFromURL(data.PlayerPicURL, ImgProfile));
        // MEMBER is 4, so only plain members hide the badge; role 3, say, shows the Resources
        // sprite member_type_3.
        if (data.membertype != (int)MemberType.MEMBER)
        {
            ImgMemberType.gameObject.SetActive(true);
            ImgMemberType.sprite = Utility.GetMemberType(data.membertype);
        }
        else
        {
            ImgMemberType.gameObject.SetActive(false);
        }
    }
}
