// Replacement for the ParadoxNotion plug-in: fsPropertyAttribute, which marks a member for the serializer.
using System;

namespace ParadoxNotion.Serialization.FullSerializer
{
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public sealed class fsPropertyAttribute : Attribute
	{
		public string Name;
		public fsPropertyAttribute() : this(string.Empty) { }
		public fsPropertyAttribute(string name) { Name = name; }
	}
}
