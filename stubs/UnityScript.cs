// Stand-in for the UnityScript runtime (UnityScript.Lang): a plain replacement with only the members
// that src/ calls, written from those callers.
using System;
using System.Collections;
using System.Globalization;

namespace UnityScript.Lang
{
	/// <summary>A list that grows when an index past its end is set.</summary>
	public class Array
	{
		readonly ArrayList items = new ArrayList();
		public int length => items.Count;
		public object this[int index]
		{
			get => index < items.Count ? items[index] : null;
			set { while (items.Count <= index) items.Add(null); items[index] = value; }
		}
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string s) => (int)double.Parse(s, CultureInfo.InvariantCulture);
		public static float parseFloat(string s) => float.Parse(s, CultureInfo.InvariantCulture);
	}
}
