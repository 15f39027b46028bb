// Stand-in for Boo.Lang.Hash, the hash table type of Unity's script runtime.
using System.Collections;

namespace Boo.Lang
{
	public class Hash : Hashtable
	{
	}
}
