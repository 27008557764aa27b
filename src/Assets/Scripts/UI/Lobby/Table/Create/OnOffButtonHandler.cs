using UnityEngine;
using UnityEngine.UI;

/// <summary>An on/off switch made of a Button: each press flips it and shows the on or off sprite.</summary>
public class OnOffButtonHandler : MonoBehaviour
{
    [SerializeField] Sprite OnSprite;
    [SerializeField] Sprite OffSprite;

    public bool IsOn { get; private set; }

    void OnEnable()
    {
        GetComponent<Button>().onClick.AddListener(OnClickButton);
    }

    void OnDisable()
    {
        GetComponent<Button>().onClick.RemoveListener(OnClickButton);
    }

    void OnClickButton()
    {
        SetButtonOnOff(!IsOn);
    }

    public void SetButtonOnOff(bool isOn)
    {
        IsOn = isOn;
        GetComponent<Image>().sprite = isOn ? OnSprite : OffSprite;
    }
}
