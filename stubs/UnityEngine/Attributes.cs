// Stand-ins for the inspector attributes of Unity's scripts; they change nothing at run time.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}

	/// <summary>Marks a method that PUN may call over the network (Unity 4's RPC attribute).</summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class RPC : Attribute { }
}
