/*
 * Extension methods that return the component of type T already on a game object, adding one only
 * when none is found; the Transform and Component overloads forward to the GameObject version.
 */
using UnityEngine;

public static class MethodExtension {

	//=============================================================================
	public static T GetOrAddComponent<T>( this GameObject go ) where T : Component
	{
		T component = go.GetComponent<T>();
		if( null == component ) {
			component = go.AddComponent<T>();
		}

		return component;
	}

	//=============================================================================
	public static T GetOrAddComponent<T>( this Transform transform ) where T : Component
	{
		return GetOrAddComponent<T>( transform.gameObject );
	}

	//=============================================================================
	public static T GetOrAddComponent<T>( this Component component ) where T : Component
	{
		return GetOrAddComponent<T>( component.gameObject );
	}
}
