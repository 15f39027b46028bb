// Stand-in for Boo.Lang.Runtime.RuntimeServices, the runtime helpers that Unity's script compiler emits
// into decompiled UnityScript: dynamic addition, equality, coercion and truth tests.
using System;
using System.Globalization;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		static bool IsNumber(object o)
		{
			return o is sbyte || o is byte || o is short || o is ushort || o is int || o is uint || o is long || o is ulong || o is float || o is double || o is decimal;
		}

		static string Str(object o)
		{
			return o is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : (o == null ? string.Empty : o.ToString());
		}

		public static string op_Addition(string a, string b) { return a + b; }

		public static string op_Addition(string a, object b) { return a + Str(b); }

		public static string op_Addition(object a, string b) { return Str(a) + b; }

		public static object op_Addition(object a, object b)
		{
			if (IsNumber(a) && IsNumber(b))
			{
				if (a is float || a is double || b is float || b is double)
					return Convert.ToDouble(a) + Convert.ToDouble(b);
				return Convert.ToInt64(a) + Convert.ToInt64(b);
			}
			return Str(a) + Str(b);
		}

		public static bool EqualityOperator(object a, object b)
		{
			if (IsNumber(a) && IsNumber(b))
				return Convert.ToDouble(a) == Convert.ToDouble(b);
			return object.Equals(a, b);
		}

		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value))
				return value;
			if (toType.IsEnum)
				return Enum.ToObject(toType, value);
			return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
		}

		public static bool ToBool(object value)
		{
			if (value == null)
				return false;
			if (value is bool b)
				return b;
			if (IsNumber(value))
				return Convert.ToDouble(value) != 0;
			if (value is string s)
				return s.Length > 0;
			return true;
		}

		public static int UnboxInt32(object value)
		{
			return Convert.ToInt32(value, CultureInfo.InvariantCulture);
		}
	}
}
