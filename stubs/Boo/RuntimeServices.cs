// Replacement for the Boo and UnityScript runtime: Boo.Lang.Runtime.RuntimeServices, the operators that converted UnityScript calls for untyped values.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, object rhs) { return lhs + rhs; }

		// Numbers compare by value across their types; a destroyed Unity object equals null.
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs == rhs) return true;
			if (lhs == null) return rhs.Equals(null);
			if (rhs == null) return lhs.Equals(null);
			if (isNumber(lhs) && isNumber(rhs)) return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
			return lhs.Equals(rhs);
		}

		public static bool op_Equality(Array lhs, Array rhs)
		{
			if (lhs == rhs) return true;
			if (lhs == null || rhs == null || lhs.Length != rhs.Length) return false;
			for (int i = 0; i < lhs.Length; i++)
				if (!EqualityOperator(lhs.GetValue(i), rhs.GetValue(i))) return false;
			return true;
		}

		public static bool ToBool(object value)
		{
			if (value == null) return false;
			if (value is bool) return (bool)value;
			if (value is UnityEngine.Object) return (UnityEngine.Object)value;
			if (isNumber(value)) return Convert.ToDouble(value) != 0;
			return true;
		}

		public static object Coerce(object value, Type toType)
		{
			return value == null || toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);
		}

		static bool isNumber(object value)
		{
			return value is IConvertible && !(value is string) && !(value is bool) && !(value is char) && !(value is DateTime);
		}
	}
}
