/*
 * A list row that shows one club member's name, ID, profile picture and member-type badge, and
 * lets the user tick that member with a toggle. SetData fills the view and copies the user ID and
 * membership flag into memberData. After Start, each toggle change writes its state to both
 * IsSelected and memberData.IsMember, so the ticked state can be read back from memberData.
 */
using UnityEngine;
using UnityEngine.UI;

public class AgentMemberItemHandler : MonoBehaviour {

    [Header("Buttons")]
    [SerializeField] private Text txtName;
    [SerializeField] private Text txtUserId;
    [SerializeField] private Image ImgMemberType;
    [SerializeField] private Image ImgProfile;

    [SerializeField] private Toggle BtnSelect;
    public bool IsSelected;
    public ModelGeneric.ClubMember memberData;

    void Start () {
        BtnSelect.onValueChanged.AddListener((a) => {
            IsSelected = BtnSelect.isOn ? true : false;
             memberData.IsMember = IsSelected;
        });
      }
    
     public void SetData(ModelGeneric.ClubAgentMember data) {
      memberData.UserId = data.UserId;
      memberData.IsMember = data.IsMember;
      BtnSelect.isOn = data.IsMember;
      txtName.text = "Name :" + data.PlayerName;
      txtUserId.text ="ID :" +  data.NewUserId;
      StartCoroutine(Utility.GetImageFromURL(data.PlayerPicURL, ImgProfile));
      // The badge object is shown only for types other than MEMBER and is hidden otherwise, so the
      // row reflects the current data's type.
      if(data.MemberType != (int)MemberType.MEMBER){
        ImgMemberType.gameObject.SetActive(true);
      ImgMemberType.sprite = Utility.GetMemberType(data.MemberType);
      }
      else
      {
        ImgMemberType.gameObject.SetActive(false);
      }
     }
}
