/*
 * Wraps typed array and list handlers so each can be called through one of two shared delegate
 * shapes, ArrayDeserializer or ListDeserializer, that take an untyped IList. Adapt builds an
 * adapter around a handler and returns the adapter's bound Invoke as the shared delegate. When
 * that delegate runs, Invoke casts the IList to the handler's concrete array or List type and
 * forwards the bytes, plus an offset for arrays. The adapters keep no state beyond the handler
 * they were built with. ArrayType numbers the element kinds.
 */
namespace CompilerGenerated {
	using System;
	using System.Collections;
	using Boo.Lang;

	[Serializable]
	internal sealed class IntArrayAdapter
	{
		/// <summary>
		/// The typed handler that every Invoke forwards to; it is set only by the constructor.
		/// </summary>
		protected IntArrayHandler target;   
		public IntArrayAdapter(IntArrayHandler from) {
			this.target = from;
		}
		
		/// <summary>
		/// The cast is checked at run time: an obj that is not really an int[], such as a
		/// List&lt;int&gt;, throws InvalidCastException, while a null obj reaches the handler as
		/// null. The data and offset values pass through unchanged.
		/// </summary>
		public void Invoke(IList obj, byte[] data, int offset) {
			target((int[]) ((object) obj), data, offset);
		}

		/// <summary>
		/// Each call allocates a fresh adapter and binds its Invoke, so the returned delegate
		/// reaches the handler through that adapter's target field.
		/// </summary>
		public static ArrayDeserializer Adapt(IntArrayHandler from) {
			return new ArrayDeserializer(new IntArrayAdapter(from).Invoke);
		}
	}

	[Serializable]
	internal sealed class FloatArrayAdapter
	{
		protected FloatArrayHandler target;   
		public FloatArrayAdapter(FloatArrayHandler from) {
			this.target = from;
		}
		
		public void Invoke(IList obj, byte[] data, int offset) {
			// Same checked cast as the int adapter, here requiring the list to be a float[].
			target((float[]) ((object) obj), data, offset);
		}

		public static ArrayDeserializer Adapt(FloatArrayHandler from) {
			return new ArrayDeserializer(new FloatArrayAdapter(from).Invoke);
		}
	}

	[Serializable]
	internal sealed class Vector2ArrayAdapter
	{
		protected Vector2ArrayHandler target;   
		public Vector2ArrayAdapter(Vector2ArrayHandler from) {
			this.target = from;
		}
		
		public void Invoke(IList obj, byte[] data, int offset) {
			// Requires a UnityEngine.Vector2[]; any other IList implementation throws before the
			// handler runs.
			target((UnityEngine.Vector2[]) ((object) obj), data, offset);
		}

		public static ArrayDeserializer Adapt(Vector2ArrayHandler from) {
			return new ArrayDeserializer(new Vector2ArrayAdapter(from).Invoke);
		}
	}

	[Serializable]
	internal sealed class Vector3ArrayAdapter
	{
		protected Vector3ArrayHandler target;   
		public Vector3ArrayAdapter(Vector3ArrayHandler from) {
			this.target = from;
		}
		
		public void Invoke(IList obj, byte[] data, int offset) {
			// Requires a UnityEngine.Vector3[]; the offset is forwarded untouched for the handler
			// to interpret.
			target((UnityEngine.Vector3[]) ((object) obj), data, offset);
		}

		public static ArrayDeserializer Adapt(Vector3ArrayHandler from) {
			return new ArrayDeserializer(new Vector3ArrayAdapter(from).Invoke);
		}
	}

	[Serializable]
	internal sealed class QuaternionArrayAdapter
	{
		protected QuaternionArrayHandler target;   
		public QuaternionArrayAdapter(QuaternionArrayHandler from) {
			this.target = from;
		}
		
		public void Invoke(IList obj, byte[] data, int offset) {
			// Requires a UnityEngine.Quaternion[].
			target((UnityEngine.Quaternion[]) ((object) obj), data, offset);
		}

		public static ArrayDeserializer Adapt(QuaternionArrayHandler from) {
			return new ArrayDeserializer(new QuaternionArrayAdapter(from).Invoke);
		}
	}

	[Serializable]
	internal sealed class ColorArrayAdapter
	{
		protected ColorArrayHandler target;   
		public ColorArrayAdapter(ColorArrayHandler from) {
			this.target = from;
		}
		
