/*
 * Builds an asset name and an asset bundle name from one data row, then notifies its own
 * GameObject. buildString concatenates each entry's prefix, column value and suffix, runs the
 * replacers over both results, and sends the message named by function so a receiver can read the
 * results and val.
 */
using UnityEngine;
using System.Data;
using System.Text;
using pririTo;

public class AssetString : MonoBehaviour {
	
	public string path;
	
	[System.Serializable]
	public class AssetNames{
		public string prefix;
		public string dbField;
		public string suffix;
	}
	public AssetNames[] assetName;
	public AssetNames[] assetBundleName;
	
	[System.Serializable]
	public class replacer{
		public string replace;
		public string with;
	}
	/// <summary>
	/// Applied in array order, each one working on the output of the one before.
	/// </summary>
	public replacer[] replacers;
	
	public string function;
	
	[HideInInspector]
	public string finalAssetName;
	[HideInInspector]
	public string finalAssetBundleName;
	
	[HideInInspector]
	public object val;
	
	public void setFinalAssetName(string fan){
		finalAssetName = fan;	
	}
	
	public void setFinalAssetBundleName(string fabn){
		finalAssetBundleName = fabn;	
	}
	
	public void buildString(DataRowView r, object inputVal){
		// Stored before the strings are built so the message receiver at the end can read it.
		val = inputVal;
		
		StringBuilder sb = new StringBuilder();
		
		foreach(AssetNames a in assetName){
			
			sb.Append(a.prefix);
			
			// A missing column adds nothing. For example, prefix "icon_", a field "id" holding 7
			// and suffix ".png" give "icon_7.png".
			if(r.DataView.Table.Columns.Contains(a.dbField)){
				sb.Append(r[a.dbField]);
			}
			
			sb.Append(a.suffix);
		}
		
		finalAssetName = sb.ToString();
		
		sb = new StringBuilder();
		
		foreach(AssetNames a in assetBundleName){
			
			sb.Append(a.prefix);
			
			if(r.DataView.Table.Columns.Contains(a.dbField)){
				sb.Append(r[a.dbField]);
			}
			
			sb.Append(a.suffix);
		}
		
		finalAssetBundleName = sb.ToString();
		
		
		foreach(replacer rep in replacers){
			
			if(finalAssetName.Contains(rep.replace)){
				finalAssetName = finalAssetName.Replace(rep.replace, rep.with);
			}
			if(finalAssetBundleName.Contains(rep.replace)){
				finalAssetBundleName = finalAssetBundleName.Replace(rep.replace, rep.with);
			}
		}
		
		DebugManager.Log(this, "bundle: "+finalAssetBundleName);
		DebugManager.Log(this, "asset: "+finalAssetName);
		
		// DontRequireReceiver means no error is raised when no component has that method.
		gameObject.SendMessage(function, SendMessageOptions.DontRequireReceiver);
	}

}
