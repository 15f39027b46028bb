// Stand-in for UnityScript.Lang.Extensions: the `length` property UnityScript gives strings and arrays.
namespace UnityScript.Lang
{
	public static class Extensions
	{
		public static int get_length(string value) { return value.Length; }

		public static int get_length(System.Array value) { return value.Length; }
	}
}
