/*
 * Static helper groups that hold no state. gObject instantiates manager prefabs and runs Init,
 * time splits durations and formats them, conversion maps type names to Enums.SystemType, and
 * nummeric inserts group separators. The list group builds dictionaries and arrays, including from
 * key=value text, and serialization reads fields by reflection; the rest handle vectors, image
 * sizing, range mapping, speed units and MD5 hex.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Security.Cryptography;

namespace pririTo
{
	public class hlpManager 
	{		
		public static class gObject
		{
			//generic type cast
			public static GameObject initializeManager<T>() where T : Singleton<T>
			{
				// Each gObject method loads managers/<full type name>, instantiates it under the
				// type's name, initializes it and returns null when there is no prefab; none of
				// them first looks for an existing instance in the scene.
				GameObject prefab = Resources.Load("managers/" + typeof(T).ToString()) as GameObject;

				if (prefab != null)
				{
					GameObject instance = (GameObject)GameObject.Instantiate(prefab);
					instance.name = typeof(T).ToString();

					instance.GetComponent<T>().Init();
					
					return instance;
				}
				
				return null;
			}

			//normal usage
			public static GameObject initializeManager(Type T)
			{				
				GameObject prefab = Resources.Load("managers/" + T.ToString()) as GameObject;
				
				if (prefab != null)
				{
					GameObject instance = (GameObject)GameObject.Instantiate(prefab);
					instance.name = T.ToString();
					
					//get component and initialize
					object component = instance.GetComponent(T);
					// Reflection finds a public method named Init, such as Singleton's virtual
					// one, and calls it with no arguments; a type without one gets no call.
					MethodInfo mi = component.GetType().GetMethod("Init");
					if (mi != null) mi.Invoke(component, null);
					
					return instance;
				}

				return null;
			}

			public static object initializeManagerAndGetScript(Type T)
			{
				GameObject prefab = Resources.Load("managers/" + T.ToString()) as GameObject;
				
				if (prefab != null)
				{
					GameObject instance = (GameObject)GameObject.Instantiate(prefab);
					instance.name = T.ToString();
					
					//get component and initialize
					object component = instance.GetComponent(T);
					MethodInfo mi = component.GetType().GetMethod("Init");
					if (mi != null) mi.Invoke(component, null);
					
					// Returns the component rather than the GameObject, which is what
					// SmartComponent.LoadObject stores.
					return component;
				}
				
				return null;
			}
		}

		public static class time
		{
			/// <summary>
			/// Gets the time span count with rest.
			/// </summary>
			/// <returns>The time span count with rest.</returns>
			/// <param name="timeFragment">Time fragment.</param>
			/// <param name="totalTime">Total time.</param>
			/// <param name="restSeconds">Rest seconds.</param>
			public static int getTimeSpanCountWithRest(float timeFragment, float totalTime, out float restSeconds)
			{
				// Fragment 60 and total 150 give 2.5 intervals, so the count is 2 and restSeconds
				// is 60 - 0.5*60 = 30, the time left to the next whole fragment. An exact multiple
				// such as 120 gives a rest of a full 60, not 0.
				float intervallCount = totalTime / timeFragment;
				float decreasedIntervallCount = Mathf.Floor(intervallCount);
				
				float restIntervalPercent = intervallCount - decreasedIntervallCount;
				
				float restSettingInSeconds = timeFragment - (restIntervalPercent * timeFragment);
				float fixedRestSettingInSeconds = Mathf.Clamp(restSettingInSeconds, 0f, timeFragment);
				
				restSeconds = fixedRestSettingInSeconds;
				
				return (int)decreasedIntervallCount;
			}

			/// <summary>
			/// Example: 3725000 ms is 3725 s, which is 62 minutes and 5 seconds; 62 is over 60, so
			/// the result is "1:2:05". Only seconds are padded, and exactly 60 minutes stays
			/// "60:00" because the test is strictly greater.
			/// </summary>
			public static string convertMsToFormattedTime(int time)
			{
				//convert ms to s
				int tSeconds = time / 1000;

				int tMinutes = tSeconds / 60;
				int diffSeconds = tSeconds % 60;

				string strSeconds;
				if (diffSeconds < 10) 
					strSeconds = "0" + diffSeconds.ToString(); // 01
				else
					strSeconds = diffSeconds.ToString(); // 10

				if (tMinutes > 60) 
				{
					int tHours = tMinutes / 60;
					tMinutes = tMinutes % 60;

					return (tHours + ":" + tMinutes + ":" + strSeconds);
				}
				else
				{
					return (tMinutes + ":" + strSeconds);
				}
				
			}

			public static DateTime TimeFromUnixTimestamp(int unixTimestamp)
			{
				var unixYear0 = new System.DateTime(1970, 1, 1);
				// The long literal makes the product 64-bit, so large timestamps do not overflow
				// int; one second is 10,000,000 ticks of 100 ns.
				long unixTimeStampInTicks = unixTimestamp * 10000000L;
				// The result has DateTimeKind Unspecified; 86400 gives exactly one day after the
				// epoch, and negative values land before it.
				var dtDateTime = new System.DateTime(unixYear0.Ticks + unixTimeStampInTicks);
				return dtDateTime;
			}
		}

		public static class conversion
		{			
			/// <summary>
			/// Matching is exact and case-sensitive, so "String", "Int32" or any other text maps to
			/// None.
			/// </summary>
			public static Enums.SystemType ConvertStringToSystemTypeEnum(string systemType)
			{
				if (systemType.isNullOrEmpty()) return Enums.SystemType.None;
				
				if (systemType == "string") return Enums.SystemType.String;
				if (systemType == "int") return Enums.SystemType.Int;
				if (systemType == "float") return Enums.SystemType.Float;
				if (systemType == "bool") return Enums.SystemType.Bool;
				if (systemType == "object") return Enums.SystemType.Object;
				
				return Enums.SystemType.None;
			}
			
			public static Enums.SystemType ConvertTypeToSystemTypeEnum(Type systemType)
			{
				// Types are compared for equality, so subclasses, int? and other numerics such as
				// double all map to None.
				if (systemType == null) return Enums.SystemType.None;
				
				if (systemType == typeof(string)) return Enums.SystemType.String;
				if (systemType == typeof(int)) return Enums.SystemType.Int;
				if (systemType == typeof(float)) return Enums.SystemType.Float;
				if (systemType == typeof(bool)) return Enums.SystemType.Bool;
				if (systemType == typeof(object)) return Enums.SystemType.Object;
				
				return Enums.SystemType.None;
			}
		}

		public static class nummeric
		{
			public static string delimiter(string input)
			{				
				string separator = ",";
				
				int langSetting = langManager.getLangID();
				// Language id 0 selects a dot as the separator; every other id uses a comma.
				if (langSetting == 0) separator = ".";
				
				return delimiter(input, separator);
			}
			
			public static string delimiter(string input, string insert)
			{
				//init
				int counter = 0;
				string sResult = string.Empty;				
				
				// When notNullOrEmpty fails, the literal text "NULL" is returned; inputs of up to
				// three characters come back unchanged.
				if (input.notNullOrEmpty())
				{
					if (input.Length >= 4)
					{
						// Walks from the last character back, prepending each one and adding the
						// separator after every third unless that was the first character:
						// "1234567" with "," becomes "1,234,567".
						for (int i = 1; i <= input.Length; i++)
						{
							counter += 1;
							sResult = input.Substring((input.Length-i), 1) + sResult;
							if ((counter == 3) && (i != input.Length))
							{
								counter = 0;
								sResult = insert + sResult;
							}
						}
						
						return sResult;
					}
					else
					{
						return input;
					}
				}
				
				return "NULL";
			}
		}
		
		public static class comparison
		{
			public static bool isStringInStringArray(string pattern, string[] source)
			{
				foreach(string s in source)
				{
					if (pattern == s) return true;
				}
				
				return false;
			}
		}
		
		public static class list
		{
			/// <summary>
			/// Keys are the GameObject names; for a repeated name the first component stays and a
			/// warning is logged.
			/// </summary>
			public static void ComponentArrayToDictionary<T>(Dictionary<string, T> dictionary, T[] components) where T : Component
			{
				foreach (T component in components)
				{
					//check if id exists (NOTE: ID is the name of the gameObject!)
					if (dictionary.ContainsKey(component.name))
					{
						DebugManager.LogWarning("ComponentArrayToDictionary", "hlpManager - ComponentArrayToDictionary: Key '" + component.name + "' already added to dictionary.");
						continue;
					}
					
					//add asset
					dictionary.Add(component.name, component);
				}
			}
			
			public static ArrayList getArrayListFromHashtableEntry(object obj)
			{
				Hashtable htable = obj as Hashtable;
				// Returns null when obj is not a Hashtable, has no non-null "data" entry, or that
				// entry is not an ArrayList.
				if (htable != null && htable.ContainsKey("data") && htable["data"] != null)
				{
					return htable["data"] as ArrayList;
				}
				
				return null;
			}
			
			public static Dictionary<string, string> createDictionaryFromTextAsset(TextAsset tAsset)
			{
				if (tAsset == null)
				{
					Debug.LogError("Dictionary creation failed! Text Asset is empty.");
					return null;
				}
				
				Dictionary<string, string> dict = new Dictionary<string, string>();
				// Expects "key=value;" pairs; an entry without "=", including any after a trailing
				// ";", is skipped, and a repeated key throws on Add.
				string[] split = tAsset.text.Split(';');
				foreach (string s in split)
				{
					string[] valueSplit = s.Split('=');
					if (valueSplit.Length < 2) continue;
					// Only the key is trimmed, and a value ends at the next "=": "a= b=c" stores
					// key "a" with value " b".
					dict.Add(valueSplit[0].Trim(), valueSplit[1]);
				}
				
				return dict;
			}
			
			public static Dictionary<string, CustomDataType.IntString> createIndexedDictionaryFromTextAsset(TextAsset tAsset)
			{
				if (tAsset == null)
				{
					Debug.LogError("Dictionary creation failed! Text Asset is empty.");
					return null;
				}
				
				Dictionary<string, CustomDataType.IntString> dict = new Dictionary<string, CustomDataType.IntString>();
				string[] split = tAsset.text.Split(';');
				int counter = 0;
				foreach (string s in split)
				{
					string[] valueSplit = s.Split('=');
					if (valueSplit.Length < 2) continue;

					var intString = new CustomDataType.IntString();
					// counter rises only for added entries, so "x=1;y=2;" gives x index 0 with "1"
					// and y index 1 with "2".
					intString.intValue = counter;
					intString.strValue = valueSplit[1];		

					dict.Add(valueSplit[0].Trim(), intString);
					counter++;
				}
				
				return dict;
			}
			
			/// <summary>
			/// Creates the string array from dictionary keys.
			/// </summary>
			/// <returns>The string array from dictionary keys.</returns>
			/// <param name="dict">Dict.</param>
			public static string[] createStringArrayFromDictionaryKeys(Dictionary<string, string> dict)
			{				
				string[] sArr = new string[dict.Count];
				int counter = 0;
				// Keys are copied in the dictionary's enumeration order into an array sized to its
				// count.
				foreach(string value in dict.Keys)
				{
					sArr[counter] = value;
					counter++;
				}
				
				return sArr;
			}
			
			/// <summary>
			/// Creates the string array from dictionary keys.
			/// </summary>
			/// <returns>The string array from dictionary keys.</returns>
			/// <param name="dict">Dict.</param>
			public static string[] createStringArrayFromDictionaryKeys(Dictionary<string, CustomDataType.IntString> dict)
			{				
				string[] sArr = new string[dict.Count];
				int counter = 0;
				foreach(string value in dict.Keys)
				{
					sArr[counter] = value;
					counter++;
				}
				
				return sArr;
			}
			
			/// <summary>
			/// Creates the index dictionary from dictionary.
			/// </summary>
			/// <returns>The index dictionary from dictionary.</returns>
			/// <param name="dict">Dict.</param>
			public static Dictionary<string, int> createIndexDictionaryFromDictionary(Dictionary<string, string> dict)
			{
				// Inverts the mapping: each value becomes a key holding its enumeration position,
				// and a repeated value makes Add throw ArgumentException.
				Dictionary<string,int> newDict = new Dictionary<string, int>();
				int counter = 0;
				foreach(string value in dict.Values)
				{
					newDict.Add(value, counter);
					counter++;
				}
				
				return newDict;
			}
			
			public static List<object> genericListToObjectList<T>(List<T> gList)
			{
				List<object> oList = new List<object>();
				
				for (int i=0; i<gList.Count; i++)
				{
					oList.Add(gList[i]);
				}
				
				return oList;
			}
		}
		
		public static class serialization
		{
			public static string fieldInfoToString(FieldInfo fi, object source)
			{
				// Handles string and the listed integer and floating types; null, bool, enums and
				// other types get the fixed message text. Numbers use the current culture, so 1.5f
				// can appear as "1,5".
				if (fi.GetValue(source) != null)
				{
					if (fi.GetValue(source).GetType() == typeof(string)) return fi.GetValue(source) as string;
					if (fi.GetValue(source).GetType() == typeof(short)) return fi.GetValue(source).ToString();
					if (fi.GetValue(source).GetType() == typeof(int)) return fi.GetValue(source).ToString();
					if (fi.GetValue(source).GetType() == typeof(long)) return fi.GetValue(source).ToString();
					if (fi.GetValue(source).GetType() == typeof(ushort)) return fi.GetValue(source).ToString();
					if (fi.GetValue(source).GetType() == typeof(uint)) return fi.GetValue(source).ToString();
					if (fi.GetValue(source).GetType() == typeof(ulong)) return fi.GetValue(source).ToString();
					if (fi.GetValue(source).GetType() == typeof(float)) return fi.GetValue(source).ToString();
					if (fi.GetValue(source).GetType() == typeof(double)) return fi.GetValue(source).ToString();
				}
				
				return "hlpManager.fieldInfoToString: no parser found";
			}

			public static string getFirstFieldAsString(object obj)
			{
				Type type = obj.GetType();
				// GetFields returns only public fields, and the first one reported is used; with
				// none, an error is logged and an empty string returned.
				FieldInfo[] fi = type.GetFields();
				
				if (fi.Length > 0)
				{
					return fieldInfoToString(fi[0], obj);
				}
				
				Debug.LogError("No field found!");
				return string.Empty;
			}
			
			public static object getValueByReflection(object sourceObject, string sourceVariable)
			{
				Type type = sourceObject.GetType();
				// Finds public and non-public fields, static or instance; fi is null for a missing one.
				FieldInfo fi = type.GetField(sourceVariable, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
				object value = fi.GetValue(sourceObject);
				return value;
			}
		}
		
		public static class vector
		{
			/// <summary>
			/// Returns segmentCount evenly spaced points including both ends: (0,0,0) to (0,0,10)
			/// with 3 gives points at 0, 5 and 10. A count of 1 returns just the start, and 0
			/// returns an empty array.
			/// </summary>
			public static Vector3[] startEndVectorToSegmentedPositionArray(Vector3 startVec, Vector3 endVec, int segmentCount)
			{
				Vector3 diffVector = endVec - startVec;
				float totalDistance = diffVector.magnitude;
				
				float diff = 0;
				if (segmentCount != 1)
				{
					diff = totalDistance / (segmentCount-1);
				}
				
				diffVector = diffVector.normalized;
				
				Vector3[] retVec = new Vector3[segmentCount];
				for (int i=0; i<segmentCount; i++)
				{
					retVec[i] = startVec + (diffVector * diff * i);
				}
				
				return retVec;
			}
			
			public static Vector3 getCenterPoint(Vector3 vecA, Vector3 vecB)
			{
				Vector3 vecC = vecA + vecB;
				vecC /= 2f;
				return vecC;
			}
		}
		
		public static class image
		{
			public static Vector3 setImageSize(Vector3 sizeRatio, Texture2D tex)
			{
				Vector3 retSizeRatio = new Vector3();
				// Height follows width by the texture's aspect: a 200x100 texture with (4,0,1)
				// gives ratio 2 and returns (4,2,1). The x branch does the reverse, and if both
				// are 0 this branch wins and y stays 0.
				if (sizeRatio.y == 0)
				{
					retSizeRatio.x = sizeRatio.x;
					retSizeRatio.z = sizeRatio.z;
					
					float widthHeightRatio = ((float)tex.width/(float)tex.height);
					retSizeRatio.y = sizeRatio.x / widthHeightRatio;
					return retSizeRatio;
				}
				
				if (sizeRatio.x == 0)
				{
					retSizeRatio.y = sizeRatio.y;
					retSizeRatio.z = sizeRatio.z;
					
					float heightWidthRatio = ((float)tex.height/(float)tex.width);
					retSizeRatio.x = sizeRatio.y / heightWidthRatio;
					return retSizeRatio;
				}
				
				return sizeRatio;
			}
		}

		public static class valueMapper
		{
			public static float rangeMapper(float val, float sourceA, float sourceB, float targetA, float targetB)
			{
				// Linear mapping with no clamping: 5 in 0..10 mapped to 100..200 gives 150, and
				// values outside the source range extrapolate. Equal sourceA and sourceB divide by
				// zero, giving infinity or NaN.
				return ((val - sourceA) / (sourceB - sourceA)) * (targetB - targetA) + targetA;
			}
		}

		public static class dimension
		{
			public static float convertMilesPerHourToMetersPerSecond(float val)
			{
				// 10 mph gives 4.4704 m/s; the factor below is this one's reciprocal, so
				// converting there and back returns about the input.
				return val * 0.44704f;
			}

			public static float convertMetersPerSecondToMilesPerHour(float val)
			{
				return val * 2.2369363f;
			}
		}

		public static class Crypt
		{
			public static string CalculateMD5Hash(string input)
			{
				// step 1, calculate MD5 hash from input
				MD5 md5 = System.Security.Cryptography.MD5.Create();
				// ASCII encoding replaces every non-ASCII character with "?" before hashing.
				byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
				byte[] hash = md5.ComputeHash(inputBytes);

				// step 2, convert byte array to hex string
				StringBuilder sb = new StringBuilder();
				for (int i = 0; i < hash.Length; i++)
				{
					// X2 writes each of the 16 hash bytes as two upper-case hex digits, giving a
					// 32-character string.
					sb.Append(hash[i].ToString("X2"));
				}
				return sb.ToString();
			}
		}
	}
}
