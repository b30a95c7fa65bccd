// Stand-in for the Google Play APK-expansion downloader plug-in: this machine has no Android external storage,
// so there is no expansion path and FetchOBB has no download activity to start. GetMainOBBPath gives a main
// OBB file found in the folder it is given, or null.
using System.IO;

public static class GooglePlayDownloader
{
	public static string GetExpansionFilePath() { return null; }

	public static string GetMainOBBPath(string expansionFilePath)
	{
		if (expansionFilePath == null || !Directory.Exists(expansionFilePath))
			return null;
		string[] files = Directory.GetFiles(expansionFilePath, "main.*.obb");
		return files.Length > 0 ? files[0] : null;
	}

	public static void FetchOBB() { }
}
