/*
 * In-memory, scene-persistent key-value singleton. Both methods cast keys to string, so a
 * non-string key throws InvalidCastException.
 */
using UnityEngine;
using System.Collections.Generic;
using pririTo;

namespace pririTo
{
	public class GlobalValueManager : Singleton<GlobalValueManager>, IDataSource, IDataTarget
	{		
		private Dictionary<string, object> objectValues = new Dictionary<string, object>();
		
		private void Awake()
		{			
			if (!initialized)
			{
				Init();
			}
		}

		public override void Init()
		{
			DontDestroyOnLoad(this);
			if (initialized) return;
		}

		public void SetData(object key, object value)
		{					
			objectValues.AddOrUpdate((string)key, (object)value);
		}
		
		public object GetData(object key)
		{
			// A missing key yields null, the same as a stored null.
			if (objectValues.ContainsKey((string)key))
			{
				return objectValues[(string)key];
			}
			
			return null;
		}
	}
}
