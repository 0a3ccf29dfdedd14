/*
 * Delegate shapes for filling an array or list from a byte buffer: the array forms also take the
 * offset to start reading at, and the list forms take only the buffer. PlayerPrefsX.ConvertToInt
 * has the IntListHandler shape.
 */
namespace CompilerGenerated {
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// ArrayDeserializer and ListDeserializer accept any IList, while each typed handler below
	/// serves one element type.
	/// </summary>
	public delegate void ArrayDeserializer(IList obj, byte[] data, int offset);
	public delegate void ListDeserializer(IList obj, byte[] data);
	public delegate void IntArrayHandler(int[] obj, byte[] data, int offset);
	public delegate void FloatArrayHandler(float[] obj, byte[] data, int offset);
	public delegate void Vector2ArrayHandler(Vector2[] obj, byte[] data, int offset);
	public delegate void Vector3ArrayHandler(Vector3[] obj, byte[] data, int offset);
	public delegate void QuaternionArrayHandler(Quaternion[] obj, byte[] data, int offset);
	public delegate void ColorArrayHandler(Color[] obj, byte[] data, int offset);
	public delegate void IntListHandler(List<int> obj, byte[] data);
	public delegate void FloatListHandler(List<float> obj, byte[] data);
	public delegate void Vector2ListHandler(List<Vector2> obj, byte[] data);
	public delegate void Vector3ListHandler(List<Vector3> obj, byte[] data);
	public delegate void QuaternionListHandler(List<Quaternion> obj, byte[] data);
	public delegate void ColorListHandler(List<Color> obj, byte[] data);
}
