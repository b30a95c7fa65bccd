/*
 * Finds one component by type name during Awake and returns it from GetData for any id. The name
 * is resolved with Type.GetType, and the first object of that type is found with FindObjectOfType.
 */
using UnityEngine;

namespace pririTo{
	public class FindObjectByType : MonoBehaviour,IDataSource {
		public string typeName;
		Component comp;

		void Awake () {
			System.Type type = System.Type.GetType(typeName);
			comp = FindObjectOfType (type) as Component;

			if(comp == null){
				DebugManager.LogError(this,"No Component fount with name: " + typeName);
			}
		}
		
		/// <summary>
		/// The id argument is ignored, and the result is null when nothing was found.
		/// </summary>
		public object GetData(object id){
			return comp;
		}
	}
}
