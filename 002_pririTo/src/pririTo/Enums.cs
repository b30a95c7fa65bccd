/*
 * Groups shared enums as members nested in the Enums class, so callers refer to them as
 * Enums.Name.
 */
using UnityEngine;
using System;

namespace pririTo{
	public class Enums {

		#region utils

		public enum ActiveState {
			Activate,
			Deactivate
		}
		public enum AwardType {
			IsResource,
			IsValue
		}
		public enum AxisOrientation {
			Horizontal,
			Vertical
		}
		public enum CompareType {
			Equal,
			NotEqual,
			Greater,
			Smaller,
			GreaterOrEqual,
			SmallerOrEqual
		}
		public enum CountDirection {
			Forward,
			Backward
		}
		public enum Direction {
			Forward,
			Backward,
			Left,
			Right,
			Up,
			Down,
			Direction
		}

		public enum EnableState {
			On,
			Disable
		}
		/// <summary>
		/// Explicit numbers fix each member's integer value, so adding or reordering members does
		/// not change the values already stored as integers.
		/// </summary>
		public enum Encryption{
			None=0,
			InHouse=1,
			AES=2
		}
		/// <summary>
		/// Explicit numbers keep each event's integer value stable, in the same way as Encryption.
		/// </summary>
		public enum MonoEvent{
			OnEnable=0,
			OnDisable=1,
			OnLevelWasLoaded=2,
			OnApplicationPause=3,
			OnApplicationResume=4
		}	
		public enum Operation {
			NONE,
			ADD,
			SUB,
			MULT,
			DIV
		}

		public enum SelectMode {
			LINEAR,
			RANDOM
		}

		public enum SendMessage {
			SendMessage,
			SendMessageUpwards,
			BroadcastMessage
		}

		public enum Space {
			Global,
			Local
		}
		public enum StartMethod {
			Awake,
			Start
		}
		public enum SystemType {
			None,
			Int,
			Float,
			String,
			Bool,
			Object
		}
		/// <summary>
		/// None comes last, so the three update loops keep the integer values 0 to 2.
		/// </summary>
		public enum Update {
			Update,
			FixedUpdate,
			LateUpdate,
			None
		}
		#endregion

	}
}
