/*
 * Holds per-build app settings on a scene object that persists across scene loads. Unity fills the
 * public AppConfig array from the inspector, Awake indexes it by bundleID, and the static
 * accessors read from the one registered controller. Every static method goes through _Instance,
 * so they work only after Awake has run.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public enum Platform
{
	IOS,
	Android
}
	
[System.Serializable]
public class AppConfig
{
	public string bundleID;
	public string version;
	public string munerisAppKey;
	
	public Platform platform;
	public string productSKUPrefix;
	public string privacyPolicyLink;
	public string marketURL;
	
	public string facebookID;		
	public string facebookNamespace;		
	public string facebookSecret;		
	public string facebookPageLink;	
	public string facebookPostName;	
	public string facebookPostLinkToImage;	
	public string facebookPostPicPath;	
	
		
	public string itunesID;
	public string itunesURL;
	public string reviewURL;

	public string appTitleID;	
	public string premiumPointNameID;	
	public string reviewAppTitle;	
	public string reviewAppDesc;	
	public string quitAppTitle;		
	public string quitAppDesc1;		
	public string quitAppDesc2;	
	public string quitAppConfirmText;
	public string quitAppCancelText;		
	
	public string googleGameServicesID;	

}

public class AppConfigController : MonoBehaviour 
{	
	private static AppConfigController _Instance;
	
	/// <summary>
	/// Keyed by bundleID; filled once in Awake and read by GetCurrentAppConfig.
	/// </summary>
	private Dictionary<string, AppConfig>  _platformSettings = new Dictionary<string, AppConfig>() ;
		
	public bool isDebug = false;	
	public string currentBundleID;
	public AppConfig[] appConfigs;
	public bool isTV = false;
	public bool needConnection = true;

	void Awake ()
	{		
		DontDestroyOnLoad (gameObject);
		for (int i = 0; i < appConfigs.Length; i++) 
		{
			// Dictionary.Add throws on a repeated bundleID, so each entry in appConfigs needs a
			// distinct one.
			_platformSettings.Add(appConfigs[i].bundleID, appConfigs[i]);
		}
		// Any controller that wakes later replaces this reference.
		_Instance = this;		
	}
	
	public static AppConfig GetCurrentAppConfig()
	{
		// Throws KeyNotFoundException when currentBundleID matches no configured bundleID.
		return _Instance._platformSettings[_Instance.currentBundleID];
	}

    public static bool isDebugBuild()
    {
        return _Instance.isDebug;
    }

    public static bool needConnectToServer()
    {
        return _Instance.needConnection;
    }
	
	public static AppConfigController GetInstance()
	{
		return _Instance;
	}
}
