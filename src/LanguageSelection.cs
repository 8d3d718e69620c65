using UnityEngine;

/// <summary>
/// Changes the active localization language when the selection changes.
/// </summary>

[RequireComponent(typeof(UIPopupList))]
[AddComponentMenu("NGUI/Interaction/Language Selection")]
public class LanguageSelection : MonoBehaviour
{
	private UIPopupList mList;

	void Start ()
	{
		mList = GetComponent<UIPopupList>();

		if (Localization.knownLanguages != null)
		{
			// Replaces any preset items with the known languages, then selects the current one.
			mList.items.Clear();

			for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
				mList.items.Add(Localization.knownLanguages[i]);

			mList.value = Localization.language;
		}

		// Registered even when no languages are known.
		EventDelegate.Add(mList.onChange, OnChange);
	}

	/// <summary>
	/// Language selection has changed -- update the localization.
	/// </summary>
	void OnChange () { Localization.language = UIPopupList.current.value; }
}
