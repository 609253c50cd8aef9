/*
 * Offers gold for watching an incentive video ad. Each frame the offer object is shown only while
 * a video is available, and a click or an alert answered Yes plays the video, whose finish
 * callback pays the gold.
 */
using UnityEngine;

public class FreeGold : MonoBehaviour 
{
	public GameObject objToEnableDisable;
	public int nDefaultGold = 800;
	bool bEnabled;

	void Start ()
	{
		EtceteraAndroidManager.alertButtonClickedEvent += AlertClicked;
	}
	
	void OnDestroy()
	{
		EtceteraAndroidManager.alertButtonClickedEvent -= AlertClicked;
	}
	
	void OnVideoFinished(string key)
	{
		int nCash = nDefaultGold;
		// TryParse leaves 0 on failure, so a key that is not an integer pays nDefaultGold, while a
		// key of 300 pays 300.
		if (!int.TryParse(key, out nCash)) nCash = nDefaultGold;
		UpdateCash.AddCash(nCash);
		EtceteraAndroid.showToast("You gained " + nCash + " Gold for viewing this video.", false);
	}
	
	void Clicked()
	{
		AdsManager.ShowVideoAdIncentive(OnVideoFinished);
	}

	void Update()
	{
		if (AdsManager.VideoIncentiveAvailable())
		{
			// The toast appears only on the frame the offer goes from hidden to shown.
			if (!objToEnableDisable.activeSelf)EtceteraAndroid.showToast("Video available!", false);
			objToEnableDisable.SetActive(true);
			bEnabled = true;
		}
		else
		{
			objToEnableDisable.SetActive(false);
			bEnabled = false;
		}
	}
	
	public void AlertClicked( string value )
	{
		print("alert clicked: " + value);
		if (value == "Yes")
		{
			AdsManager.ShowVideoAdIncentive(OnVideoFinished);
			print("clicked yes");
		}
	}
}
