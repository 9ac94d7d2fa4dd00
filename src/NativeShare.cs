/*
 * Captures the scene into an offscreen render texture and shares it as a PNG through an Android
 * send intent. One lazily created instance holds a render texture and a readable texture, both
 * sized from Constants; Init must run before the capture methods, which use them. DoScreenshot
 * renders cameras into the render texture, PrepareScreenshotTexture copies that into the readable
 * texture, and ShareScreenshotWithText chains the two, writes the file and calls Share to open a
 * chooser.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

public class NativeShare {

	private static NativeShare g_instance;
	private Texture2D screenshotTexture;
	private RenderTexture renderTexture;
	private bool screenshotDone;

	public NativeShare() {
	}

	/// <summary>
	/// Creates the instance on the first call; later calls return that same object.
	/// </summary>
	public static NativeShare GetInstance() {

		if (g_instance == null) {
			g_instance = new NativeShare ();
		}

		return g_instance;
	}

	public Texture2D GetScreenshotTexture() {
		return screenshotTexture;
	}

	public void Init () {
		// RGB24 has no alpha channel, so the saved PNG is opaque; its size matches the render
		// texture so ReadPixels fills it exactly.
		screenshotTexture = new Texture2D (Constants.SHARE_IMAGE_WIDTH, Constants.SHARE_IMAGE_HEIGHT, TextureFormat.RGB24, false);
		renderTexture = new RenderTexture(Constants.SHARE_IMAGE_WIDTH, Constants.SHARE_IMAGE_HEIGHT, 24, RenderTextureFormat.ARGB32);
		renderTexture.filterMode = FilterMode.Bilinear;
		renderTexture.antiAliasing = 4;
		renderTexture.autoGenerateMips = false;
	}

	public void DoScreenshot(List<Camera> cameras_to_exclude) {
		
		// Every camera not excluded draws into the same texture in allCameras order, so later
		// cameras draw over earlier ones as their clear flags allow.
		for (int i = 0; i < Camera.allCameras.Length; ++i) {
			
			Camera camera = Camera.allCameras [i];
			if (cameras_to_exclude.Contains(camera)) {
				continue;
			}
			camera.targetTexture = renderTexture;
			camera.Render ();
			// Clearing targetTexture sends the camera back to drawing on screen.
			camera.targetTexture = null;

		}
		// Lets ShareScreenshotWithText reuse this capture instead of rendering again.
		screenshotDone = true;
	}

	public void PrepareScreenshotTexture() {
		// ReadPixels reads from whichever render texture is active, so it is set first and cleared
		// afterwards.
		RenderTexture.active = renderTexture;
		screenshotTexture.ReadPixels (new Rect (0, 0, renderTexture.width, renderTexture.height), 0, 0, false);
		// Apply uploads the read pixels to the GPU; false skips updating mipmaps, which this
		// texture does not have.
		screenshotTexture.Apply (false);
		RenderTexture.active = null;
	}

	public void ShareScreenshotWithText(string text) {

		try {

			// With no earlier capture, every camera is rendered, since the exclusion list is
			// empty.
			if (!screenshotDone) {
				DoScreenshot (new List<Camera> ());
			}
			PrepareScreenshotTexture ();
		
			string image_path = Application.persistentDataPath  + "/perfect_tower_screenshot.png";
			File.WriteAllBytes (image_path, screenshotTexture.EncodeToPNG ());
			Share (text, image_path, string.Empty, "Perfect Tower");

		} catch(Exception e) {
			// Failures are only logged, so callers get no error back.
			Debug.Log ("Share error: " + e);
		}
	}

	public void Share(string share_text, string image_path, string url, string subject="") {

		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

		AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
		AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + image_path);
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
		intentObject.Call<AndroidJavaObject>("setType", "image/png");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), share_text);

		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		// The chooser wraps the intent with subject as its title, letting the user pick the app
		// that receives it.
		AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, subject);

		currentActivity.Call ("startActivity", jChooser);

	}

}
