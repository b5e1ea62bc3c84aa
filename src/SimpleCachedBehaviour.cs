/*
 * Caches this component's Transform and GameObject on first access so later reads skip Unity's
 * property lookups.
 */
using UnityEngine;

public class SimpleCachedBehaviour : MonoBehaviour {
	
	// Cache components for faster access
	private Transform _cachedTransform;
	private GameObject _cachedGameObject;

	public Transform cachedTransform  
	{
		get
		{
			// Unity's overloaded null test also treats a destroyed object as null, which triggers
			// a fresh lookup.
			if (_cachedTransform == null)
			{
				_cachedTransform = transform;
			}
			return _cachedTransform;
		}
	}
	
	public GameObject cachedGameObject  
	{
		get
		{
			if (_cachedGameObject == null)
			{
				_cachedGameObject = gameObject;
			}
			return _cachedGameObject;
		}
	}
}
