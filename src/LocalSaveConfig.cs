/*
 * Holds the ES2 settings used by ESXMLSerializer's saves and loads, and the prefix GetSavePath
 * puts before save names.
 */
using UnityEngine;

public static class LocalSaveConfig
{
	static  bool IsEncryptionOn = false;
	static  string EncryptionPW = string.Empty ;
	static  string EncryptionPWSuffix = "ENCRYPTION_PW_SUFFIX_PLACEHOLDER" ;
	
	public static ES2Settings ES2Config = new ES2Settings ();
	static string _FilePathPrefix = string.Empty;

	static LocalSaveConfig ()
	{
		Init ();
	}

	public static void SetEncryptionPW(string prefix)
	{
		// Only stores the password; ES2Config keeps the one copied by the last Init, so call Init
		// after this for it to take effect.
		EncryptionPW = prefix + EncryptionPWSuffix;
	}

	public static string  GetEncryptionPW()
	{
		return EncryptionPW;
	}

	public static void Init ()
	{
		ES2Config.encrypt = IsEncryptionOn;
		ES2Config.encryptionPassword = EncryptionPW;
		// In the editor saves go to PlayerPrefs with names prefixed by persistentDataPath; on
		// devices they go to files named as given.
		if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor) 
		{
			ES2Config.saveLocation = ES2.SaveLocation.PlayerPrefs;
			_FilePathPrefix = Application.persistentDataPath + "/";
		} else 
		{
			ES2Config.saveLocation = ES2.SaveLocation.File;
			_FilePathPrefix = string.Empty;
		}
	}

	public static string GetSavePath (string saveName)
	{
		return _FilePathPrefix + saveName;
	}
}
