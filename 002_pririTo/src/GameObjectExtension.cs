/*
 * Destroys a T component found on the object; an object without one is left alone.
 */
using UnityEngine;

public static class GameObjectExtension {
	public static void RemoveComponent<T>(this GameObject go) where T : Component {
		T comp = go.GetComponent<T>();
		if (comp != null)
			Object.Destroy(comp);
	}
}
