// Stand-in for UnityScript.Lang.Array, the growable JavaScript-style array of Unity's script runtime.
using System.Collections;
using System.Globalization;

namespace UnityScript.Lang
{
	public class Array : IEnumerable
	{
		readonly ArrayList items = new ArrayList();

		public Array() { }

		public Array(params object[] values) { items.AddRange(values); }

		public Array(IEnumerable values) { foreach (object o in values) items.Add(o); }

		public static implicit operator Array(string[] values) { return new Array((IEnumerable)values); }

		public static implicit operator Array(int[] values) { return new Array((IEnumerable)values); }

		public object this[int index]
		{
			get { return items[index]; }
			set
			{
				while (items.Count <= index) items.Add(null);
				items[index] = value;
			}
		}

		public int length
		{
			get { return items.Count; }
			set
			{
				while (items.Count < value) items.Add(null);
				if (items.Count > value) items.RemoveRange(value, items.Count - value);
			}
		}

		public int Count { get { return items.Count; } }

		public void Add(object value) { items.Add(value); }

		public int Push(object value) { items.Add(value); return items.Count; }

		public void RemoveAt(int index) { items.RemoveAt(index); }

		public object Shift()
		{
			object first = items[0];
			items.RemoveAt(0);
			return first;
		}

		public void Clear() { items.Clear(); }

		public string join(string separator)
		{
			string[] parts = new string[items.Count];
			for (int i = 0; i < parts.Length; i++)
				parts[i] = items[i] is System.IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : (items[i] == null ? string.Empty : items[i].ToString());
			return string.Join(separator, parts);
		}

		public string Join(string separator) { return join(separator); }

		public System.Array ToBuiltin(System.Type type)
		{
			return items.ToArray(type);
		}

		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }

		public override string ToString() { return join(","); }
	}
}
