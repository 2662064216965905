// Stand-in for the Boo runtime helpers (Boo.Lang.Runtime.RuntimeServices) that the converted UnityScript
// calls, written for this project from those callers; plain, does the work they rely on.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			if (toType == typeof(char[]) && value is string) return ((string)value).ToCharArray();
			if (toType == typeof(string) && value is char[]) return new string((char[])value);
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(toType)) return Convert.ChangeType(value, toType);
			throw new InvalidCastException("Cannot coerce " + value.GetType().Name + " to " + toType.Name);
		}

		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs == null || rhs == null) return lhs == null && rhs == null;
			return lhs.Equals(rhs);
		}

		public static string op_Addition(string lhs, object rhs) { return lhs + rhs; }
		public static string op_Addition(object lhs, string rhs) { return lhs + rhs; }
	}
}
