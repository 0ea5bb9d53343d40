using UnityEngine;

/// <summary>
/// Opens pages of the Android store.
/// </summary>
public static class AndroidStoreFacade
{
	/// <summary>
	/// Opens the store at url (a "market://" address), the More Games fallback.
	/// </summary>
	static public void OpenAndroidStore(string url)
	{
		Application.OpenURL(url);
	}
}
