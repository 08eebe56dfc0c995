// Replacement for the NodeCanvas plug-in (the copy renamed LegacyNodeCanvas): its editor attributes (they only label tasks).
namespace LegacyNodeCanvas
{
	public class CategoryAttribute : ParadoxNotion.Design.CategoryAttribute
	{
		public CategoryAttribute(string category) : base(category) { }
	}

	public class NameAttribute : ParadoxNotion.Design.NameAttribute
	{
		public NameAttribute(string name) : base(name) { }
	}

	public class DescriptionAttribute : ParadoxNotion.Design.DescriptionAttribute
	{
		public DescriptionAttribute(string description) : base(description) { }
	}

	public class IconAttribute : ParadoxNotion.Design.IconAttribute
	{
		public IconAttribute(string iconName) : base(iconName) { }
	}

	public class RequiredFieldAttribute : ParadoxNotion.Design.RequiredFieldAttribute { }
}
