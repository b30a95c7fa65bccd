using UnityEngine;

public static class GameObjectExtension {
	/// <summary>
	/// Destroys the GameObject's component of type T, if it has one.
	/// </summary>
	public static void RemoveComponent<T>(this GameObject go) where T : Component {
		T comp = go.GetComponent<T>();
		if (comp != null)
			Object.Destroy(comp);
	}
}
