/*
 * Generic MonoBehaviour singleton base. On first access the instance getter looks for an existing
 * T in the scene, then tries the Resources prefab managers/<full type name>, then adds T to a new
 * GameObject, and finally calls Init.
 */
using UnityEngine;

namespace pririTo
{
	public abstract class Singleton<T> : MonoBehaviour where T : Singleton<T>
	{
		protected static T _instance;
		protected bool initialized;

		public static T instance
		{
			get
			{
				if (_instance == null) createInstance();
				return _instance;
			}
		}

		public static void createInstance()
		{
			// typeof(T).ToString() includes the namespace, so the prefab path reads like
			// managers/pririTo.Preferences.
			_instance = (T)FindObjectOfType(typeof(T));

			if (_instance == null)
			{
				//try to load manager from resources
				GameObject prefab = Resources.Load("managers/" + typeof(T).ToString()) as GameObject;

				if (prefab != null)
				{
					GameObject instanceObject = Instantiate(prefab) as GameObject;
					instanceObject.name = typeof(T).ToString();
					_instance = instanceObject.GetComponent<T>();
				}
				else
				{
					GameObject newObject = new GameObject(typeof(T).ToString());
					_instance = newObject.AddComponent<T>();
				}
			}

			// Null here when the prefab has no T component, which leads to the error log below.
			if (_instance)
			{
				_instance.Init();

				if (!Application.isPlaying)
				{
					_instance.gameObject.name += "___CREATED IN EDITOR!";
				}
			}
			else
			{
				Debug.LogError("Singleton creation of " + typeof(T).ToString() + " failed!");
			}
		}

		public virtual void Init()
		{
		}
	}
}
