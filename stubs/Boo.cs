// Stand-in for the Boo runtime (Boo.Lang, Boo.Lang.Runtime): a plain replacement with only the members
// that src/ calls, written from those callers. Hash is a Hashtable; RuntimeServices holds Boo's truth,
// number and equality rules.
using System;
using System.Collections;

namespace Boo.Lang
{
	[Serializable]
	public class Hash : Hashtable { }
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		static bool IsNumber(object o) => o is int || o is float || o is double || o is long || o is short || o is byte || o is decimal || o is uint || o is ulong;

		/// <summary>null is false, a bool is itself, a number is true when non-zero, a string when non-empty, any other object true.</summary>
		public static bool ToBool(object o)
		{
			if (o == null) return false;
			if (o is bool b) return b;
			if (IsNumber(o)) return Convert.ToDouble(o) != 0;
			if (o is string s) return s.Length != 0;
			return true;
		}

		public static int UnboxInt32(object o) => Convert.ToInt32(o);
		public static float UnboxSingle(object o) => Convert.ToSingle(o);

		/// <summary>Numbers compare by value across int, float and double; anything else by Equals.</summary>
		public static bool EqualityOperator(object left, object right)
		{
			if (IsNumber(left) && IsNumber(right)) return Convert.ToDouble(left) == Convert.ToDouble(right);
			return Equals(left, right);
		}
	}
}
