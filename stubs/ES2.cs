// Small working replacement for the Easy Save 2 plug-in, with only what the scripts in src/ call.
// File saves write and read the text in a real file; PlayerPrefs saves keep it in memory for the
// run. The encryption settings are only held, as the scripts never turn encryption on.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class ES2Settings
{
	public bool encrypt;
	public string encryptionPassword;
	public ES2.SaveLocation saveLocation;
}

public static class ES2
{
	public enum SaveLocation
	{
		File,
		PlayerPrefs
	}

	static Dictionary<string, string> _PlayerPrefs = new Dictionary<string, string>();

	// A relative path lies under the persistent data path; a full one stays as it is.
	static string GetFilePath(string path)
	{
		return Path.Combine(Application.persistentDataPath, path);
	}

	public static void Save(string data, string path, ES2Settings settings)
	{
		if (settings.saveLocation == SaveLocation.PlayerPrefs)
		{
			_PlayerPrefs[path] = data;
			return;
		}
		string filePath = GetFilePath(path);
		Directory.CreateDirectory(Path.GetDirectoryName(filePath));
		File.WriteAllText(filePath, data);
	}

	public static bool Exists(string path, ES2Settings settings)
	{
		if (settings.saveLocation == SaveLocation.PlayerPrefs)
		{
			return _PlayerPrefs.ContainsKey(path);
		}
		return File.Exists(GetFilePath(path));
	}

	public static T Load<T>(string path, ES2Settings settings)
	{
		if (settings.saveLocation == SaveLocation.PlayerPrefs)
		{
			return (T)(object)_PlayerPrefs[path];
		}
		return (T)(object)File.ReadAllText(GetFilePath(path));
	}
}
