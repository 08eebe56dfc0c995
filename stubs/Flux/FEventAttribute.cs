// Replacement for the Flux plug-in: FEventAttribute, the menu entry of an event type (written [FEvent(...)] or [FEventAttribute(...)]).
using System;

namespace Flux
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public class FEventAttribute : Attribute
	{
		public string menu;
		public Type defaultOwnerType;

		public FEventAttribute(string menu) { this.menu = menu; }
		public FEventAttribute(string menu, Type defaultOwnerType) { this.menu = menu; this.defaultOwnerType = defaultOwnerType; }
	}
}
