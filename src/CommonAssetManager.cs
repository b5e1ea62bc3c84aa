/*
 * Keeps one persistent holder for shared assets such as the hurt overlay texture; an instance that
 * wakes while another exists destroys itself before registering.
 */
using UnityEngine;

public class CommonAssetManager : MonoBehaviour {
	private static CommonAssetManager _Instance;
	
	public Texture onHurtTextureOverlay;
	
	void Awake()
	{
		if (FindObjectsOfType(typeof(CommonAssetManager)).Length > 1)
		{
			Debug.LogWarning("More than 1 CommonAssetManager. Delete. Return.");
			DestroyImmediate(gameObject);
			return;
		}
		
		_Instance = this;
		DontDestroyOnLoad(gameObject);
	}
	
	public static CommonAssetManager GetInstance()
	{
		return _Instance;
	}
}
