// Stand-in for UnityScript.Lang.Array, the UnityScript runtime's growable array: the
// constructors and ToBuiltin that the game calls.
using System;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public partial class Array
	{
		readonly List<object> items;

		/// <summary>An array of <paramref name="length"/> empty items.</summary>
		public Array(int length) { items = new List<object>(new object[length]); }
		/// <summary>An array of the given items, in order.</summary>
		public Array(params object[] values) { items = new List<object>(values); }

		public int length { get { return items.Count; } }
		public object this[int i] { get { return items[i]; } set { items[i] = value; } }

		/// <summary>A built-in array of that element type, each item converted to it (empty items become the default).</summary>
		public System.Array ToBuiltin(Type type)
		{
			System.Array result = System.Array.CreateInstance(type, items.Count);
			for (int i = 0; i < items.Count; i++)
				if (items[i] != null)
					result.SetValue(type.IsInstanceOfType(items[i]) ? items[i] : Convert.ChangeType(items[i], type), i);
			return result;
		}
	}
}
