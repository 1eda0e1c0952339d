// Stand-in for the screenshot plug-in: saves the screen as a PNG into an album folder under the
// app's data folder. The renderer is a stand-in, so the picture is blank.
using System;
using System.Collections;
using System.IO;
using BigGustave;
using UnityEngine;

public static class ScreenshotManager
{
	public static IEnumerator Save(string fileName, string albumName, bool callback)
	{
		yield return new WaitForEndOfFrame();
		var folder = Path.Combine(Application.persistentDataPath, albumName);
		Directory.CreateDirectory(folder);
		var path = Path.Combine(folder, fileName + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + ".png");
		File.WriteAllBytes(path, PngBuilder.Create(Screen.width, Screen.height, false).Save(null));
		Engine.Say("[file] screenshot saved to " + path);
	}
}
