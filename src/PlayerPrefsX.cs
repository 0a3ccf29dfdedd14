using System;
using System.Collections.Generic;
using CompilerGenerated;
using UnityEngine;

/// <summary>
/// Arrays kept in PlayerPrefs as one base64 string: a leading ArrayType byte, then the items.
/// </summary>
public static class PlayerPrefsX
{
	public static bool SetIntArray(string key, int[] intArray)
	{
		var bytes = new byte[1 + intArray.Length * 4];
		bytes[0] = (byte)ArrayType.Int32;
		for (int i = 0; i < intArray.Length; i++) BitConverter.GetBytes(intArray[i]).CopyTo(bytes, 1 + i * 4);
		PlayerPrefs.SetString(key, Convert.ToBase64String(bytes));
		return true;
	}

	/// <summary>An empty array when the key holds no int array.</summary>
	public static int[] GetIntArray(string key)
	{
		var list = new List<int>();
		var text = PlayerPrefs.GetString(key);
		if (text == string.Empty) return list.ToArray();
		var bytes = Convert.FromBase64String(text);
		if (bytes.Length == 0 || bytes[0] != (byte)ArrayType.Int32) return list.ToArray();
		IntListAdapter.Adapt(ConvertToInt)(list, bytes);
		return list.ToArray();
	}

	static void ConvertToInt(List<int> list, byte[] bytes)
	{
		for (int i = 1; i + 4 <= bytes.Length; i += 4) list.Add(BitConverter.ToInt32(bytes, i));
	}
}
