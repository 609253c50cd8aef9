using UnityEngine;

public class HideOnPlatform : MonoBehaviour {
	public bool bWeb;
	public bool bEditor;
	public bool bIOS;
	public bool bAndroid;
	public bool bAmazon;
	
	/// <summary>
	/// Only the Android flag is checked, and only when running on Android. The other platform
	/// flags have no effect here.
	/// </summary>
	void Start () {
		if(bAndroid && Application.platform == RuntimePlatform.Android)
			this.gameObject.SetActive(false);
	}
}
