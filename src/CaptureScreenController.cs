/*
 * Saves screenshots as PNG files. CreateTexture starts a coroutine that waits for the end of the
 * frame, renders the UI camera into an off-screen render texture and copies the pixels into a
 * Texture2D. It then encodes the pixels, writes the file and runs the optional callback. Instance
 * is a static handle assigned in Awake.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
public class CaptureScreenController : MonoBehaviour {
    public static CaptureScreenController Instance;

	void Awake()
	{
        Instance = this;
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}


	void CaptureByUnity(string mFileName)
	{
		Application.CaptureScreenshot(mFileName, 0);
	}

	IEnumerator CaptureByRect(Rect mRect, string mFileName)
	{
		
		yield return new  WaitForEndOfFrame();
		Texture2D mTexture = new Texture2D((int)mRect.width, (int)mRect.height, TextureFormat.RGB24, false);
		mTexture.ReadPixels(mRect, 0, 0);
		mTexture.Apply();
		byte[] bytes = mTexture.EncodeToPNG();
		Destroy(mTexture);
		File.WriteAllBytes(mFileName, bytes);
	}

    public void CreateTexture(Action callback = null)
    {
        // The capture area is fixed at 480 by 854 pixels from the bottom-left corner, and the file
        // is named from Player.main.lastMovieImage under persistentDataPath. The log line below
        // prints as soon as the coroutine starts, before the file exists.
        StartCoroutine(CaptureByCamera(UIManager.uiCamera,
          new Rect(0, 0, 480, 854), Application.persistentDataPath + "/" + Player.main.lastMovieImage + ".png", callback
          ));
        print("已经截图");
    }

	IEnumerator CaptureByCamera(Camera mCamera, Rect mRect, string mFileName,Action callback)
	{
		yield return new  WaitForEndOfFrame(); // 刷新当前帧
		RenderTexture mRender = new RenderTexture((int)mRect.width, (int)mRect.height, 0);
		mCamera.targetTexture = mRender;
		mCamera.Render();
		RenderTexture.active = mRender;
		Texture2D mTexture = new Texture2D((int)mRect.width, (int)mRect.height, TextureFormat.RGB24, false);
        
        mTexture.ReadPixels(mRect, 0, 0);
        mTexture.Apply();

		// The camera target and the active render texture are both cleared before the render
		// texture is destroyed, so the camera draws to the screen again.
		mCamera.targetTexture = null;
		RenderTexture.active = null;
		Destroy(mRender);

        byte[] bytes = mTexture.EncodeToPNG();
        Destroy(mTexture);
        File.WriteAllBytes(mFileName, bytes);
        print(mFileName+"filename");
        print("bytes"+bytes.Length +"");
       
        if (callback!=null)
        {
            callback();
        }
    }
}
