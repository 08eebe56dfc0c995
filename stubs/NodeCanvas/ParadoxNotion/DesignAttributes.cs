// Replacement for the ParadoxNotion plug-in: the editor attributes of ParadoxNotion.Design (they only label tasks).
using System;

namespace ParadoxNotion.Design
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property)]
	public class CategoryAttribute : Attribute
	{
		public readonly string category;
		public CategoryAttribute(string category) { this.category = category; }
	}

	[AttributeUsage(AttributeTargets.All)]
	public class NameAttribute : Attribute
	{
		public readonly string name;
		public NameAttribute(string name) { this.name = name; }
	}

	[AttributeUsage(AttributeTargets.All)]
	public class DescriptionAttribute : Attribute
	{
		public readonly string description;
		public DescriptionAttribute(string description) { this.description = description; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class IconAttribute : Attribute
	{
		public readonly string iconName;
		public IconAttribute(string iconName) { this.iconName = iconName; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class RequiredFieldAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public class DoNotListAttribute : Attribute { }
}
