// Stand-in for UnityScript.Lang.Array, the script-language runtime's growable list that
// StageHandler keeps its blocks in: a plain list of objects.
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array
	{
		private List<object> items = new List<object>();

		public int length
		{
			get { return items.Count; }
		}

		public object this[int index]
		{
			get { return items[index]; }
		}

		public void Push(object value)
		{
			items.Add(value);
		}

		public void RemoveAt(int index)
		{
			items.RemoveAt(index);
		}

		public void Clear()
		{
			items.Clear();
		}
	}
}