		public void Invoke(IList obj, byte[] data, int offset) {
			// Requires a UnityEngine.Color[].
			target((UnityEngine.Color[]) ((object) obj), data, offset);
		}

		public static ArrayDeserializer Adapt(ColorArrayHandler from) {
			return new ArrayDeserializer(new ColorArrayAdapter(from).Invoke);
		}
	}

	[Serializable]
	internal sealed class IntListAdapter
	{
		protected IntListHandler target;   
		public IntListAdapter(IntListHandler from) {
			this.target = from;
		}
		
		/// <summary>
		/// Unlike the array adapters, this shape takes no offset. The cast needs an actual
		/// List&lt;int&gt;, so an int[] passed here throws InvalidCastException.
		/// </summary>
		public void Invoke(IList obj, byte[] data) {
			target((System.Collections.Generic.List<System.Int32>) ((object) obj), data);
		}

		public static ListDeserializer Adapt(IntListHandler from) {
			return new ListDeserializer(new IntListAdapter(from).Invoke);
		}
	}

	[Serializable]
	internal sealed class FloatListAdapter
	{
		protected FloatListHandler target;   
		public FloatListAdapter(FloatListHandler from) {
			this.target = from;
		}
		
		/// <summary>
		/// Needs an actual List&lt;float&gt;; an array of floats does not qualify.
		/// </summary>
		public void Invoke(IList obj, byte[] data) {
			target((System.Collections.Generic.List<System.Single>) ((object) obj), data);
		}

		public static ListDeserializer Adapt(FloatListHandler from) {
			return new ListDeserializer(new FloatListAdapter(from).Invoke);
		}
	}

	[Serializable]
	internal sealed class Vector2ListAdapter
	{
		protected Vector2ListHandler target;   
		public Vector2ListAdapter(Vector2ListHandler from) {
			this.target = from;
		}
		
		/// <summary>
		/// Needs an actual List&lt;UnityEngine.Vector2&gt;.
		/// </summary>
		public void Invoke(IList obj, byte[] data) {
			target((System.Collections.Generic.List<UnityEngine.Vector2>) ((object) obj), data);
		}

		public static ListDeserializer Adapt(Vector2ListHandler from) {
			return new ListDeserializer(new Vector2ListAdapter(from).Invoke);
		}
	}

	[Serializable]
	internal sealed class Vector3ListAdapter
	{
		protected Vector3ListHandler target;   
		public Vector3ListAdapter(Vector3ListHandler from) {
			this.target = from;
		}
		
		/// <summary>
		/// Needs an actual List&lt;UnityEngine.Vector3&gt;.
		/// </summary>
		public void Invoke(IList obj, byte[] data) {
			target((System.Collections.Generic.List<UnityEngine.Vector3>) ((object) obj), data);
		}

		public static ListDeserializer Adapt(Vector3ListHandler from) {
			return new ListDeserializer(new Vector3ListAdapter(from).Invoke);
		}
	}

	[Serializable]
	internal sealed class QuaternionListAdapter
	{
		protected QuaternionListHandler target;   
		public QuaternionListAdapter(QuaternionListHandler from) {
			this.target = from;
		}
		
		/// <summary>
		/// Needs an actual List&lt;UnityEngine.Quaternion&gt;.
		/// </summary>
		public void Invoke(IList obj, byte[] data) {
			target((System.Collections.Generic.List<UnityEngine.Quaternion>) ((object) obj), data);
		}

		public static ListDeserializer Adapt(QuaternionListHandler from) {
			return new ListDeserializer(new QuaternionListAdapter(from).Invoke);
		}
	}

	[Serializable]
	internal sealed class ColorListAdapter
	{
		protected ColorListHandler target;   
		public ColorListAdapter(ColorListHandler from) {
			this.target = from;
		}
		
		/// <summary>
		/// Needs an actual List&lt;UnityEngine.Color&gt;.
		/// </summary>
		public void Invoke(IList obj, byte[] data) {
			target((System.Collections.Generic.List<UnityEngine.Color>) ((object) obj), data);
		}

		public static ListDeserializer Adapt(ColorListHandler from) {
			return new ListDeserializer(new ColorListAdapter(from).Invoke);
		}
	}
}

/// <summary>
/// Members take implicit int values in declaration order, so Float is 0, Int32 is 1 and Color is 7.
/// Inserting or reordering members shifts these numbers.
/// </summary>
[System.Serializable]
public enum ArrayType : int {
	Float, Int32, Bool, String, Vector2, Vector3, Quaternion, Color
}
