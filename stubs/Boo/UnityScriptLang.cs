// Replacement for the Boo and UnityScript runtime: UnityScript.Lang's Array, UnityBuiltins, Extensions and UnityRuntimeServices.
using System;
using System.Collections;
using System.Globalization;

namespace UnityScript.Lang
{
	// UnityScript's growable untyped array.
	public class Array : ArrayList
	{
		public Array() {}
		public Array(IEnumerable items) { foreach (object item in items) Add(item); }

		public static implicit operator Array(System.Array items) { return new Array(items); }

		public int length { get { return Count; } }

		public int Push(object value) { Add(value); return Count; }

		public System.Array ToBuiltin(Type type) { return ToArray(type); }
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value) { return int.Parse(value, CultureInfo.InvariantCulture); }
		public static int parseInt(float value) { return (int)value; }
		public static float parseFloat(string value) { return float.Parse(value, CultureInfo.InvariantCulture); }
		public static float parseFloat(float value) { return value; }
	}

	public static class Extensions
	{
		public static int get_length(string value) { return value.Length; }
		public static int get_length(System.Array value) { return value.Length; }
	}

	public static class UnityRuntimeServices
	{
		// A for-in loop over a list may assign its loop variable; Update writes it back.
		public static IEnumerator GetEnumerator(object obj)
		{
			IList list = obj as IList;
			if (list != null && !list.IsReadOnly) return new ListUpdateableEnumerator(list);
			return obj as IEnumerator ?? ((IEnumerable)obj).GetEnumerator();
		}

		public static void Update(IEnumerator e, object newValue)
		{
			ListUpdateableEnumerator le = e as ListUpdateableEnumerator;
			if (le != null) le.list[le.index] = newValue;
		}

		class ListUpdateableEnumerator : IEnumerator
		{
			public IList list;
			public int index = -1;
			public ListUpdateableEnumerator(IList list) { this.list = list; }
			public object Current { get { return list[index]; } }
			public bool MoveNext() { return ++index < list.Count; }
			public void Reset() { index = -1; }
		}
	}
}
