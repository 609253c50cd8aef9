/*
 * Hides a GameObject once the pref named after this object is above zero, checking every 1 to 1.5
 * seconds, then removes this component.
 */
using UnityEngine;

public class CheckUnlocked : MonoBehaviour 
{
	public GameObject itemsToHideOnUnlock;
	
	private string inappName;
	
	public string defaultUnlockedName;
	
	// Use this for initialization
	void Start () 
	{
		inappName = gameObject.name;
		
		if(inappName == defaultUnlockedName)
		{
			CryptoPlayerPrefs.SetInt(inappName, 1);
		}
		
		InvokeRepeating("DoUpdate", Random.Range(0f, 0.5f), Random.Range(1f, 1.5f));
	}
	
	void DoUpdate()
	{
		if(CryptoPlayerPrefs.GetInt(inappName) > 0)
		{
			itemsToHideOnUnlock.SetActive(false);
			
			Destroy(this);
		}
	}
	
}
