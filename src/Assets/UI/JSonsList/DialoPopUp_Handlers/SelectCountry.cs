/*
 * Builds the country picker. On enable it hides the template row, subscribes to
 * ControllerLobby.CountryList and requests the country data. Each answer rebuilds the rows from
 * the template, and the flags load asynchronously. Picking a row sends the country id through
 * UpdateCountry, saves the id, name and flag into the stored profile, raises SetCountryEvent and
 * closes the picker. The subscription lasts only while the picker is enabled, so an answer that
 * arrives after closing is not shown here.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The country list: picking a country saves it on the profile and tells the profile views.</summary>
public class SelectCountry : MonoBehaviour
{
    public delegate void SetCountryDelegate(Image flag, string countryName);
    public static event SetCountryDelegate SetCountryEvent;

    [SerializeField] GameObject CountryItem;
    [SerializeField] Transform CountryItemParent;
    [SerializeField] Button BtnClose;

    List<GameObject> CountryItems = new List<GameObject>();

    void OnEnable()
    {
        // The template stays inactive and is only cloned. Each clone is activated on its own in
        // OnGetCountryList.
        CountryItem.SetActive(false);
        BtnClose.onClick.AddListener(OnClickClose);
        ControllerLobby.instance.CountryList += OnGetCountryList;
        ControllerLobby.instance.GetCountryData(0);
    }

    void OnDisable()
    {
        BtnClose.onClick.RemoveListener(OnClickClose);
        ControllerLobby.instance.CountryList -= OnGetCountryList;
    }

    void OnGetCountryList(ModelGeneric.CountryList[] countries)
    {
        // Old rows are destroyed first, so a second answer, for example after reopening, replaces
        // the list instead of appending to it.
        foreach (GameObject item in CountryItems)
        {
            Destroy(item);
        }
        CountryItems.Clear();

        foreach (ModelGeneric.CountryList country in countries)
        {
            GameObject go = Instantiate(CountryItem, CountryItemParent, false);
            go.SetActive(true);
            Image flag = go.transform.GetChild(0).GetComponent<Image>();
            go.transform.GetChild(1).GetComponent<Text>().text = country.CountryName;
            StartCoroutine(Utility.GetImageFromURL(country.CountryFlag, flag));
            // The lambda captures this iteration's country and flag, so each row reports its own
            // country when clicked.
            go.GetComponent<Button>().onClick.AddListener(() => OnSelectCountry(country, flag));
            CountryItems.Add(go);
        }
    }

    void OnSelectCountry(ModelGeneric.CountryList country, Image flag)
    {
        Debug.Log(("Selected Country ::: ").Colored(Colors.red) + country.CountryName);
        ControllerLobby.instance.UpdateCountry(country.CountryId);

        ModelGeneric.UserProfileModel profile = Preference.GetUserProfile();
        // The profile holds the id as a string, whereas UpdateCountry above receives it as it
        // comes from the list.
        profile.CountryId = country.CountryId.ToString();
        profile.CountryName = country.CountryName;
        profile.CountryFlag = country.CountryFlag;
        Preference.SetUserProfile(profile);

        if (SetCountryEvent != null)
        {
            // Subscribers get this row's own Image component, not a copy of the flag picture.
            SetCountryEvent(flag, country.CountryName);
        }
        gameObject.SetActive(false);
    }

    void OnClickClose()
    {
        gameObject.SetActive(false);
    }
}
