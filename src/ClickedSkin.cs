/*
 * Skin shop button that buys or equips a character skin. Equipping destroys every object tagged
 * playerTag and spawns characterToSpawn under the object tagged parentTag. It stores the new
 * transform in resetScript and, if set, sends functionToCall to the new character 0.2 seconds
 * later.
 */
using UnityEngine;

public class ClickedSkin : MonoBehaviour 
{
	public GameObject characterToSpawn;
	
	public int nPrice;
	
	public UILabel priceLabel;
	
	public string playerTag;
	public string functionToCall;
	
	public string positionTag;
	public string parentTag;
	
	public ResetTransformOnClick resetScript;
	
	GameObject delayedFunctionCallObj;
	
	// Use this for initialization
	void Start () 
	{
		// This object is renamed to the character's name, so ownership prefs are keyed by that
		// name.
		name = characterToSpawn.name;
		
		if(CryptoPlayerPrefs.GetInt(gameObject.name) > 0)
		{
			priceLabel.gameObject.SetActive(false);
		}
		
		// The price is read from leading digits only: "250Robot" gives 250. A name with no leading
		// digits leaves TryParse returning 0.
		string str = string.Empty;
		foreach(char c in gameObject.name)
		{
			if (c >= '0' && c <= '9')
			{
				str += c;
			}
			else
			{
				break;
			}
		}
		int.TryParse(str, out nPrice);
		
		//SetPrice
		priceLabel.text = "$" + nPrice;
	}
	
	void Equip()
	{
		Vector3 pos = Vector3.zero;
		Transform tr = null;
		
		GameObject[] objToDestroy = GameObject.FindGameObjectsWithTag(playerTag);
	
		GameObject positionObj = GameObject.FindGameObjectWithTag(positionTag);
		if(positionObj != null)
		{
			pos.z = positionObj.transform.position.z;
		}
		
		GameObject parentObj = GameObject.FindGameObjectWithTag(parentTag);
		if(parentObj != null)
		{
			tr = parentObj.transform;
		}
		
		//Destroy old characters
		foreach(GameObject go in objToDestroy)
		{
			Destroy(go);
		}
	
		GameObject newCharacter = (GameObject)Instantiate(characterToSpawn);
		
		// Recorded before reparenting, so these are the values the prefab copy spawned with.
		resetScript.copyPos = newCharacter.transform.position;
		resetScript.copyRot = newCharacter.transform.rotation;
		resetScript.copyScale = newCharacter.transform.localScale;
		
		newCharacter.transform.parent = tr;
		
		if(string.IsNullOrEmpty(functionToCall) == false)
		{
			delayedFunctionCallObj = newCharacter;
			Invoke("DelayedFunctionCall", 0.2f);
		}
		
		newCharacter.SetActive(true);
	}
	
	void DelayedFunctionCall()
	{
		delayedFunctionCallObj.SendMessage(functionToCall);
	}
	
	bool bClicked;
	
	void Clicked () 
	{
		// Ignores further clicks for 0.2 seconds, until ResetClicked runs.
		if(!bClicked)
		{
			if(CryptoPlayerPrefs.GetInt(gameObject.name) > 0)
			{
				Equip();
				
				
			}
			else
			{
				if(UpdateCash.GetCash() >= nPrice)
				{
					UpdateCash.Purchase(nPrice);
					
					Equip();
					
					CryptoPlayerPrefs.SetInt(gameObject.name, 1);
				}
			}
			
			bClicked = true;
			
			Invoke("ResetClicked", 0.2f);
		}
	}
	
	void ResetClicked()
	{
		bClicked = false;
	}
	
}
