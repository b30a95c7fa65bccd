using UnityEngine;
using pririTo;

namespace pririTo
{
	/// <summary>
	/// Passes reads to dataSource and writes to dataTarget, if each resolves to the matching
	/// interface.
	/// </summary>
	public class DataConnection : Execution, IDataSource, IDataTarget
	{	
		//NOTE: this has to be a reference cause it will talk with a reference - cause its a single instance in the scene
		[Reference(typeof(Component))]
		public SmartComponent dataSource;
		
		//NOTE: this has to be a reference cause it will talk with a reference - cause its a single instance in the scene
		[Reference(typeof(Component))]
		public SmartComponent dataTarget;
		
		/// <summary>
		/// Both links resolve in Awake, so the targets must already be findable at that point.
		/// </summary>
		private void Awake()
		{		
			dataSource.LoadObject();
			dataTarget.LoadObject();
		}

		public object GetData(object id)
		{
			if (dataSource.value != null && dataSource.value is IDataSource)
			{		
				IDataSource dataSourceReference = dataSource.value as IDataSource;
				return dataSourceReference.GetData(id);
			}

			// Null when the source is missing or not an IDataSource; a missing target makes
			// SetData do nothing.
			return null;
		}

		public void SetData(object id, object obj)
		{
			if (dataTarget.value != null && dataTarget.value is IDataTarget)
			{		
				IDataTarget dataTargetReference = dataTarget.value as IDataTarget;
				dataTargetReference.SetData(id, obj);
			}
		}
	}
}
