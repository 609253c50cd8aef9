/*
 * Saves PNG screenshots at several resolutions when a key is pressed. Awake keeps one instance
 * alive across scene loads and can swap the width and height of each entry. For each resolution,
 * the coroutine pauses time and sends every camera to a temporary render texture. It reads that
 * texture back through Camera.main and writes the file. Finally it restores each camera's recorded
 * aspect and target texture from three index-aligned lists, then resets the time scale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class HiResScreenShots : MonoBehaviour
{
	/// <summary>
	/// The first object to wake is stored here, and any later copy destroys itself.
	/// </summary>
	private static GameObject inst = null;

	public bool bFlipResolutions;
	public KeyCode shotKey = KeyCode.Tab;

	public Vector2[] resolutions = new Vector2[]{
new Vector2(640, 960),
new Vector2(640, 1136),
new Vector2(768, 1024),
new Vector2(750, 1334),
new Vector2(1242, 2208),
};

	List<float> _oldAspect = new List<float>();
	List<RenderTexture> _oldRT = new List<RenderTexture>();
	List<Camera> _cams = new List<Camera>();

	public static  string ScreenShotName(int width, int height)
	{
		// Example: 640 by 960 gives screen_640x960_ followed by the local time to the second,
		// inside a folder created on demand.
		string strPath = Application.dataPath + "/screenshots";
		System.IO.Directory.CreateDirectory(strPath);
		return string.Format("{0}/screen_{1}x{2}_{3}.png",
		                     strPath,
		                     width, height, 
		                     System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
	}

	void Awake()
	{
		if (inst == null) {
			inst = gameObject;
			DontDestroyOnLoad(gameObject);
		} else {
			Destroy(gameObject);
		}

		// Example: with the flag set, (640, 960) becomes (960, 640), turning each shot landscape.
		if (bFlipResolutions) {
			for(int i=0;i<resolutions.Length;i++)
			{
				float temp = resolutions[i].x;
				resolutions[i].x = resolutions[i].y;
				resolutions[i].y = temp;
			}
		}
	}

	void LateUpdate()
	{
		if (Input.GetKeyDown(shotKey)) {
			TakeSS();
		}
	}


	void TakeSS()
	{

		StartCoroutine(ITakeShot());
    
	}

	IEnumerator ITakeShot()
	{
		float _oldTimescale = Time.timeScale;
		Time.timeScale = 0;
		_oldAspect.Clear();
		_oldRT.Clear();
		_cams.Clear();
		foreach(Camera c in Camera.allCameras)
		{
			_oldAspect.Add(c.aspect);
			_oldRT.Add(c.targetTexture);
			_cams.Add(c);
		}
		for(int shotIndex=0;shotIndex<resolutions.Length;++shotIndex)
		{
			yield return new WaitForEndOfFrame();
			Vector2 res = resolutions[shotIndex];
			RenderTexture rt = RenderTexture.GetTemporary((int)res.x, (int)res.y, 24);
			foreach(Camera c in Camera.allCameras)
			{
				// Aspect comes from the target size, so 750 by 1334 gives about 0.562.
				c.aspect = res.x / res.y;
				c.targetTexture = rt;
			}

			// Two frame waits let the cameras render into rt before its pixels are read.
			yield return new WaitForEndOfFrame();
			yield return new WaitForEndOfFrame();

			RenderTexture oldActive = RenderTexture.active;

			RenderTexture dest = Camera.main.targetTexture;

			// ReadPixels copies from the active render texture, so dest is made active here and
			// the previous one is restored afterwards.
			RenderTexture.active = dest;
			Texture2D screenShot = new Texture2D(dest.width, dest.height, TextureFormat.RGB24, false); //create new texture
			screenShot.ReadPixels (new Rect(0, 0, dest.width, dest.height), 0, 0); //read from old rendertexture to new texture

			byte[] bytes = screenShot.EncodeToPNG();
			string filename = ScreenShotName(dest.width, dest.height);

			System.IO.File.WriteAllBytes(filename, bytes);
			Destroy(screenShot);

			RenderTexture.active = oldActive;

			rt.DiscardContents();
			RenderTexture.ReleaseTemporary(rt);
		}
		// Restoring by index works because all three lists were filled in the same camera order.
		for(int i=0;i<_cams.Count;++i)
		{
			Camera c = _cams[i];
			c.aspect = _oldAspect[i];
			c.targetTexture = _oldRT[i];
		} 
		_oldAspect.Clear();
		_oldRT.Clear();
		_cams.Clear();	

		Time.timeScale = _oldTimescale;
	}

}
