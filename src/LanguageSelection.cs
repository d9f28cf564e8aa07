using UnityEngine;

/// <summary>
/// Script used along with a UIPopupList to update it at startup with a list of languages.
/// </summary>

[RequireComponent(typeof(UIPopupList))]
[AddComponentMenu("NGUI/Interaction/Language Selection")]
public class LanguageSelection : MonoBehaviour
{
    UIPopupList mList;

    void Awake ()
    {
        mList = GetComponent<UIPopupList>();
        // Filled in Awake so the list has items before any Start reads it.
        Refresh();
	}

    void Start()
    {
        EventDelegate.Add(mList.onChange, delegate()
        {
            // UIPopupList.current is the list that raised the change.
            Localization.language = UIPopupList.current.value;
        });
    }

    /// <summary>
    /// Refresh the list of choices.
    /// </summary>

    public void Refresh()
    {
        // With no known languages the old items stay.
        if (mList != null && Localization.knownLanguages != null)
        {
            mList.Clear();
            for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
                mList.items.Add(Localization.knownLanguages[i]);
            // Shows the language already in use as selected.
            mList.value = Localization.language;
        }
    }
}
