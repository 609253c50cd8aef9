// Stand-in for Prime31's Etcetera Android plugin: logs what the phone would show.
using UnityEngine;

public static class EtceteraAndroid
{
	public static void showToast(string text, bool useShortDuration) { Debug.Log("Toast: " + text); }

	public static void showEmailComposer(string to, string subject, string body, bool isHTML)
	{
		Debug.Log("Email composer: to " + to + ", subject " + subject + ", body " + body);
	}
}

public static class EtceteraAndroidManager
{
	public static event System.Action<string> alertButtonClickedEvent;

	// The host calls this when the user answers a native alert.
	public static void AlertButtonClicked(string button)
	{
		if(alertButtonClickedEvent != null) alertButtonClickedEvent(button);
	}
}
