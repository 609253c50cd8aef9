using UnityEngine;

public class HideOnPlatform : MonoBehaviour {
	public bool bWeb;
	public bool bEditor;
	public bool bIOS;
	public bool bAndroid;
	public bool bAmazon;
	
	/// <summary>
	/// Only the Android flag is checked. The other platform flags have no effect here.
	/// </summary>
	void Start () {
		if(bAndroid)
			this.gameObject.SetActive(false);
	}
}
