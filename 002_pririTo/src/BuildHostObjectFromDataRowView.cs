/*
 * Adds AssetString's row-driven name building, unchanged, as a separate component type.
 */
using UnityEngine;
using pririTo;

public class BuildHostObjectFromDataRowView : AssetString {
	
	public void setHost(){
		
	}
}
