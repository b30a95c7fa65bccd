/*
 * Scene-persistent singleton that exposes a HardDisk store named GlobalGameValues as data source
 * and target. Init runs once, marks the object DontDestroyOnLoad and loads stored data; reads and
 * writes then go to that store.
 */
using UnityEngine;
using pririTo;

namespace pririTo
{
	public class GlobalGameValues : Singleton<GlobalGameValues>, IDataAccess, IDataSource, IDataTarget
	{		
		private HardDisk hardDisk = new HardDisk("GlobalGameValues", Enums.Encryption.InHouse);

		private void Awake()
		{	
			Init ();
		}
		
		public override void Init()
		{					
			if (initialized) return;
			DontDestroyOnLoad(this);
			initialized = true;

			LoadData();
		}

		public void LoadData()
		{
			hardDisk.Load();
		}
		
		/// <summary>
		/// Keys are turned into strings with ToString, so a null key throws NullReferenceException.
		/// </summary>
		public object GetData(object name)
		{
			return hardDisk.GetData<object>(name.ToString());
		}

		public void SetData(object name, object value)
		{
			hardDisk.SetData(name.ToString(), value);
		}
		
		public void SaveData()
		{
			hardDisk.Save();
		}

		public void DeleteData(string id)
		{
			hardDisk.DeleteData(id);
		}

		public void DeleteAllData()
		{
			hardDisk.DeleteAllData();
		}
	}
}
