using UnityEngine;
using System;
using pririTo;

namespace pririTo
{
	/// <summary>
	/// Singleton holding project settings edited in the inspector, grouped into nested serializable
	/// classes for platforms, store links, audio, prefabs, resource paths, text names, managers,
	/// development flags, timing and crypto. Each group keeps private serialized fields behind
	/// getters, so other code can read them but not change them; eventTrackerActive is the one
	/// setting with a setter. Init only sets the initialized flag, and singletonTypes is a static
	/// list of type names kept beside the settings.
	/// </summary>
	public class Preferences : Singleton<Preferences>
	{
		/// <summary>
		/// Static, so Unity does not serialize it: it never appears in the inspector and stays
		/// false until code sets it.
		/// </summary>
		public static bool resetCloudData = false;

		//######## iOS ########
		[Serializable]
		public class iOS
		{
			/// <summary>
			/// SerializeField lets the inspector edit the private field, while the property gives
			/// other code read-only access.
			/// </summary>
			[SerializeField]
			private string _appleId;
			public string appleId { get { return _appleId; } }

			[SerializeField]
			private int _appVersion;
			public int appVersion { get { return _appVersion; } }
		}

		public iOS ios = new iOS();
		
		//######## Android ########
		[Serializable]
		public class Android
		{
			[SerializeField]
			private int _appVersion;
			public int appVersion { get { return _appVersion; } }
		}
		
		public Android android = new Android();

		//######## Links ########
		[Serializable]
		public class Links
		{
			[SerializeField]
			private string _appRedirectLink;
			public string appRedirectLink { get { return _appRedirectLink; } }
			[SerializeField]
			private string _appStoreLink;
			public string appStoreLink { get { return _appStoreLink; } }
			[SerializeField]
			private string _playStoreLink;
			public string playStoreLink { get { return _playStoreLink; } }
		}
		
		public Links links = new Links();
		
		//######## Audio ########
		[Serializable]
		public class Audio
		{
			[SerializeField]
			private AudioClip _buttonSound;
			public AudioClip buttonSound { get { return _buttonSound; } }
		}
		
		public Audio audio = new Audio();

		//######## Prefabs ########
		[Serializable]
		public class Prefabs
		{
			[SerializeField]
			private GameObject _notificationType;
			public GameObject notificationType { get { return _notificationType; } }
		}
		
		public Prefabs prefabs = new Prefabs();

		//######## ResourcesPaths ########
		[Serializable]
		public class ResourcesPath
		{
			/// <summary>
			/// Initializers such as this supply the value for a newly added component; a value
			/// saved in the inspector overrides it.
			/// </summary>
			[SerializeField]
			private string _imagePath = "images";
			public string imagePath { get { return _imagePath; } }
		}
		
		public ResourcesPath resourcesPath = new ResourcesPath();

		//######## Strings ########
		[Serializable]
		public class Strings
		{
			[SerializeField]
			private string _textCategory = "dbox";
			public string textCategory { get { return _textCategory; } }

			[SerializeField]
			private string _localNotificationTextCategory = "localNoti";
			public string localNotificationTextCategory { get { return _localNotificationTextCategory; } }

			[SerializeField]
			private string _mainTextName = "text";
			public string mainTextName { get { return _mainTextName; } }

			[SerializeField]
			private string _mainImageName = "image";
			public string mainImageName { get { return _mainImageName; } }

			[SerializeField]
			private string _iapSuffix = string.Empty;
			public string iapSuffix { get { return _iapSuffix; } }
		}
		
		public Strings strings = new Strings();
		
		//######## Managers ########
		[Serializable]
		public class Managers
		{
			[SerializeField]
			private bool _eventTrackerActive = false;
			/// <summary>
			/// The only setter among the settings, so code can change this flag at run time.
			/// </summary>
			public bool eventTrackerActive { get { return _eventTrackerActive; } set { _eventTrackerActive = value; } }
		}
		
		public Managers managers = new Managers();

		//######## Development ########
		[Serializable]
		public class Development
		{
			[SerializeField]
			private bool _developmentMode;
			public bool developmentMode { get { return _developmentMode; } }

			[SerializeField]
			private bool _debugManagerActive;
			public bool debugManagerActive { get { return _debugManagerActive; } }
		}
		
		public Development development = new Development();

		//######## Time ########
		[Serializable]
		public class Time
		{
			/// <summary>
			/// Inside Preferences the name Time refers to this nested class, so UnityEngine.Time
			/// has to be written in full here.
			/// </summary>
			[SerializeField]
			private float _timeBetweenAds;
			public float timeBetweenAds { get { return _timeBetweenAds; } }

			[SerializeField]
			private float _buttonTouchPause = 0.15f;
			public float buttonTouchPause { get { return _buttonTouchPause; } }

			[SerializeField]
			private float _buttonActionDelay = 0.5f;
			public float buttonActionDelay { get { return _buttonActionDelay; } }
		}
		
		public Time time = new Time();

		//######## Crypto ########
		[Serializable]
		public class Crypto
		{
			[SerializeField]
			private string _p1;
			[SerializeField]
			private string _p2;
			[SerializeField]
			private string _p3;

			/// <summary>
			/// The key is the three parts joined in order, p1 then p2 then p3; a part left null
			/// adds nothing, because string concatenation treats null as empty.
			/// </summary>
			public string cryptKey { get { return _p1 + _p2 + _p3; } }
		}
		
		public Crypto crypto = new Crypto();

		//######## PreferencesExecutor ########
		public static string[] singletonTypes = new string[] 
		{ 
			"ValueManagerIO", 
			"SocialNetworkingInterface",
			"RecourceManager",
			"GlobalValueManager"
		};

		/// <summary>
		/// Nothing is loaded here; the settings come from the serialized component, which
		/// Singleton.createInstance may instantiate from a managers prefab.
		/// </summary>
		public override void Init()
		{
			if (initialized) return;
			
			initialized = true;
		}
	}
}
