/*
 * Keeps one named table of key/value pairs in memory and persists it through P31Prefs as a single
 * string of key=value pairs joined by |, run through CybCodec when encryption is InHouse. Load
 * replaces the memory contents with the stored string. GetData, SetData, DeleteData and HasKey
 * touch only memory, so their changes persist only after Save, while DeleteAllData removes the
 * stored key at once.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace pririTo {
	public class HardDisk{

		////////////////////////////////////////////////////////////////////
		// Local variable
		////////////////////////////////////////////////////////////////////
        
		private string table;
		private Enums.Encryption encryption;
		private Dictionary<string, object> tableData;

		////////////////////////////////////////////////////////////////////
		// Constructor
		////////////////////////////////////////////////////////////////////
        
		public HardDisk(string table, Enums.Encryption encryption) {
			this.table = table;
			this.encryption = encryption;
			
			tableData = new Dictionary<string, object>();
		}

		////////////////////////////////////////////////////////////////////
		// Public methods
		////////////////////////////////////////////////////////////////////
        
		public void Load() {			
			// Any read or parse failure, such as an entry without = or a repeated key, is caught;
			// outside the macOS editor it sets Preferences.resetCloudData instead of rethrowing.
			try {
				tableData.Clear();
				
				if(P31Prefs.hasKey(table)) {
					string text = P31Prefs.getString(table);
					
					if(encryption == Enums.Encryption.InHouse) text = CybCodec.AlphaCodeDecode(text);
					
					foreach (string s in text.Split('|')) {
						string[] split = s.Split('=');
						// Values load as strings; for example, "rCount=3" gives the string 3,
						// which GetData<int> converts later.
						tableData.Add(split[0], split[1]);
					}
				}				
			}
			catch(Exception) {
				if(Application.platform != RuntimePlatform.OSXEditor) {
					Preferences.resetCloudData = true;
				}
			}			
		}

		/// <summary>
		/// An empty table removes the stored string.
		/// </summary>
		public void Save() {
			// Values are written in their ToString form, so a bool true is stored as True, which
			// Convert.ChangeType reads back as a bool.
			StringBuilder saveLine = new StringBuilder();			
			bool firstRun = true;
			
			foreach(string key in tableData.Keys) {
				if(firstRun){
					firstRun = false;
				} else {
					saveLine.Append("|");					
				}
				saveLine.Append(key + "=" + tableData[key]);
			}
			
			string saveStr = saveLine.ToString();			
			if(saveStr.Length > 0){				
				if(encryption == Enums.Encryption.InHouse) saveStr = CybCodec.AlphaCodeDecode(saveStr);					
				
				P31Prefs.setString(table, saveStr);
			}
			else P31Prefs.removeObjectForKey(table);
		}
		
		public T GetData<T>(string name) {
			if(tableData.ContainsKey(name)) {
				// A stored text that does not convert to T makes ChangeType throw; a missing key
				// gives default(T), such as 0 or false.
				return (T) Convert.ChangeType(tableData[name],typeof(T));
			}
			return default(T);
		}

		public void SetData<T>(string name, T data) {
			if(tableData.ContainsKey(name)) {
				tableData[name] = data;
			} else {
				tableData.Add(name, data);
			}
		}
		
		public void DeleteData(string name) {
			if(tableData.ContainsKey(name)) {
				tableData.Remove(name);
			}
		}

		/// <summary>
		/// Clears memory only when the stored key exists, and synchronizes the prefs right away,
		/// which Save does not.
		/// </summary>
		public void DeleteAllData() {
			if(P31Prefs.hasKey(table)) {
				P31Prefs.removeObjectForKey(table);
				tableData.Clear();
				P31Prefs.synchronize();
			}
		}

		public bool HasKey(string name) {
			return tableData.ContainsKey(name);
		}
	}
}
