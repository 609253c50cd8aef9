/*
 * Downloads a skin image for a player name and puts it on every material in charMats, and puts
 * back the first material's starting texture when the application quits. Clicked uses the name
 * typed in the username label. ClickedRandom first reads a name from a random-player page and, if
 * that skin fails, scrapes one name from a user listing at a random offset. Every path ends in
 * ApplySkin.
 */
using UnityEngine;
using System.Collections;

public class LoadSkin : MonoBehaviour {
	public UILabel username;
	public UILabel errorLabel;
	public Material[] charMats;
	/// <summary>
	/// Taken from charMats[0] at Start, so charMats needs at least one entry; OnApplicationQuit
	/// puts it on every material, not only the first.
	/// </summary>
	private Texture2D oldTexture;
	
	private bool bFirst = true;
	
	void Start() {
		//Cache the old model's texture
		oldTexture = (Texture2D)charMats[0].mainTexture;
	}
	
	void Awake() {
	}
	
	void OnApplicationQuit() {
		//Apply the cached texture
		foreach(Material mat in charMats) {
			mat.mainTexture = oldTexture;
		}
	}
	
	void Clicked() {
		StartCoroutine(GetSkin(username.text));
	}
	
	void ClickedRandom() {
		StartCoroutine(GetSkinRandom());
	}
	
	IEnumerator GetSkin(string name) {
		WWW url = new WWW("http://skins.minecraft.net/MinecraftSkins/" + name + ".png");
		yield return url;
		ApplySkin(name, url);
	}
	
	IEnumerator GetSkinRandom() {
		WWW rndChar = new WWW("http://random-player.example/player/random");
		yield return rndChar;
		
		string randomUsername = string.Empty;
		if(rndChar.text.IndexOf(" - Player: ") >= 0) {
			// The 11 is the length of " - Player: ", so "Title - Player: Name</title>" becomes
			// "Name</title>", and the next step trims the tag.
			randomUsername = rndChar.text.Remove(0, rndChar.text.IndexOf(" - Player: ")+ 11);
			if(randomUsername.IndexOf("</title>") >= 0) {
				randomUsername = randomUsername.Substring(0, randomUsername.IndexOf("</title>"));
			}
		}
		
		WWW url = new WWW("http://skins.minecraft.net/MinecraftSkins/" + randomUsername + ".png");
		yield return url;
		
		//Then if that name did not work, do a random pull from "glizer.net/users"
		if(ApplySkin(randomUsername, url) == false) {
			url = new WWW("http://www.glizer.net/users/index.php?warned=0&search=0&start=" + Random.Range(0, 34000));
			yield return url;
			
			string strData = url.text;
			
			System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
			
			// Runs once, so at most one name is collected, and the random pick below always takes
			// it.
			for(int i = 0; i < 1; ++i) {
				//Find the word that is right before "</a></td><td></td><td>Warned", because
				//that will always be a player's name
				int index = strData.IndexOf("</a></td><td></td><td>Warned");
				int nameStart = index;
				if(index != -1) {
					//Go backwards til we see '>', but not over 200 characters
					for(int j = 0; j < 200; ++j) {
						if(strData[index-j] == '>') {
							// If '>' sits 5 characters before the marker (j = 5), the name starts
							// at index - 4 and is 4 characters long.
							nameStart = index - (j-1);
							break;
						}
					}
					
					if(nameStart != index) {
						names.Add(strData.Substring(nameStart, index - nameStart));
						strData = strData.Substring(index + 30);
					}
				}
			}
			
			if(names.Count > 0) {
				string randomName = names[Random.Range(0, names.Count)];
				url = new WWW("http://skins.minecraft.net/MinecraftSkins/" + randomName + ".png");
				yield return url;
				
				ApplySkin(randomName, url);
			}
		}
	}
	
	/// <summary>
	/// Returns false without touching errorLabel when name is empty; otherwise the label shows the
	/// name even if the download failed.
	/// </summary>
	bool ApplySkin(string name, WWW url) {
		//Apply
		if(!string.IsNullOrEmpty(name)) {
			username.text = name;
		} else {
			return false;
		}
		
		if(string.IsNullOrEmpty(url.error) && url.texture != null) {
			foreach(Material mat in charMats) {
				mat.mainTexture = url.texture;
				// Point filtering keeps the small skin image's pixels sharp when it is stretched
				// over the model.
				mat.mainTexture.filterMode = FilterMode.Point;
			}
			
			errorLabel.gameObject.SetActive(false);
			return true;
		} else {
			errorLabel.gameObject.SetActive(true);
			return false;
		}
	}
}
