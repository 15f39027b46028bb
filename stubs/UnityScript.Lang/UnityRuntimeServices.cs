// Stand-in for UnityScript.Lang.UnityRuntimeServices: enumeration helpers of Unity's JavaScript `for (x in y)` loops.
using System.Collections;

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		static readonly object[] Empty = new object[0];

		public static IEnumerator GetEnumerator(object value)
		{
			if (value is IEnumerable e)
				return e.GetEnumerator();
			return Empty.GetEnumerator();
		}

		// writes a changed loop variable back; the collections iterated here hold references, so nothing to write
		public static void Update(IEnumerator enumerator, object newValue) { }
	}
}
